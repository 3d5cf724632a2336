/*
 * Lazily creates and starts one process-wide workflow runtime, and stops it when the process exits
 * or the application domain unloads. Creation is serialized under a lock, so concurrent first
 * callers all get the same instance.
 */
using System;
using System.Workflow.Runtime;

namespace RuleQuestioner
{
    public static class WorkflowFactory
    {
        #region singleton
        private static WorkflowRuntime _workflowRuntime = null;
        private static object _syncRoot = new Object();


        public static WorkflowRuntime GetWorkflowRuntime()
        {
            lock (_syncRoot)
            {
                if (_workflowRuntime == null)
                {
                    AppDomain currentDomain = AppDomain.CurrentDomain;
                    // Registered only on the call that creates the runtime, so each handler is
                    // attached once.
                    currentDomain.ProcessExit += new EventHandler(StopWorkflowRuntime);
                    currentDomain.DomainUnload += new EventHandler(StopWorkflowRuntime);

                    _workflowRuntime = new WorkflowRuntime();
                    _workflowRuntime.StartRuntime();
                }
                return _workflowRuntime;
            }
        }

        private static void StopWorkflowRuntime(object sender, EventArgs e)
        {
            // Skips stopping when the runtime was never created or is no longer started.
            if (_workflowRuntime != null && _workflowRuntime.IsStarted)
            {
                // An ObjectDisposedException from stopping a disposed runtime is swallowed during
                // shutdown.
                try { _workflowRuntime.StopRuntime(); }
                catch (ObjectDisposedException) { }
            }
        }
        #endregion
    }
}
