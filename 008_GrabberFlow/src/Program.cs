/*
 * Passes the three command-line arguments to a new Workflow1 instance and blocks until that
 * instance completes or terminates. Any other argument count prints the usage and exits before a
 * runtime is created. Only completion and termination release Main, since no handler is attached
 * for suspension.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime;

namespace GrabberFlow
{
    class Program
    {
        /// <summary>
        /// Set by the completion and termination handlers; Main waits on it.
        /// </summary>
        static AutoResetEvent _waitHandle = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("GrabberFlow.exe <ftp url of a file> <user> <password>");
                return;
            }

            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                workflowRuntime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(workflowCompleted);
                workflowRuntime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(workflowTerminated);
                workflowRuntime.StartRuntime();

                Console.WriteLine("Waiting for workflow completion.");

                // These keys are the workflow's public properties, bound to the download activity.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("FtpUrl", args[0]);
                parameters.Add("FtpUser", args[1]);
                parameters.Add("FtpPassword", args[2]);

                // CreateWorkflow assigns each dictionary entry to the Workflow1 property of the
                // same name before the instance starts.
                WorkflowInstance workflowInstance = workflowRuntime.CreateWorkflow(typeof(Workflow1), parameters);
                workflowInstance.Start();

                // The handle is auto-resetting and only one instance runs, so one Set from either
                // handler releases this single wait.
                _waitHandle.WaitOne();

                Console.WriteLine("Done.");
            }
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
    }
}
