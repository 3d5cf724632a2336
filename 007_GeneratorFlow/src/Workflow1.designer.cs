namespace GeneratorFlow {
    using System;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    
    
    public sealed partial class Workflow1 {
        #region Designer generated code
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent() {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.CodeCondition codecondition1 = new System.Workflow.Activities.CodeCondition();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            this.webServiceFaultActivity1 = new System.Workflow.Activities.WebServiceFaultActivity();
            this.webServiceOutputActivity1 = new System.Workflow.Activities.WebServiceOutputActivity();
            this.codeActivity2 = new System.Workflow.Activities.CodeActivity();
            this.ifElseBranchActivity2 = new System.Workflow.Activities.IfElseBranchActivity();
            this.ifElseBranchActivity1 = new System.Workflow.Activities.IfElseBranchActivity();
            this.ifElseActivity1 = new System.Workflow.Activities.IfElseActivity();
            this.codeActivity1 = new System.Workflow.Activities.CodeActivity();
            this.webServiceInputActivity1 = new System.Workflow.Activities.WebServiceInputActivity();
            // 
            // webServiceFaultActivity1
            // 
            activitybind1.Name = "Workflow1";
            activitybind1.Path = "StockFault";
            this.webServiceFaultActivity1.InputActivityName = "webServiceInputActivity1";
            this.webServiceFaultActivity1.Name = "webServiceFaultActivity1";
            this.webServiceFaultActivity1.SetBinding(System.Workflow.Activities.WebServiceFaultActivity.FaultProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            // 
            // webServiceOutputActivity1
            // 
            this.webServiceOutputActivity1.InputActivityName = "webServiceInputActivity1";
            this.webServiceOutputActivity1.Name = "webServiceOutputActivity1";
            workflowparameterbinding1.ParameterName = "(ReturnValue)";
            activitybind2.Name = "Workflow1";
            activitybind2.Path = "StockValue";
            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            this.webServiceOutputActivity1.ParameterBindings.Add(workflowparameterbinding1);
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new System.EventHandler(this.RecordStockValue);
            // 
            // ifElseBranchActivity2
            // 
            this.ifElseBranchActivity2.Activities.Add(this.webServiceFaultActivity1);
            this.ifElseBranchActivity2.Name = "ifElseBranchActivity2";
            // 
            // ifElseBranchActivity1
            // 
            this.ifElseBranchActivity1.Activities.Add(this.codeActivity2);
            this.ifElseBranchActivity1.Activities.Add(this.webServiceOutputActivity1);
            codecondition1.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.TestKnownStock);
            this.ifElseBranchActivity1.Condition = codecondition1;
            this.ifElseBranchActivity1.Name = "ifElseBranchActivity1";
            // 
            // ifElseActivity1
            // 
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity1);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity2);
            this.ifElseActivity1.Name = "ifElseActivity1";
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new System.EventHandler(this.UpdateMarketValues);
            // 
            // webServiceInputActivity1
            // 
            this.webServiceInputActivity1.InterfaceType = typeof(GeneratorFlow.IGenerateQuote);
            this.webServiceInputActivity1.IsActivating = true;
            this.webServiceInputActivity1.MethodName = "GetQuote";
            this.webServiceInputActivity1.Name = "webServiceInputActivity1";
            workflowparameterbinding2.ParameterName = "symbol";
            activitybind3.Name = "Workflow1";
            activitybind3.Path = "Symbol";
            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            this.webServiceInputActivity1.ParameterBindings.Add(workflowparameterbinding2);
            this.webServiceInputActivity1.InputReceived += new System.EventHandler(this.CreateStocks);
            // 
            // Workflow1
            // 
            this.Activities.Add(this.webServiceInputActivity1);
            this.Activities.Add(this.codeActivity1);
            this.Activities.Add(this.ifElseActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;

        }

        #endregion

        private WebServiceFaultActivity webServiceFaultActivity1;

        private CodeActivity codeActivity1;

        private IfElseBranchActivity ifElseBranchActivity2;

        private IfElseBranchActivity ifElseBranchActivity1;

        private IfElseActivity ifElseActivity1;

        private CodeActivity codeActivity2;

        private WebServiceOutputActivity webServiceOutputActivity1;

        private WebServiceInputActivity webServiceInputActivity1;
    }
}
