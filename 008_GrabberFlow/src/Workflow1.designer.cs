using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace GrabberFlow
{ 
	public sealed partial class Workflow1: System.Workflow.Activities.SequentialWorkflowActivity
	{
		#region Designer generated code
		
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent() // Please note that this Method Signature MUST NOT be changed or modified.
		{
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
			System.Workflow.ComponentModel.ActivityBind activitybind5 = new System.Workflow.ComponentModel.ActivityBind();
			System.Workflow.ComponentModel.ActivityBind activitybind6 = new System.Workflow.ComponentModel.ActivityBind();
			this.ftpGetFileActivity1 = new FtpActivity.FtpGetFileActivity();
			// 
			// ftpGetFileActivity1
			// 
			activitybind4.Name = "Workflow1";
			activitybind4.Path = "FtpPassword";
			activitybind5.Name = "Workflow1";
			activitybind5.Path = "FtpUrl";
			activitybind6.Name = "Workflow1";
			activitybind6.Path = "FtpUser";
			this.ftpGetFileActivity1.Name = "ftpGetFileActivity1";
			this.ftpGetFileActivity1.SetBinding(FtpActivity.FtpGetFileActivity.FtpUrlProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind5)));
			this.ftpGetFileActivity1.SetBinding(FtpActivity.FtpGetFileActivity.FtpPasswordProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
			this.ftpGetFileActivity1.SetBinding(FtpActivity.FtpGetFileActivity.FtpUserProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind6)));
			// 
			// Workflow1
			// 
			this.Activities.Add(this.ftpGetFileActivity1);
			this.Name = "Workflow1";
			this.CanModifyActivities = false;

		}

		#endregion

		private FtpActivity.FtpGetFileActivity ftpGetFileActivity1;
	}
}
