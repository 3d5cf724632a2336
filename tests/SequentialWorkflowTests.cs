/*
 * Runs sample workflow programs and checks the traces they print. The long-running sample needs an
 * X display, where xdotool finds its message boxes and clicks their OK buttons. That sample's
 * Delay property is also set directly on a workflow object.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Workflow.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>The sequential workflows of 003, 009, 010, 012 and 015, run by their own programs.</summary>
    public class SequentialWorkflowTests
    {
        [Fact]
        public void ErrorFlowHandlesItsFaultThenSuspends()
        {
            string output = Programs.Run("ErrorFlow.exe");
            // The fault is handled inside the workflow, so the text after the throw never prints
            // and the instance ends suspended, never completed.
            Assert.Contains("Pre-throw the exception...\n"
                + "Exception handled within the workflow! The exception was: 'This exception thrown for test and evaluation purposes...'\n"
                + "Workflow instance suspended, error: \"This is an example suspension error...\"\nDone.", output);
            Assert.DoesNotContain("Post-throw", output);
            Assert.DoesNotContain("completed", output);
        }

        [Fact]
        public void IdledWorkflowTracesAThirtySecondIdle()
        {
            // The workflow idles for about thirty seconds, hence the 90-second limit; the duration
            // may read 30 or 31 seconds.
            string output = Programs.Run("IdledWorkflow.exe", seconds: 90);
            Assert.Matches(@"\*\*\* Workflow [0-9a-f-]{36} started: .*\nWorkflow instance idled.\n"
                + @"\*\*\* Workflow [0-9a-f-]{36} completed: .*, duration: 00:00:3[01]\.\d+\nWorkflow instance completed.\nDone.", output);
        }

        [Fact]
        public void ParallelKeepsTheOrderWithinEachBranch()
        {
            string output = Programs.Run("ParallelFlow.exe");
            // Only the order within each branch is fixed; how the two branches interleave is not
            // checked.
            Assert.True(output.IndexOf("Hello,") < output.IndexOf(" World!"), output);
            Assert.True(output.IndexOf("The quick brown fox") < output.IndexOf(" jumps over the lazy dog."), output);
            Assert.Contains("Workflow instance completed.\nDone.", output);
        }

        [Fact]
        public void SequencerRunsTheTasksInOrder()
        {
            string output = Programs.Run("SequencerFlow.exe");
            Assert.Contains("Executing Task One...\nExecuting Task Two...\nExecuting Task Three...\nWorkflow instance completed.\nDone.", output);
        }

        [Fact]
        public void LongRunningShowsTwoMessageBoxesTheDelayApart()
        {
            // Started rather than run to the end, because the program blocks on message boxes that
            // must be clicked while it runs; "3" is the delay.
            using (Process program = Programs.Start("LongRunningWorkflow.exe", "3"))
            {
                CloseMessageBox();
                // Timing starts once the first box is closed, so it spans the delay and the second
                // box's appearance, hence 2.5 to 6 seconds for a 3-second delay.
                Stopwatch delay = Stopwatch.StartNew();
                CloseMessageBox();
                Assert.InRange(delay.Elapsed.TotalSeconds, 2.5, 6);
                Assert.True(program.WaitForExit(10000));
                Assert.Contains("Workflow instance completed.", program.StandardOutput.ReadToEnd());
            }
        }

        /// <summary>Waits for the program's message box on the X display and clicks its OK button.</summary>
        private static void CloseMessageBox()
        {
            // 300 tries 50 ms apart, plus each xdotool call's own time, before giving up.
            for (int i = 0; i < 300; i++)
            {
                // Searches for visible windows named exactly OK; xdotool prints one window ID per
                // line and nothing when there is none.
                string window = Xdotool("search --onlyvisible --name ^OK$").Trim();
                if (window.Length > 0)
                {
                    // Clicks 10,10 inside the first window found, then waits so that box is gone
                    // before the next search.
                    Xdotool("mousemove --window " + window.Split('\n')[0] + " 10 10 click 1");
                    Thread.Sleep(300);
                    return;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No message box was shown.");
        }

        private static string Xdotool(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xdotool = Process.Start(info))
            {
                // The output is read before WaitForExit so a full pipe cannot stall xdotool.
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void LongRunningDelayFallsBackToTenAndIsFixedOnceStarted()
        {
            LongRunningWorkflow.Workflow1 workflow = new LongRunningWorkflow.Workflow1();
            // 500 and -1 both read back as 10, while 120 is kept.
            workflow.Delay = 500;
            Assert.Equal(10, workflow.Delay);
            workflow.Delay = -1;
            Assert.Equal(10, workflow.Delay);
            workflow.Delay = 120;
            Assert.Equal(120, workflow.Delay);

            // Reflection marks the workflow as executing, after which the assignment of 3 leaves
            // Delay at 120.
            typeof(Activity).GetProperty("ExecutionStatus").SetValue(workflow, ActivityExecutionStatus.Executing);
            workflow.Delay = 3;
            Assert.Equal(120, workflow.Delay);
        }
    }
}
