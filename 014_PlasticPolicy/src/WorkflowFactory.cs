/*
 * Lazily creates and starts a single WorkflowRuntime per application domain and hands the same
 * instance to every caller. Creation runs under a lock so concurrent first calls cannot build two
 * runtimes. On first creation it also hooks process exit and domain unload to stop the runtime.
 */
using System;
using System.Workflow.Runtime;

namespace PlasticPolicy
{
    public static class WorkflowFactory
    {
        private static WorkflowRuntime _workflowRuntime = null;
        private static object _syncRoot = new Object();

        /// <summary>
        /// Gets the workflow runtime.
        /// </summary>
        public static WorkflowRuntime GetWorkflowRuntime()
        {
            lock (_syncRoot)
            {
                if (_workflowRuntime == null)
                {
                    // Registered inside the null check so the stop handlers are added once, not on
                    // every call.
                    AppDomain.CurrentDomain.ProcessExit += new EventHandler(StopWorkflowRuntime);
                    AppDomain.CurrentDomain.DomainUnload += new EventHandler(StopWorkflowRuntime);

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
                // Stops only a started runtime, and ignores one already disposed so shutdown does
                // not throw.
                if (_workflowRuntime.IsStarted)
                {
                    try
                    {
                        _workflowRuntime.StopRuntime();
                    }
                    catch(ObjectDisposedException)
                    {
                        // ignoring.
                    }
                }
            }
        }
    }
}
