/*
 * Runs a sequential workflow whose FtpUrl, FtpUser and FtpPassword strings are stored in
 * registered dependency properties. InitializeComponent adds a single FtpGetFileActivity and binds
 * its matching properties to these by name with ActivityBind, so values set on the workflow are
 * read by that activity.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;


namespace GrabberFlow
{
    public sealed partial class Workflow1 : System.Workflow.Activities.SequentialWorkflowActivity
    {
        public Workflow1()
        {
            // Builds the child activity and its bindings; without this call the workflow has no
            // activities.
            InitializeComponent();
        }

        #region Dependency Properties

        /// <summary>
        /// The registered name must match the ActivityBind Path used in InitializeComponent, or the
        /// binding finds no member.
        /// </summary>
        public static DependencyProperty FtpUrlProperty =
            DependencyProperty.Register("FtpUrl", typeof(string), typeof(Workflow1));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("FTP Parameters")]
        public string FtpUrl
        {
            // Reads the stored value and casts it, giving null while nothing has been set.
            get { return (string)GetValue(FtpUrlProperty); }
            set { SetValue(FtpUrlProperty, value); }
        }


        public static DependencyProperty FtpPasswordProperty =
            DependencyProperty.Register("FtpPassword", typeof(string), typeof(Workflow1));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("FTP Parameters")]
        public string FtpPassword
        {
            get { return (string)GetValue(FtpPasswordProperty); }
            set { SetValue(FtpPasswordProperty, value); }
        }


        public static DependencyProperty FtpUserProperty =
            DependencyProperty.Register("FtpUser", typeof(string), typeof(Workflow1));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("FTP Parameters")]
        public string FtpUser
        {
            get { return (string)GetValue(FtpUserProperty); }
            set { SetValue(FtpUserProperty, value); }
        }

        #endregion
    }
}
