namespace ErrorFlow
{
    partial class Workflow1
    {
        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            this.suspendActivity1 = new System.Workflow.ComponentModel.SuspendActivity();
            this.codeActivity3 = new System.Workflow.Activities.CodeActivity();
            this.faultHandlerActivity1 = new System.Workflow.ComponentModel.FaultHandlerActivity();
            this.cancellationHandlerActivity1 = new System.Workflow.ComponentModel.CancellationHandlerActivity();
            this.faultHandlersActivity1 = new System.Workflow.ComponentModel.FaultHandlersActivity();
            this.codeActivity2 = new System.Workflow.Activities.CodeActivity();
            this.throwActivity1 = new System.Workflow.ComponentModel.ThrowActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            // 
            // suspendActivity1
            // 
            this.suspendActivity1.Error = "\"This is an example suspension error...\"";
            this.suspendActivity1.Name = "suspendActivity1";
            // 
            // codeActivity3
            // 
            this.codeActivity3.Name = "codeActivity3";
            this.codeActivity3.ExecuteCode += new System.EventHandler(this.OnException);
            // 
            // faultHandlerActivity1
            // 
            this.faultHandlerActivity1.Activities.Add(this.codeActivity3);
            this.faultHandlerActivity1.Activities.Add(this.suspendActivity1);
            this.faultHandlerActivity1.FaultType = typeof(System.Exception);
            this.faultHandlerActivity1.Name = "faultHandlerActivity1";
            // 
            // cancellationHandlerActivity1
            // 
            this.cancellationHandlerActivity1.Name = "cancellationHandlerActivity1";
            // 
            // faultHandlersActivity1
            // 
            this.faultHandlersActivity1.Activities.Add(this.faultHandlerActivity1);
            this.faultHandlersActivity1.Name = "faultHandlersActivity1";
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new System.EventHandler(this.PostThrow);
            // 
            // activitybind1
            // 
            activitybind1.Name = "Workflow1";
            activitybind1.Path = "WorkflowException";
            // 
            // throwActivity1
            // 
            this.throwActivity1.FaultType = typeof(System.Exception);
            this.throwActivity1.Name = "throwActivity1";
            this.throwActivity1.SetBinding(System.Workflow.ComponentModel.ThrowActivity.FaultProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.PreThrow);
            // 
            // Workflow1
            // 
            this.Activities.Add(this.codeActivity1);
            this.Activities.Add(this.throwActivity1);
            this.Activities.Add(this.codeActivity2);
            this.Activities.Add(this.faultHandlersActivity1);
            this.Activities.Add(this.cancellationHandlerActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        #endregion

        private System.Workflow.ComponentModel.SuspendActivity suspendActivity1;
        private System.Workflow.ComponentModel.CancellationHandlerActivity cancellationHandlerActivity1;
        private System.Workflow.ComponentModel.FaultHandlersActivity faultHandlersActivity1;
        private System.Workflow.ComponentModel.FaultHandlerActivity faultHandlerActivity1;
        private System.Workflow.Activities.CodeActivity codeActivity3;
        private System.Workflow.Activities.CodeActivity codeActivity2;
        private System.Workflow.ComponentModel.ThrowActivity throwActivity1;
        private System.Workflow.Activities.CodeActivity codeActivity1;
    }
}
