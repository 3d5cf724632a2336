/*
 * Runs the grabber program against a local FTP server. Each test puts a file in the folder that
 * server serves, runs the program in a new empty temporary folder, and checks what it printed and
 * what it wrote there.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The grabber fetches a file from the FTP server that the test command starts (.ci/ftp).</summary>
    public class FtpGrabberTests
    {
        static readonly string Served = Environment.GetEnvironmentVariable("FTP_ROOT") ?? "/tmp/grabber-ftp";

        static string Grab(string file, string password, string workingFolder)
        {
            // The URL, user name and password form the program's argument string; the fetched file
            // is written into workingFolder.
            return Programs.RunIn(workingFolder, "GrabberFlow.exe", "ftp://127.0.0.1:2121/" + file + " grabber " + password);
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TheFileArrivesByteForByte()
        {
            byte[] content = new byte[70000];
            // Seed 8 makes the same 70000 bytes on every run.
            new Random(8).NextBytes(content);
            string name = Path.GetRandomFileName();
            File.WriteAllBytes(Path.Combine(Served, name), content);
            string folder = NewFolder();

            Assert.Equal("Waiting for workflow completion.\nWorkflow instance completed.\nDone.\n", Grab(name, "grabber", folder));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, name)));
        }

        [Fact]
        public void TheServersRefusalsTerminateTheWorkflow()
        {
            string name = Path.GetRandomFileName();
            File.WriteAllText(Path.Combine(Served, name), "secret");
            string folder = NewFolder();

            // A wrong password draws FTP reply 530 and a missing file 550; each terminates the
            // workflow, and neither writes anything into the folder.
            Assert.Contains("Workflow instance terminated, reason: 'The remote server returned an error: (530)", Grab(name, "wrong", folder));
            Assert.Contains("Workflow instance terminated, reason: 'The remote server returned an error: (550)", Grab("missing.bin", "grabber", folder));
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
