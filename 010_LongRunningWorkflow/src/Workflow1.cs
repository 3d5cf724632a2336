/*
 * Defines a sequential workflow that shows a message box, waits on a delay activity (10 seconds by
 * default), and then shows a second message box. The activities run in the order they are added.
 * Delay sets the wait in whole seconds, but only while the workflow is still in its initialized
 * state.
 */
using System;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Windows.Forms;

namespace LongRunningWorkflow
{
    public sealed class Workflow1 : SequentialWorkflowActivity
    {
        private CodeActivity codeActivity2;
        private DelayActivity delayActivity1;
        private CodeActivity codeActivity1;
        private int _delay = 10;

        public Workflow1()
        {
            InitializeComponent();
        }

        public int Delay
        {
            get { return _delay; }
            set
            {
                // Out-of-range values fall back to 10 seconds instead of throwing; for example, -5
                // or 200 becomes 10.
                if (value < 0 || value > 120)
                {
                    value = 10;
                }
                // Once execution has begun, any assignment is silently ignored.
                if (ExecutionStatus == ActivityExecutionStatus.Initialized)
                {
                    this._delay = value;
                    this.delayActivity1.TimeoutDuration = new TimeSpan(0, 0, this._delay);
                }
            }
        }

        private void PreDelayMessage(object sender, EventArgs e)
        {
            MessageBox.Show("Pre-delay code is being executed.");
        }

        private void PostDelayMessage(object sender, EventArgs e)
        {
            MessageBox.Show("Post-delay code is being executed.");
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.codeActivity2 = new CodeActivity();
            this.delayActivity1 = new DelayActivity();
            this.codeActivity1 = new CodeActivity();
            //
            // codeActivity2
            //
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new EventHandler(this.PostDelayMessage);
            //
            // delayActivity1
            //
            this.delayActivity1.Name = "delayActivity1";
            this.delayActivity1.TimeoutDuration = TimeSpan.Parse("00:00:10");
            //
            // codeActivity1
            //
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new EventHandler(this.PreDelayMessage);
            //
            // Workflow1
            //
            this.Activities.Add(this.codeActivity1);
            this.Activities.Add(this.delayActivity1);
            this.Activities.Add(this.codeActivity2);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;
        }
    }
}
