namespace SodaFlow
{
    #region Activity Designer generated code

    partial class Workflow1
    {
        #region Designer generated code

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.Activities.CodeCondition codecondition1 = new System.Workflow.Activities.CodeCondition();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            this.updateTotal1 = new SodaFlow.UpdateTotal();
            this.setStateActivity2 = new System.Workflow.Activities.SetStateActivity();
            this.ifElseBranchActivity2 = new System.Workflow.Activities.IfElseBranchActivity();
            this.ifElseBranchActivity1 = new System.Workflow.Activities.IfElseBranchActivity();
            this.setStateActivity3 = new System.Workflow.Activities.SetStateActivity();
            this.itemSelected1 = new SodaFlow.ItemSelected();
            this.readyToDispense1 = new SodaFlow.ReadyToDispense();
            this.ifElseActivity1 = new System.Workflow.Activities.IfElseActivity();
            this.coinInserted1 = new SodaFlow.CoinInserted();
            this.setStateActivity1 = new System.Workflow.Activities.SetStateActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            this.ItemSelected = new System.Workflow.Activities.EventDrivenActivity();
            this.stateFinalizationActivity1 = new System.Workflow.Activities.StateFinalizationActivity();
            this.CoinInserted = new System.Workflow.Activities.EventDrivenActivity();
            this.stateInitializationActivity1 = new System.Workflow.Activities.StateInitializationActivity();
            this.EndState = new System.Workflow.Activities.StateActivity();
            this.WaitSelectionState = new System.Workflow.Activities.StateActivity();
            this.WaitCoinsState = new System.Workflow.Activities.StateActivity();
            this.StartState = new System.Workflow.Activities.StateActivity();
            // 
            // updateTotal1
            // 
            activitybind4.Name = "Workflow1";
            activitybind4.Path = "Total";
            this.updateTotal1.Name = "updateTotal1";
            this.updateTotal1.SetBinding(SodaFlow.UpdateTotal.totalProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
            // 
            // setStateActivity2
            // 
            this.setStateActivity2.Name = "setStateActivity2";
            this.setStateActivity2.TargetStateName = "WaitSelectionState";
            // 
            // ifElseBranchActivity2
            // 
            this.ifElseBranchActivity2.Activities.Add(this.updateTotal1);
            this.ifElseBranchActivity2.Name = "ifElseBranchActivity2";
            // 
            // ifElseBranchActivity1
            // 
            this.ifElseBranchActivity1.Activities.Add(this.setStateActivity2);
            codecondition1.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.TestTotal);
            this.ifElseBranchActivity1.Condition = codecondition1;
            this.ifElseBranchActivity1.Name = "ifElseBranchActivity1";
            // 
            // setStateActivity3
            // 
            this.setStateActivity3.Name = "setStateActivity3";
            this.setStateActivity3.TargetStateName = "EndState";
            // 
            // itemSelected1
            // 
            this.itemSelected1.Name = "itemSelected1";
            // 
            // readyToDispense1
            // 
            activitybind3.Name = "Workflow1";
            activitybind3.Path = "Total";
            this.readyToDispense1.Name = "readyToDispense1";
            this.readyToDispense1.SetBinding(SodaFlow.ReadyToDispense.finalTotalProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            // 
            // ifElseActivity1
            // 
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity1);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity2);
            this.ifElseActivity1.Name = "ifElseActivity1";
            // 
            // coinInserted1
            // 
            activitybind2.Name = "Workflow1";
            activitybind2.Path = "LastCoinDropped";
            this.coinInserted1.Name = "coinInserted1";
            this.coinInserted1.SetBinding(SodaFlow.CoinInserted.CoinValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            // 
            // setStateActivity1
            // 
            this.setStateActivity1.Name = "setStateActivity1";
            this.setStateActivity1.TargetStateName = "WaitCoinsState";
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.ResetTotal);
            // 
            // ItemSelected
            // 
            this.ItemSelected.Activities.Add(this.itemSelected1);
            this.ItemSelected.Activities.Add(this.setStateActivity3);
            this.ItemSelected.Name = "ItemSelected";
            // 
            // stateFinalizationActivity1
            // 
            this.stateFinalizationActivity1.Activities.Add(this.readyToDispense1);
            this.stateFinalizationActivity1.Name = "stateFinalizationActivity1";
            // 
            // CoinInserted
            // 
            this.CoinInserted.Activities.Add(this.coinInserted1);
            this.CoinInserted.Activities.Add(this.ifElseActivity1);
            this.CoinInserted.Name = "CoinInserted";
            // 
            // stateInitializationActivity1
            // 
            this.stateInitializationActivity1.Activities.Add(this.codeActivity1);
            this.stateInitializationActivity1.Activities.Add(this.setStateActivity1);
            this.stateInitializationActivity1.Name = "stateInitializationActivity1";
            // 
            // EndState
            // 
            this.EndState.Name = "EndState";
            // 
            // WaitSelectionState
            // 
            this.WaitSelectionState.Activities.Add(this.ItemSelected);
            this.WaitSelectionState.Name = "WaitSelectionState";
            // 
            // WaitCoinsState
            // 
            this.WaitCoinsState.Activities.Add(this.CoinInserted);
            this.WaitCoinsState.Activities.Add(this.stateFinalizationActivity1);
            this.WaitCoinsState.Name = "WaitCoinsState";
            // 
            // StartState
            // 
            this.StartState.Activities.Add(this.stateInitializationActivity1);
            this.StartState.Name = "StartState";
            // 
            // Workflow1
            // 
            this.Activities.Add(this.StartState);
            this.Activities.Add(this.WaitCoinsState);
            this.Activities.Add(this.WaitSelectionState);
            this.Activities.Add(this.EndState);
            this.CompletedStateName = "EndState";
            this.DynamicUpdateCondition = null;
            this.InitialStateName = "StartState";
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        #endregion

        private SodaFlow.ReadyToDispense readyToDispense1;

        private System.Workflow.Activities.StateFinalizationActivity stateFinalizationActivity1;

        private System.Workflow.Activities.SetStateActivity setStateActivity1;

        private SodaFlow.ItemSelected itemSelected1;

        private System.Workflow.Activities.EventDrivenActivity ItemSelected;

        private System.Workflow.Activities.SetStateActivity setStateActivity3;

        private SodaFlow.UpdateTotal updateTotal1;

        private System.Workflow.Activities.SetStateActivity setStateActivity2;

        private System.Workflow.Activities.IfElseBranchActivity ifElseBranchActivity2;

        private System.Workflow.Activities.IfElseBranchActivity ifElseBranchActivity1;

        private System.Workflow.Activities.IfElseActivity ifElseActivity1;

        private SodaFlow.CoinInserted coinInserted1;

        private System.Workflow.Activities.EventDrivenActivity CoinInserted;

        private System.Workflow.Activities.StateActivity WaitCoinsState;

        private System.Workflow.Activities.StateActivity EndState;

        private System.Workflow.Activities.StateActivity WaitSelectionState;

        private System.Workflow.Activities.StateInitializationActivity stateInitializationActivity1;

        private System.Workflow.Activities.CodeActivity codeActivity1;

        private System.Workflow.Activities.StateActivity StartState;

        public static System.Workflow.ComponentModel.DependencyProperty LastCoinDroppedProperty = System.Workflow.ComponentModel.DependencyProperty.Register("LastCoinDropped", typeof(decimal), typeof(SodaFlow.Workflow1));

        public static System.Workflow.ComponentModel.DependencyProperty TotalProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Total", typeof(decimal), typeof(SodaFlow.Workflow1));
    }

    #endregion
}
