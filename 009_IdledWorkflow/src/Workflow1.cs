/*
 * Defines a sequential workflow that runs three activities in order: a handler that records a
 * timestamp, a delay activity, and a handler that reads that timestamp. The only state the two
 * handlers share is the start time field.
 */
#pragma warning disable 1591

namespace IdledWorkflow
{
    /// <summary>
    /// Used to diagnose workflow idling.
    /// Each instance traces its start, waits 30 seconds, then traces its completion and duration.
    /// </summary>
    public sealed class Workflow1 : System.Workflow.Activities.SequentialWorkflowActivity
    {

        /// <summary>
        /// Holds MinValue until PreUnload sets it. The activity order fixed in InitializeComponent
        /// makes that happen before PostUnload reads it.
        /// </summary>
        private System.DateTime _started = System.DateTime.MinValue;
        
        public Workflow1()
        {
            this.InitializeComponent();
        }

        private void PreUnload(object sender, System.EventArgs e)
        {
            _started = System.DateTime.Now;
            System.Diagnostics.Trace.WriteLine(string.Format("*** Workflow {0} started: {1}", this.WorkflowInstanceId.ToString(), _started.ToString("MM/dd/yyyy hh:mm:ss.fff")));
        }

        private void PostUnload(object sender, System.EventArgs e)
        {
            System.DateTime now = System.DateTime.Now;
            // Uses wall-clock time since the first activity ran, so the result covers the whole
            // 30-second delay plus any extra time before the workflow resumed.
            System.TimeSpan ts = now.Subtract(_started);
            System.Diagnostics.Trace.WriteLine(string.Format("*** Workflow {0} completed: {1}, duration: {2}", this.WorkflowInstanceId.ToString(), now.ToString("MM/dd/yyyy hh:mm:ss.fff"), ts.ToString()));
        }

        /// <summary>
        /// Adding activities needs CanModifyActivities set to true, so it is switched off only
        /// after all three are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.codeActivity2 = new System.Workflow.Activities.CodeActivity();
            this.delayActivity1 = new System.Workflow.Activities.DelayActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new System.EventHandler(this.PostUnload);
            // 
            // delayActivity1
            // 
            this.delayActivity1.Name = "delayActivity1";
            this.delayActivity1.TimeoutDuration = System.TimeSpan.Parse("00:00:30");
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.PreUnload);
            // 
            // Workflow1
            // 
            this.Activities.Add(this.codeActivity1);
            this.Activities.Add(this.delayActivity1);
            this.Activities.Add(this.codeActivity2);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        private System.Workflow.Activities.DelayActivity delayActivity1;

        private System.Workflow.Activities.CodeActivity codeActivity2;

        private System.Workflow.Activities.CodeActivity codeActivity1;
    }
}
