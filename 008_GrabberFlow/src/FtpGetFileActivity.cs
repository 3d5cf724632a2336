/*
 * A workflow activity that performs one FTP download synchronously inside Execute and closes
 * itself when the copy ends. Its three settings are dependency properties, so the workflow can
 * bind them to its own properties. Nothing is retried or caught here: an exception from the URI,
 * the request or the file write leaves Execute and faults the activity.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Workflow.ComponentModel;

namespace FtpActivity
{
    /// <summary>
    /// Downloads the file at FtpUrl with FtpUser and FtpPassword and writes it to the working
    /// folder under its own name. A failure, such as the server refusing the login or the file,
    /// faults the activity.
    /// </summary>
    public class FtpGetFileActivity : Activity
    {
        public static DependencyProperty FtpUrlProperty =
            DependencyProperty.Register("FtpUrl", typeof(string), typeof(FtpGetFileActivity));

        [Category("FTP Parameters")]
        public string FtpUrl
        {
            get { return (string)GetValue(FtpUrlProperty); }
            set { SetValue(FtpUrlProperty, value); }
        }

        public static DependencyProperty FtpUserProperty =
            DependencyProperty.Register("FtpUser", typeof(string), typeof(FtpGetFileActivity));

        [Category("FTP Parameters")]
        public string FtpUser
        {
            get { return (string)GetValue(FtpUserProperty); }
            set { SetValue(FtpUserProperty, value); }
        }

        public static DependencyProperty FtpPasswordProperty =
            DependencyProperty.Register("FtpPassword", typeof(string), typeof(FtpGetFileActivity));

        [Category("FTP Parameters")]
        public string FtpPassword
        {
            get { return (string)GetValue(FtpPasswordProperty); }
            set { SetValue(FtpPasswordProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // The URL must be absolute; the Uri constructor throws for a null, empty or relative
            // string.
            Uri url = new Uri(FtpUrl);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = new NetworkCredential(FtpUser, FtpPassword);
            // Binary transfer passes the file's bytes through unchanged.
            request.UseBinary = true;
            // The using blocks close the file, the stream and the response in reverse order, even
            // when the copy throws.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream source = response.GetResponseStream())
            using (FileStream target = File.Create(Path.GetFileName(url.LocalPath)))
            {
                source.CopyTo(target);
            }
            return ActivityExecutionStatus.Closed;
        }
    }
}
