/*
 * Runs a workflow defined in Workflow1.xml on the shared runtime from WorkflowFactory, then blocks
 * the main thread until that workflow completes or terminates. The completed and terminated
 * handlers signal a shared AutoResetEvent, and only then does Main continue.
 */
using System;
using System.Threading;
using System.Workflow.Runtime;
using System.Xml;

namespace DirectXmlWorkflow
{
    class Program
    {
        /// <summary>
        /// Starts unsignaled, so WaitOne blocks until a completion or termination handler calls
        /// Set.
        /// </summary>
        static AutoResetEvent waitHandle = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            // Get WorkflowRuntime
            WorkflowRuntime workflowRuntime = WorkflowFactory.GetWorkflowRuntime();

            // Setup Workflow host event handlers
            workflowRuntime.WorkflowIdled += workflowIdled;
            // Handlers are attached before Start, so events raised early are not missed.
            workflowRuntime.WorkflowCompleted += workflowCompleted;
            workflowRuntime.WorkflowTerminated += workflowTerminated;
            Console.WriteLine("Waiting for workflow completion.");

            // Create Workflow from XML and Start.
            XmlTextReader workflowReader = new XmlTextReader(@"Workflow1.xml");
            // A null resolver leaves external references in the XML unresolved.
            workflowReader.XmlResolver = null;
            WorkflowInstance instance = workflowRuntime.CreateWorkflow(workflowReader);
            workflowReader.Close();
            instance.Start();

            // Wait for Workflow to complete
            waitHandle.WaitOne();
            Console.WriteLine("Done.");
        }

        static void workflowTerminated(object sender, WorkflowTerminatedEventArgs e)
        {
            Console.WriteLine("Workflow instance terminated.");
            waitHandle.Set();
        }

        static void workflowCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            Console.WriteLine("Workflow instance completed.");
            waitHandle.Set();
        }

        /// <summary>
        /// Idling does not signal the wait handle, so Main keeps waiting.
        /// </summary>
        static void workflowIdled(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine("Workflow instance idled.");
        }
    }
}
