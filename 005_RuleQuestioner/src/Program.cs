/*
 * Starts one Workflow1 instance on the shared workflow runtime and blocks the main thread until
 * that instance completes or terminates. The runtime's completion and termination handlers print a
 * message and release the wait handle; the idle handler only prints.
 */
using System;
using System.Workflow.Runtime;
using RuleFlow;
using System.Threading;

namespace RuleQuestioner
{
    class Program
    {
        /// <summary>
        /// Starts unsignaled, so WaitOne blocks until a handler calls Set; being auto-reset, one
        /// Set releases the one waiting thread.
        /// </summary>
        static AutoResetEvent _waitHandle = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            WorkflowRuntime workflowRuntime = WorkflowFactory.GetWorkflowRuntime();
            // Handlers are attached before the instance is created and started, so events it
            // raises are not missed.
            workflowRuntime.WorkflowIdled += new EventHandler<WorkflowEventArgs>(workflowIdled);
            workflowRuntime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(workflowCompleted);
            workflowRuntime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(workflowTerminated);

            Console.WriteLine("Waiting for workflow completion.");

            WorkflowInstance workflowInstance =
                 workflowRuntime.CreateWorkflow(typeof(Workflow1));
            workflowInstance.Start();

            // Returns only after the completed or terminated handler signals.
            _waitHandle.WaitOne();

            Console.WriteLine("Done.");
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

        static void workflowIdled(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine("Workflow instance idled.");
        }
    }
}
