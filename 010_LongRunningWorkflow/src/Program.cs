/*
 * Starts one Workflow1 instance, passing a delay taken from the first argument when there is one,
 * and waits until the instance completes, terminates or is suspended. Idle events are printed but
 * leave the wait in place. The three ending handlers share _waitHandle, and whichever fires first
 * lets Main dispose the runtime.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime;

namespace LongRunningWorkflow
{
    class Program
    {
        /// <summary>
        /// Set by the completion, termination and suspension handlers; Main waits on it.
        /// </summary>
        static AutoResetEvent _waitHandle = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                workflowRuntime.WorkflowIdled += new EventHandler<WorkflowEventArgs>(workflowIdled);
                workflowRuntime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(workflowCompleted);
                workflowRuntime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(workflowTerminated);
                workflowRuntime.WorkflowSuspended += new EventHandler<WorkflowSuspendedEventArgs>(workflowSuspended);
                workflowRuntime.StartRuntime();

                Console.WriteLine("Waiting for workflow completion.");

                // The delay in seconds; the workflow itself replaces a value outside 0..120 with 10.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // With no argument the dictionary stays empty and Delay keeps the workflow's own
                // value. A non-integer argument makes int.Parse throw a FormatException, which
                // leaves Main before any instance is created.
                if (args.Length > 0)
                    parameters.Add("Delay", int.Parse(args[0]));

                // An empty dictionary is accepted, so the same call serves both cases.
                WorkflowInstance workflowInstance = workflowRuntime.CreateWorkflow(typeof(Workflow1), parameters);
                workflowInstance.Start();

                // Only one instance runs, so a single Set from any ending handler releases this
                // wait.
                _waitHandle.WaitOne();

                Console.WriteLine("Done.");
            }
        }

        static void workflowSuspended(object sender, WorkflowSuspendedEventArgs e)
        {
            Console.WriteLine("Workflow instance suspended, error: {0}", e.Error);
            _waitHandle.Set();
        }

        static void workflowTerminated(object sender, WorkflowTerminatedEventArgs e)
        {
            Console.WriteLine("Workflow instance terminated, reason: '{0}'.", e.Exception.Message);
            _waitHandle.Set();
        }

        static void workflowCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            Console.WriteLine("Workflow instance completed.");
            _waitHandle.Set();
        }

        /// <summary>
        /// The instance can idle more than once before it ends, and each idle prints a line.
        /// </summary>
        static void workflowIdled(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine("Workflow instance idled.");
        }
    }
}
