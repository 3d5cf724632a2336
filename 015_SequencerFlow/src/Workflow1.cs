/*
 * Defines a sequential workflow whose single sequence runs three code activities, each writing one
 * line to the console when the workflow runtime executes it. The constructor builds this activity
 * tree, and the handlers run as the activities execute.
 */
namespace SequencerFlow {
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
    
    
    public sealed class Workflow1 : SequentialWorkflowActivity {

        public Workflow1() {
            InitializeComponent();
        }

        private void DoTaskOne(object sender, EventArgs e) {
            Console.WriteLine("Executing Task One...");
        }

        private void DoTaskTwo(object sender, EventArgs e) {
            Console.WriteLine("Executing Task Two...");
        }

        private void DoTaskThree(object sender, EventArgs e) {
            Console.WriteLine("Executing Task Three...");
        }
                        
        #region Designer generated code
        
        /// <summary>
        /// The tree is built while CanModifyActivities is true, then locked by setting it to false.
        /// The order of the Add calls sets the run order: task one, then two, then three.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent() {
            this.CanModifyActivities = true;
            this.codeActivity3 = new System.Workflow.Activities.CodeActivity();
            this.codeActivity2 = new System.Workflow.Activities.CodeActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            this.sequenceActivity1 = new System.Workflow.Activities.SequenceActivity();
            // 
            // codeActivity3
            // 
            this.codeActivity3.Name = "codeActivity3";
            this.codeActivity3.ExecuteCode += new System.EventHandler(this.DoTaskThree);
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new System.EventHandler(this.DoTaskTwo);
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.DoTaskOne);
            // 
            // sequenceActivity1
            // 
            this.sequenceActivity1.Activities.Add(this.codeActivity1);
            this.sequenceActivity1.Activities.Add(this.codeActivity2);
            this.sequenceActivity1.Activities.Add(this.codeActivity3);
            this.sequenceActivity1.Name = "sequenceActivity1";
            // 
            // Workflow1
            // 
            this.Activities.Add(this.sequenceActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        #endregion

        private CodeActivity codeActivity1;

        private CodeActivity codeActivity3;

        private CodeActivity codeActivity2;

        private SequenceActivity sequenceActivity1;
    }
}
