using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;

namespace ParallelFlow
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
            this.msg4 = new System.Workflow.Activities.CodeActivity();
            this.msg3 = new System.Workflow.Activities.CodeActivity();
            this.msg2 = new System.Workflow.Activities.CodeActivity();
            this.msg1 = new System.Workflow.Activities.CodeActivity();
            this.sequenceActivity3 = new System.Workflow.Activities.SequenceActivity();
            this.sequenceActivity1 = new System.Workflow.Activities.SequenceActivity();
            this.parallelActivity1 = new System.Workflow.Activities.ParallelActivity();
            // 
            // msg4
            // 
            this.msg4.Name = "msg4";
            this.msg4.ExecuteCode += new System.EventHandler(this.Message4);
            // 
            // msg3
            // 
            this.msg3.Name = "msg3";
            this.msg3.ExecuteCode += new System.EventHandler(this.Message3);
            // 
            // msg2
            // 
            this.msg2.Name = "msg2";
            this.msg2.ExecuteCode += new System.EventHandler(this.Message2);
            // 
            // msg1
            // 
            this.msg1.Name = "msg1";
            this.msg1.ExecuteCode += new System.EventHandler(this.Message1);
            // 
            // sequenceActivity3
            // 
            this.sequenceActivity3.Activities.Add(this.msg3);
            this.sequenceActivity3.Activities.Add(this.msg4);
            this.sequenceActivity3.Name = "sequenceActivity3";
            // 
            // sequenceActivity1
            // 
            this.sequenceActivity1.Activities.Add(this.msg1);
            this.sequenceActivity1.Activities.Add(this.msg2);
            this.sequenceActivity1.Name = "sequenceActivity1";
            // 
            // parallelActivity1
            // 
            this.parallelActivity1.Activities.Add(this.sequenceActivity1);
            this.parallelActivity1.Activities.Add(this.sequenceActivity3);
            this.parallelActivity1.Name = "parallelActivity1";
            // 
            // Workflow1
            // 
            this.Activities.Add(this.parallelActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        #endregion

        private SequenceActivity sequenceActivity1;
        private SequenceActivity sequenceActivity3;
        private CodeActivity msg4;
        private CodeActivity msg3;
        private CodeActivity msg2;
        private CodeActivity msg1;
        private ParallelActivity parallelActivity1;
	}
}
