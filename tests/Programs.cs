using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

// Tests run one at a time: they start programs against services that all share, and one
// run of them in parallel under Mono ended with the test run aborted.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs a program of the project with Mono, as its README starts it.</summary>
    static class Programs
    {
        public static string Folder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(Programs).Assembly.CodeBase).LocalPath); }
        }

        public static Process Start(string exe, string arguments, string workingFolder = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workingFolder ?? Folder,
            };
            return Process.Start(info);
        }

        /// <summary>Runs the program to its end, typing the input lines, and returns what it printed.</summary>
        public static string Run(string exe, string arguments = "", int seconds = 60, params string[] input)
        {
            return RunIn(null, exe, arguments, seconds, input);
        }

        public static string RunIn(string workingFolder, string exe, string arguments = "", int seconds = 60, params string[] input)
        {
            using (Process process = Start(exe, arguments, workingFolder))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                Task<string> errors = process.StandardError.ReadToEndAsync();
                foreach (string line in input)
                    process.StandardInput.WriteLine(line);
                process.StandardInput.Close();
                if (!process.WaitForExit(seconds * 1000))
                {
                    process.Kill();
                    throw new TimeoutException(exe + " did not end; it printed:\n" + output.Result + errors.Result);
                }
                return output.Result.Replace("\r\n", "\n") + errors.Result;
            }
        }
    }
}
