using System;
using System.Workflow.Runtime;

namespace DirectXmlWorkflow
{
    /// <summary>
    /// Static factory class to create and manage the Hosted WorkflowRuntime.
    /// This class acts as a singleton and creates a single WorkflowRuntime,
    /// cleaning up when the AppDomain unloads on process exit. This means
    /// the user of the factory does not need to worry about it.
    /// </summary>
    public static class WorkflowFactory
    {
        static WorkflowRuntime _workflowRuntime = null;
        static object _syncRoot = new object();

        public static WorkflowRuntime GetWorkflowRuntime()
        {
            // Serialises first use so concurrent callers all share one runtime.
            lock (_syncRoot)
            {
                // Exit handlers are attached only here, so each is registered exactly once.
                if (_workflowRuntime == null)
                {
                    // We want to shutdown the runtime gracefully when the app is exiting
                    AppDomain.CurrentDomain.ProcessExit += new EventHandler(StopWorkflowRuntime);
                    // Both events can fire in one shutdown, so StopWorkflowRuntime may run twice.
                    AppDomain.CurrentDomain.DomainUnload += new EventHandler(StopWorkflowRuntime);

                    // Create and start the WorkflowRuntime
                    _workflowRuntime = new WorkflowRuntime();
                    _workflowRuntime.StartRuntime();
                }

                return _workflowRuntime;
            }
        }

        private static void StopWorkflowRuntime(object sender, EventArgs e)
        {
            if (_workflowRuntime != null)
            {
                // Makes a second shutdown call a no-op once the runtime has stopped.
                if (_workflowRuntime.IsStarted)
                {
                    try
                    {
                        // The runtime may already be disposed during teardown; that exception is
                        // ignored.
                        _workflowRuntime.StopRuntime();
                    }
                    catch (ObjectDisposedException) { }
                }
            }
        }
    }
}
