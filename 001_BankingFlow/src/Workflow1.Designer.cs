using System;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace BankingFlow
{
    partial class Workflow1
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            CodeCondition codecondition1 = new CodeCondition();
            ActivityBind activitybind1 = new ActivityBind();
            ActivityBind activitybind2 = new ActivityBind();
            ActivityBind activitybind3 = new ActivityBind();
            ActivityBind activitybind4 = new ActivityBind();
            ActivityBind activitybind5 = new ActivityBind();
            ActivityBind activitybind6 = new ActivityBind();
            ActivityBind activitybind7 = new ActivityBind();
            ActivityBind activitybind8 = new ActivityBind();
            CodeCondition codecondition2 = new CodeCondition();
            CodeCondition codecondition3 = new CodeCondition();
            CodeCondition codecondition4 = new CodeCondition();
            CodeCondition codecondition5 = new CodeCondition();
            CodeCondition codecondition6 = new CodeCondition();
            CodeCondition codecondition7 = new CodeCondition();
            CodeCondition codecondition8 = new CodeCondition();
            CodeCondition codecondition9 = new CodeCondition();
            CodeCondition codecondition10 = new CodeCondition();
            CodeCondition codecondition11 = new CodeCondition();
            CodeCondition codecondition12 = new CodeCondition();
            CodeCondition codecondition13 = new CodeCondition();
            CodeCondition codecondition14 = new CodeCondition();
            ActivityBind activitybind9 = new ActivityBind();
            ActivityBind activitybind10 = new ActivityBind();
            ActivityBind activitybind11 = new ActivityBind();
            ActivityBind activitybind12 = new ActivityBind();
            ActivityBind activitybind13 = new ActivityBind();
            ActivityBind activitybind14 = new ActivityBind();
            ActivityBind activitybind15 = new ActivityBind();
            ActivityBind activitybind16 = new ActivityBind();
            ActivityBind activitybind17 = new ActivityBind();
            ActivityBind activitybind18 = new ActivityBind();
            ActivityBind activitybind19 = new ActivityBind();
            ActivityBind activitybind20 = new ActivityBind();
            ActivityBind activitybind21 = new ActivityBind();
            ActivityBind activitybind22 = new ActivityBind();
            ActivityBind activitybind23 = new ActivityBind();
            ActivityBind activitybind24 = new ActivityBind();
            ActivityBind activitybind25 = new ActivityBind();
            ActivityBind activitybind26 = new ActivityBind();
            this.setStateActivity15 = new SetStateActivity();
            this.failed3 = new Failed();
            this.ifElseBranchActivity18 = new IfElseBranchActivity();
            this.ifElseBranchActivity17 = new IfElseBranchActivity();
            this.setStateActivity9 = new SetStateActivity();
            this.failed5 = new Failed();
            this.faultHandlersActivity3 = new FaultHandlersActivity();
            this.throwActivity1 = new ThrowActivity();
            this.setStateActivity6 = new SetStateActivity();
            this.succeeded4 = new Succeeded();
            this.updateBalance3 = new UpdateBalance();
            this.setStateActivity10 = new SetStateActivity();
            this.failed6 = new Failed();
            this.codeActivity8 = new CodeActivity();
            this.setStateActivity8 = new SetStateActivity();
            this.failed4 = new Failed();
            this.faultHandlersActivity4 = new FaultHandlersActivity();
            this.setStateActivity11 = new SetStateActivity();
            this.failed8 = new Failed();
            this.setStateActivity5 = new SetStateActivity();
            this.succeeded3 = new Succeeded();
            this.updateBalance2 = new UpdateBalance();
            this.ifElseActivity9 = new IfElseActivity();
            this.setStateActivity4 = new SetStateActivity();
            this.initiateWithdrawal1 = new InitiateWithdrawal();
            this.setStateActivity13 = new SetStateActivity();
            this.failed2 = new Failed();
            this.setStateActivity12 = new SetStateActivity();
            this.failed1 = new Failed();
            this.setStateActivity2 = new SetStateActivity();
            this.updateMoneyDisplay4 = new UpdateMoneyDisplay();
            this.codeActivity3 = new CodeActivity();
            this.updateBalance1 = new UpdateBalance();
            this.StartingBalance = new CodeActivity();
            this.setStateActivity14 = new SetStateActivity();
            this.failed7 = new Failed();
            this.ifElseBranchActivity22 = new IfElseBranchActivity();
            this.ifElseBranchActivity21 = new IfElseBranchActivity();
            this.ifElseBranchActivity24 = new IfElseBranchActivity();
            this.ifElseBranchActivity23 = new IfElseBranchActivity();
            this.compensationHandlerActivity1 = new CompensationHandlerActivity();
            this.makeWithdrawal1 = new CodeActivity();
            this.ifElseBranchActivity20 = new IfElseBranchActivity();
            this.ifElseBranchActivity19 = new IfElseBranchActivity();
            this.ifElseBranchActivity28 = new IfElseBranchActivity();
            this.ifElseBranchActivity27 = new IfElseBranchActivity();
            this.makeDeposit1 = new CodeActivity();
            this.ifElseBranchActivity10 = new IfElseBranchActivity();
            this.ifElseBranchActivity9 = new IfElseBranchActivity();
            this.ifElseBranchActivity16 = new IfElseBranchActivity();
            this.ifElseBranchActivity15 = new IfElseBranchActivity();
            this.ifElseBranchActivity6 = new IfElseBranchActivity();
            this.ifElseBranchActivity5 = new IfElseBranchActivity();
            this.setStateActivity7 = new SetStateActivity();
            this.faultHandlerActivity1 = new FaultHandlerActivity();
            this.ifElseActivity11 = new IfElseActivity();
            this.ifElseActivity12 = new IfElseActivity();
            this.compensatableTransactionScopeActivity1 = new CompensatableTransactionScopeActivity();
            this.ifElseActivity10 = new IfElseActivity();
            this.faultHandlersActivity6 = new FaultHandlersActivity();
            this.ifElseActivity14 = new IfElseActivity();
            this.transactionScopeActivity1 = new TransactionScopeActivity();
            this.ifElseActivity5 = new IfElseActivity();
            this.setStateActivity3 = new SetStateActivity();
            this.initiateDeposit1 = new InitiateDeposit();
            this.ifElseActivity8 = new IfElseActivity();
            this.ifElseActivity3 = new IfElseActivity();
            this.setStateActivity1 = new SetStateActivity();
            this.ifElseBranchActivity26 = new IfElseBranchActivity();
            this.ifElseBranchActivity25 = new IfElseBranchActivity();
            this.faultHandlersActivity5 = new FaultHandlersActivity();
            this.ifElseBranchActivity14 = new IfElseBranchActivity();
            this.ifElseBranchActivity13 = new IfElseBranchActivity();
            this.ifElseBranchActivity12 = new IfElseBranchActivity();
            this.ifElseBranchActivity11 = new IfElseBranchActivity();
            this.ifElseBranchActivity8 = new IfElseBranchActivity();
            this.ifElseBranchActivity7 = new IfElseBranchActivity();
            this.ifElseBranchActivity4 = new IfElseBranchActivity();
            this.ifElseBranchActivity3 = new IfElseBranchActivity();
            this.ifElseBranchActivity2 = new IfElseBranchActivity();
            this.ifElseBranchActivity1 = new IfElseBranchActivity();
            this.ifElseActivity13 = new IfElseActivity();
            this.commandPressed6 = new CommandPressed();
            this.faultHandlersActivity2 = new FaultHandlersActivity();
            this.ifElseActivity7 = new IfElseActivity();
            this.commandPressed5 = new CommandPressed();
            this.updateMoneyDisplay3 = new UpdateMoneyDisplay();
            this.codeActivity6 = new CodeActivity();
            this.keypadPressed3 = new KeypadPressed();
            this.faultHandlersActivity1 = new FaultHandlersActivity();
            this.ifElseActivity6 = new IfElseActivity();
            this.commandPressed4 = new CommandPressed();
            this.updateMoneyDisplay2 = new UpdateMoneyDisplay();
            this.codeActivity4 = new CodeActivity();
            this.keypadPressed2 = new KeypadPressed();
            this.ifElseActivity4 = new IfElseActivity();
            this.commandPressed3 = new CommandPressed();
            this.ifElseActivity2 = new IfElseActivity();
            this.commandPressed2 = new CommandPressed();
            this.updatePINDisplay2 = new UpdatePINDisplay();
            this.codeActivity2 = new CodeActivity();
            this.keypadPressed1 = new KeypadPressed();
            this.initialize1 = new Initialize();
            this.updatePINDisplay1 = new UpdatePINDisplay();
            this.codeActivity1 = new CodeActivity();
            this.ifElseActivity1 = new IfElseActivity();
            this.commandPressed1 = new CommandPressed();
            this.CmdPressed6 = new EventDrivenActivity();
            this.CmdPressed5 = new EventDrivenActivity();
            this.KeyPressed3 = new EventDrivenActivity();
            this.CmdPressed4 = new EventDrivenActivity();
            this.KeyPressed2 = new EventDrivenActivity();
            this.CmdPressed3 = new EventDrivenActivity();
            this.CmdPressed2 = new EventDrivenActivity();
            this.KeyPressed1 = new EventDrivenActivity();
            this.stateInitializationActivity1 = new StateInitializationActivity();
            this.stateFinalizationActivity1 = new StateFinalizationActivity();
            this.CmdPressed = new EventDrivenActivity();
            this.CompletedState = new StateActivity();
            this.WithdrawState = new StateActivity();
            this.DepositState = new StateActivity();
            this.WaitSelectionState = new StateActivity();
            this.WaitPINState = new StateActivity();
            this.StartState = new StateActivity();
            // 
            // setStateActivity15
            // 
            this.setStateActivity15.Name = "setStateActivity15";
            this.setStateActivity15.TargetStateName = "CompletedState";
            // 
            // failed3
            // 
            this.failed3.error = "Activity canceled by user.";
            this.failed3.Name = "failed3";
            // 
            // ifElseBranchActivity18
            // 
            this.ifElseBranchActivity18.Name = "ifElseBranchActivity18";
            // 
            // ifElseBranchActivity17
            // 
            this.ifElseBranchActivity17.Activities.Add(this.failed3);
            this.ifElseBranchActivity17.Activities.Add(this.setStateActivity15);
            codecondition1.Condition += new EventHandler<ConditionalEventArgs>(this.TestECommand1);
            this.ifElseBranchActivity17.Condition = codecondition1;
            this.ifElseBranchActivity17.Name = "ifElseBranchActivity17";
            // 
            // setStateActivity9
            // 
            this.setStateActivity9.Name = "setStateActivity9";
            this.setStateActivity9.TargetStateName = "CompletedState";
            // 
            // failed5
            // 
            this.failed5.error = "Activity canceled by user.";
            this.failed5.Name = "failed5";
            // 
            // faultHandlersActivity3
            // 
            this.faultHandlersActivity3.Name = "faultHandlersActivity3";
            // 
            // throwActivity1
            // 
            activitybind1.Name = "Workflow1";
            activitybind1.Path = "WithdrawFault";
            this.throwActivity1.FaultType = typeof(System.Exception);
            this.throwActivity1.Name = "throwActivity1";
            this.throwActivity1.SetBinding(ThrowActivity.FaultProperty, activitybind1);
            // 
            // setStateActivity6
            // 
            this.setStateActivity6.Name = "setStateActivity6";
            this.setStateActivity6.TargetStateName = "CompletedState";
            // 
            // succeeded4
            // 
            this.succeeded4.Name = "succeeded4";
            // 
            // updateBalance3
            // 
            activitybind2.Name = "Workflow1";
            activitybind2.Path = "CurrentBalance";
            this.updateBalance3.Name = "updateBalance3";
            this.updateBalance3.SetBinding(UpdateBalance.balanceProperty, activitybind2);
            // 
            // setStateActivity10
            // 
            this.setStateActivity10.Name = "setStateActivity10";
            this.setStateActivity10.TargetStateName = "CompletedState";
            // 
            // failed6
            // 
            this.failed6.error = "Unable to withdraw funds.";
            this.failed6.Name = "failed6";
            // 
            // codeActivity8
            // 
            this.codeActivity8.Name = "codeActivity8";
            this.codeActivity8.ExecuteCode += new EventHandler(this.CompensateWithdrawal);
            // 
            // setStateActivity8
            // 
            this.setStateActivity8.Name = "setStateActivity8";
            this.setStateActivity8.TargetStateName = "CompletedState";
            // 
            // failed4
            // 
            this.failed4.error = "Activity canceled by user.";
            this.failed4.Name = "failed4";
            // 
            // faultHandlersActivity4
            // 
            this.faultHandlersActivity4.Name = "faultHandlersActivity4";
            // 
            // setStateActivity11
            // 
            this.setStateActivity11.Name = "setStateActivity11";
            this.setStateActivity11.TargetStateName = "CompletedState";
            // 
            // failed8
            // 
            activitybind3.Name = "Workflow1";
            activitybind3.Path = "ErrorValue";
            this.failed8.Name = "failed8";
            this.failed8.SetBinding(Failed.errorProperty, activitybind3);
            // 
            // setStateActivity5
            // 
            this.setStateActivity5.Name = "setStateActivity5";
            this.setStateActivity5.TargetStateName = "CompletedState";
            // 
            // succeeded3
            // 
            this.succeeded3.Name = "succeeded3";
            // 
            // updateBalance2
            // 
            activitybind4.Name = "Workflow1";
            activitybind4.Path = "CurrentBalance";
            this.updateBalance2.Name = "updateBalance2";
            this.updateBalance2.SetBinding(UpdateBalance.balanceProperty, activitybind4);
            // 
            // ifElseActivity9
            // 
            this.ifElseActivity9.Activities.Add(this.ifElseBranchActivity17);
            this.ifElseActivity9.Activities.Add(this.ifElseBranchActivity18);
            this.ifElseActivity9.Name = "ifElseActivity9";
            // 
            // setStateActivity4
            // 
            this.setStateActivity4.Name = "setStateActivity4";
            this.setStateActivity4.TargetStateName = "WithdrawState";
            // 
            // initiateWithdrawal1
            // 
            this.initiateWithdrawal1.Name = "initiateWithdrawal1";
            // 
            // setStateActivity13
            // 
            this.setStateActivity13.Name = "setStateActivity13";
            this.setStateActivity13.TargetStateName = "CompletedState";
            // 
            // failed2
            // 
            this.failed2.error = "Activity canceled by user.";
            this.failed2.Name = "failed2";
            // 
            // setStateActivity12
            // 
            this.setStateActivity12.Name = "setStateActivity12";
            this.setStateActivity12.TargetStateName = "CompletedState";
            // 
            // failed1
            // 
            activitybind5.Name = "Workflow1";
            activitybind5.Path = "ErrorValue";
            this.failed1.Name = "failed1";
            this.failed1.SetBinding(Failed.errorProperty, activitybind5);
            // 
            // setStateActivity2
            // 
            this.setStateActivity2.Name = "setStateActivity2";
            this.setStateActivity2.TargetStateName = "WaitSelectionState";
            // 
            // updateMoneyDisplay4
            // 
            activitybind6.Name = "Workflow1";
            activitybind6.Path = "CurrentMoneyValue";
            this.updateMoneyDisplay4.Name = "updateMoneyDisplay4";
            this.updateMoneyDisplay4.SetBinding(UpdateMoneyDisplay.moneyValueProperty, activitybind6);
            // 
            // codeActivity3
            // 
            this.codeActivity3.Name = "codeActivity3";
            this.codeActivity3.ExecuteCode += new EventHandler(this.ResetMoney);
            // 
            // updateBalance1
            // 
            activitybind7.Name = "Workflow1";
            activitybind7.Path = "CurrentBalance";
            this.updateBalance1.Name = "updateBalance1";
            this.updateBalance1.SetBinding(UpdateBalance.balanceProperty, activitybind7);
            // 
            // StartingBalance
            // 
            this.StartingBalance.Name = "StartingBalance";
            this.StartingBalance.ExecuteCode += new EventHandler(this.GetStartingBalance);
            // 
            // setStateActivity14
            // 
            this.setStateActivity14.Name = "setStateActivity14";
            this.setStateActivity14.TargetStateName = "CompletedState";
            // 
            // failed7
            // 
            activitybind8.Name = "Workflow1";
            activitybind8.Path = "ErrorValue";
            this.failed7.Name = "failed7";
            this.failed7.SetBinding(Failed.errorProperty, activitybind8);
            // 
            // ifElseBranchActivity22
            // 
            this.ifElseBranchActivity22.Name = "ifElseBranchActivity22";
            // 
            // ifElseBranchActivity21
            // 
            this.ifElseBranchActivity21.Activities.Add(this.failed5);
            this.ifElseBranchActivity21.Activities.Add(this.setStateActivity9);
            codecondition2.Condition += new EventHandler<ConditionalEventArgs>(this.TestECommand1);
            this.ifElseBranchActivity21.Condition = codecondition2;
            this.ifElseBranchActivity21.Name = "ifElseBranchActivity21";
            // 
            // ifElseBranchActivity24
            // 
            this.ifElseBranchActivity24.Activities.Add(this.throwActivity1);
            this.ifElseBranchActivity24.Activities.Add(this.faultHandlersActivity3);
            this.ifElseBranchActivity24.Name = "ifElseBranchActivity24";
            // 
            // ifElseBranchActivity23
            // 
            this.ifElseBranchActivity23.Activities.Add(this.updateBalance3);
            this.ifElseBranchActivity23.Activities.Add(this.succeeded4);
            this.ifElseBranchActivity23.Activities.Add(this.setStateActivity6);
            codecondition3.Condition += new EventHandler<ConditionalEventArgs>(this.TestWithdrawStatus);
            this.ifElseBranchActivity23.Condition = codecondition3;
            this.ifElseBranchActivity23.Name = "ifElseBranchActivity23";
            // 
            // compensationHandlerActivity1
            // 
            this.compensationHandlerActivity1.Activities.Add(this.codeActivity8);
            this.compensationHandlerActivity1.Activities.Add(this.failed6);
            this.compensationHandlerActivity1.Activities.Add(this.setStateActivity10);
            this.compensationHandlerActivity1.Name = "compensationHandlerActivity1";
            // 
            // makeWithdrawal1
            // 
            this.makeWithdrawal1.Name = "makeWithdrawal1";
            this.makeWithdrawal1.ExecuteCode += new EventHandler(this.MakeWithdrawal);
            // 
            // ifElseBranchActivity20
            // 
            this.ifElseBranchActivity20.Name = "ifElseBranchActivity20";
            // 
            // ifElseBranchActivity19
            // 
            this.ifElseBranchActivity19.Activities.Add(this.failed4);
            this.ifElseBranchActivity19.Activities.Add(this.setStateActivity8);
            codecondition4.Condition += new EventHandler<ConditionalEventArgs>(this.TestECommand1);
            this.ifElseBranchActivity19.Condition = codecondition4;
            this.ifElseBranchActivity19.Name = "ifElseBranchActivity19";
            // 
            // ifElseBranchActivity28
            // 
            this.ifElseBranchActivity28.Activities.Add(this.failed8);
            this.ifElseBranchActivity28.Activities.Add(this.setStateActivity11);
            this.ifElseBranchActivity28.Activities.Add(this.faultHandlersActivity4);
            this.ifElseBranchActivity28.Name = "ifElseBranchActivity28";
            // 
            // ifElseBranchActivity27
            // 
            this.ifElseBranchActivity27.Activities.Add(this.updateBalance2);
            this.ifElseBranchActivity27.Activities.Add(this.succeeded3);
            this.ifElseBranchActivity27.Activities.Add(this.setStateActivity5);
            codecondition5.Condition += new EventHandler<ConditionalEventArgs>(this.TestDepositStatus);
            this.ifElseBranchActivity27.Condition = codecondition5;
            this.ifElseBranchActivity27.Name = "ifElseBranchActivity27";
            // 
            // makeDeposit1
            // 
            this.makeDeposit1.Name = "makeDeposit1";
            this.makeDeposit1.ExecuteCode += new EventHandler(this.MakeDeposit);
            // 
            // ifElseBranchActivity10
            // 
            this.ifElseBranchActivity10.Activities.Add(this.ifElseActivity9);
            this.ifElseBranchActivity10.Name = "ifElseBranchActivity10";
            // 
            // ifElseBranchActivity9
            // 
            this.ifElseBranchActivity9.Activities.Add(this.initiateWithdrawal1);
            this.ifElseBranchActivity9.Activities.Add(this.setStateActivity4);
            codecondition6.Condition += new EventHandler<ConditionalEventArgs>(this.TestDCommand1);
            this.ifElseBranchActivity9.Condition = codecondition6;
            this.ifElseBranchActivity9.Name = "ifElseBranchActivity9";
            // 
            // ifElseBranchActivity16
            // 
            this.ifElseBranchActivity16.Name = "ifElseBranchActivity16";
            // 
            // ifElseBranchActivity15
            // 
            this.ifElseBranchActivity15.Activities.Add(this.failed2);
            this.ifElseBranchActivity15.Activities.Add(this.setStateActivity13);
            codecondition7.Condition += new EventHandler<ConditionalEventArgs>(this.TestDCommand1);
            this.ifElseBranchActivity15.Condition = codecondition7;
            this.ifElseBranchActivity15.Name = "ifElseBranchActivity15";
            // 
            // ifElseBranchActivity6
            // 
            this.ifElseBranchActivity6.Activities.Add(this.failed1);
            this.ifElseBranchActivity6.Activities.Add(this.setStateActivity12);
            this.ifElseBranchActivity6.Name = "ifElseBranchActivity6";
            // 
            // ifElseBranchActivity5
            // 
            this.ifElseBranchActivity5.Activities.Add(this.StartingBalance);
            this.ifElseBranchActivity5.Activities.Add(this.updateBalance1);
            this.ifElseBranchActivity5.Activities.Add(this.codeActivity3);
            this.ifElseBranchActivity5.Activities.Add(this.updateMoneyDisplay4);
            this.ifElseBranchActivity5.Activities.Add(this.setStateActivity2);
            codecondition8.Condition += new EventHandler<ConditionalEventArgs>(this.ValidatePIN);
            this.ifElseBranchActivity5.Condition = codecondition8;
            this.ifElseBranchActivity5.Name = "ifElseBranchActivity5";
            // 
            // setStateActivity7
            // 
            this.setStateActivity7.Name = "setStateActivity7";
            this.setStateActivity7.TargetStateName = "StartState";
            // 
            // faultHandlerActivity1
            // 
            this.faultHandlerActivity1.Activities.Add(this.failed7);
            this.faultHandlerActivity1.Activities.Add(this.setStateActivity14);
            this.faultHandlerActivity1.FaultType = typeof(System.Exception);
            this.faultHandlerActivity1.Name = "faultHandlerActivity1";
            // 
            // ifElseActivity11
            // 
            this.ifElseActivity11.Activities.Add(this.ifElseBranchActivity21);
            this.ifElseActivity11.Activities.Add(this.ifElseBranchActivity22);
            this.ifElseActivity11.Name = "ifElseActivity11";
            // 
            // ifElseActivity12
            // 
            this.ifElseActivity12.Activities.Add(this.ifElseBranchActivity23);
            this.ifElseActivity12.Activities.Add(this.ifElseBranchActivity24);
            this.ifElseActivity12.Name = "ifElseActivity12";
            // 
            // compensatableTransactionScopeActivity1
            // 
            this.compensatableTransactionScopeActivity1.Activities.Add(this.makeWithdrawal1);
            this.compensatableTransactionScopeActivity1.Activities.Add(this.compensationHandlerActivity1);
            this.compensatableTransactionScopeActivity1.Name = "compensatableTransactionScopeActivity1";
            this.compensatableTransactionScopeActivity1.TransactionOptions.IsolationLevel = System.Transactions.IsolationLevel.Serializable;
            // 
            // ifElseActivity10
            // 
            this.ifElseActivity10.Activities.Add(this.ifElseBranchActivity19);
            this.ifElseActivity10.Activities.Add(this.ifElseBranchActivity20);
            this.ifElseActivity10.Name = "ifElseActivity10";
            // 
            // faultHandlersActivity6
            // 
            this.faultHandlersActivity6.Name = "faultHandlersActivity6";
            // 
            // ifElseActivity14
            // 
            this.ifElseActivity14.Activities.Add(this.ifElseBranchActivity27);
            this.ifElseActivity14.Activities.Add(this.ifElseBranchActivity28);
            this.ifElseActivity14.Name = "ifElseActivity14";
            // 
            // transactionScopeActivity1
            // 
            this.transactionScopeActivity1.Activities.Add(this.makeDeposit1);
            this.transactionScopeActivity1.Name = "transactionScopeActivity1";
            this.transactionScopeActivity1.TransactionOptions.IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted;
            // 
            // ifElseActivity5
            // 
            this.ifElseActivity5.Activities.Add(this.ifElseBranchActivity9);
            this.ifElseActivity5.Activities.Add(this.ifElseBranchActivity10);
            this.ifElseActivity5.Name = "ifElseActivity5";
            // 
            // setStateActivity3
            // 
            this.setStateActivity3.Name = "setStateActivity3";
            this.setStateActivity3.TargetStateName = "DepositState";
            // 
            // initiateDeposit1
            // 
            this.initiateDeposit1.Name = "initiateDeposit1";
            // 
            // ifElseActivity8
            // 
            this.ifElseActivity8.Activities.Add(this.ifElseBranchActivity15);
            this.ifElseActivity8.Activities.Add(this.ifElseBranchActivity16);
            this.ifElseActivity8.Name = "ifElseActivity8";
            // 
            // ifElseActivity3
            // 
            this.ifElseActivity3.Activities.Add(this.ifElseBranchActivity5);
            this.ifElseActivity3.Activities.Add(this.ifElseBranchActivity6);
            this.ifElseActivity3.Name = "ifElseActivity3";
            // 
            // setStateActivity1
            // 
            this.setStateActivity1.Name = "setStateActivity1";
            this.setStateActivity1.TargetStateName = "WaitPINState";
            // 
            // ifElseBranchActivity26
            // 
            this.ifElseBranchActivity26.Name = "ifElseBranchActivity26";
            // 
            // ifElseBranchActivity25
            // 
            this.ifElseBranchActivity25.Activities.Add(this.setStateActivity7);
            codecondition9.Condition += new EventHandler<ConditionalEventArgs>(this.TestCCommand2);
            this.ifElseBranchActivity25.Condition = codecondition9;
            this.ifElseBranchActivity25.Name = "ifElseBranchActivity25";
            // 
            // faultHandlersActivity5
            // 
            this.faultHandlersActivity5.Activities.Add(this.faultHandlerActivity1);
            this.faultHandlersActivity5.Name = "faultHandlersActivity5";
            // 
            // ifElseBranchActivity14
            // 
            this.ifElseBranchActivity14.Activities.Add(this.ifElseActivity11);
            this.ifElseBranchActivity14.Name = "ifElseBranchActivity14";
            // 
            // ifElseBranchActivity13
            // 
            this.ifElseBranchActivity13.Activities.Add(this.compensatableTransactionScopeActivity1);
            this.ifElseBranchActivity13.Activities.Add(this.ifElseActivity12);
            codecondition10.Condition += new EventHandler<ConditionalEventArgs>(this.TestDCommand1);
            this.ifElseBranchActivity13.Condition = codecondition10;
            this.ifElseBranchActivity13.Name = "ifElseBranchActivity13";
            // 
            // ifElseBranchActivity12
            // 
            this.ifElseBranchActivity12.Activities.Add(this.ifElseActivity10);
            this.ifElseBranchActivity12.Name = "ifElseBranchActivity12";
            // 
            // ifElseBranchActivity11
            // 
            this.ifElseBranchActivity11.Activities.Add(this.transactionScopeActivity1);
            this.ifElseBranchActivity11.Activities.Add(this.ifElseActivity14);
            this.ifElseBranchActivity11.Activities.Add(this.faultHandlersActivity6);
            codecondition11.Condition += new EventHandler<ConditionalEventArgs>(this.TestDCommand1);
            this.ifElseBranchActivity11.Condition = codecondition11;
            this.ifElseBranchActivity11.Name = "ifElseBranchActivity11";
            // 
            // ifElseBranchActivity8
            // 
            this.ifElseBranchActivity8.Activities.Add(this.ifElseActivity5);
            this.ifElseBranchActivity8.Name = "ifElseBranchActivity8";
            // 
            // ifElseBranchActivity7
            // 
            this.ifElseBranchActivity7.Activities.Add(this.initiateDeposit1);
            this.ifElseBranchActivity7.Activities.Add(this.setStateActivity3);
            codecondition12.Condition += new EventHandler<ConditionalEventArgs>(this.TestCCommand2);
            this.ifElseBranchActivity7.Condition = codecondition12;
            this.ifElseBranchActivity7.Name = "ifElseBranchActivity7";
            // 
            // ifElseBranchActivity4
            // 
            this.ifElseBranchActivity4.Activities.Add(this.ifElseActivity8);
            this.ifElseBranchActivity4.Name = "ifElseBranchActivity4";
            // 
            // ifElseBranchActivity3
            // 
            this.ifElseBranchActivity3.Activities.Add(this.ifElseActivity3);
            codecondition13.Condition += new EventHandler<ConditionalEventArgs>(this.TestCCommand1);
            this.ifElseBranchActivity3.Condition = codecondition13;
            this.ifElseBranchActivity3.Name = "ifElseBranchActivity3";
            // 
            // ifElseBranchActivity2
            // 
            this.ifElseBranchActivity2.Name = "ifElseBranchActivity2";
            // 
            // ifElseBranchActivity1
            // 
            this.ifElseBranchActivity1.Activities.Add(this.setStateActivity1);
            codecondition14.Condition += new EventHandler<ConditionalEventArgs>(this.TestBCommand);
            this.ifElseBranchActivity1.Condition = codecondition14;
            this.ifElseBranchActivity1.Name = "ifElseBranchActivity1";
            // 
            // ifElseActivity13
            // 
            this.ifElseActivity13.Activities.Add(this.ifElseBranchActivity25);
            this.ifElseActivity13.Activities.Add(this.ifElseBranchActivity26);
            this.ifElseActivity13.Name = "ifElseActivity13";
            // 
            // commandPressed6
            // 
            activitybind9.Name = "Workflow1";
            activitybind9.Path = "LastCommandPressed";
            this.commandPressed6.ForceError = 0;
            this.commandPressed6.Name = "commandPressed6";
            this.commandPressed6.SetBinding(CommandPressed.CommandProperty, activitybind9);
            // 
            // faultHandlersActivity2
            // 
            this.faultHandlersActivity2.Name = "faultHandlersActivity2";
            // 
            // ifElseActivity7
            // 
            this.ifElseActivity7.Activities.Add(this.ifElseBranchActivity13);
            this.ifElseActivity7.Activities.Add(this.ifElseBranchActivity14);
            this.ifElseActivity7.Activities.Add(this.faultHandlersActivity5);
            this.ifElseActivity7.Name = "ifElseActivity7";
            // 
            // commandPressed5
            // 
            activitybind10.Name = "Workflow1";
            activitybind10.Path = "LastCommandPressed";
            activitybind11.Name = "Workflow1";
            activitybind11.Path = "ForceError";
            this.commandPressed5.Name = "commandPressed5";
            this.commandPressed5.SetBinding(CommandPressed.CommandProperty, activitybind10);
            this.commandPressed5.SetBinding(CommandPressed.ForceErrorProperty, activitybind11);
            // 
            // updateMoneyDisplay3
            // 
            activitybind12.Name = "Workflow1";
            activitybind12.Path = "CurrentMoneyValue";
            this.updateMoneyDisplay3.Name = "updateMoneyDisplay3";
            this.updateMoneyDisplay3.SetBinding(UpdateMoneyDisplay.moneyValueProperty, activitybind12);
            // 
            // codeActivity6
            // 
            this.codeActivity6.Name = "codeActivity6";
            this.codeActivity6.ExecuteCode += new EventHandler(this.UpdateWithdrawalAmount);
            // 
            // keypadPressed3
            // 
            activitybind13.Name = "Workflow1";
            activitybind13.Path = "LastKeyPressed";
            this.keypadPressed3.Name = "keypadPressed3";
            this.keypadPressed3.SetBinding(KeypadPressed.KeyProperty, activitybind13);
            // 
            // faultHandlersActivity1
            // 
            this.faultHandlersActivity1.Name = "faultHandlersActivity1";
            // 
            // ifElseActivity6
            // 
            this.ifElseActivity6.Activities.Add(this.ifElseBranchActivity11);
            this.ifElseActivity6.Activities.Add(this.ifElseBranchActivity12);
            this.ifElseActivity6.Name = "ifElseActivity6";
            // 
            // commandPressed4
            // 
            activitybind14.Name = "Workflow1";
            activitybind14.Path = "LastCommandPressed";
            activitybind15.Name = "Workflow1";
            activitybind15.Path = "ForceError";
            this.commandPressed4.Name = "commandPressed4";
            this.commandPressed4.SetBinding(CommandPressed.CommandProperty, activitybind14);
            this.commandPressed4.SetBinding(CommandPressed.ForceErrorProperty, activitybind15);
            // 
            // updateMoneyDisplay2
            // 
            activitybind16.Name = "Workflow1";
            activitybind16.Path = "CurrentMoneyValue";
            this.updateMoneyDisplay2.Name = "updateMoneyDisplay2";
            this.updateMoneyDisplay2.SetBinding(UpdateMoneyDisplay.moneyValueProperty, activitybind16);
            // 
            // codeActivity4
            // 
            this.codeActivity4.Name = "codeActivity4";
            this.codeActivity4.ExecuteCode += new EventHandler(this.UpdateDepositAmount);
            // 
            // keypadPressed2
            // 
            activitybind17.Name = "Workflow1";
            activitybind17.Path = "LastKeyPressed";
            this.keypadPressed2.Name = "keypadPressed2";
            this.keypadPressed2.SetBinding(KeypadPressed.KeyProperty, activitybind17);
            // 
            // ifElseActivity4
            // 
            this.ifElseActivity4.Activities.Add(this.ifElseBranchActivity7);
            this.ifElseActivity4.Activities.Add(this.ifElseBranchActivity8);
            this.ifElseActivity4.Name = "ifElseActivity4";
            // 
            // commandPressed3
            // 
            activitybind18.Name = "Workflow1";
            activitybind18.Path = "LastCommandPressed";
            activitybind19.Name = "Workflow1";
            activitybind19.Path = "ForceError";
            this.commandPressed3.Name = "commandPressed3";
            this.commandPressed3.SetBinding(CommandPressed.CommandProperty, activitybind18);
            this.commandPressed3.SetBinding(CommandPressed.ForceErrorProperty, activitybind19);
            // 
            // ifElseActivity2
            // 
            this.ifElseActivity2.Activities.Add(this.ifElseBranchActivity3);
            this.ifElseActivity2.Activities.Add(this.ifElseBranchActivity4);
            this.ifElseActivity2.Name = "ifElseActivity2";
            // 
            // commandPressed2
            // 
            activitybind20.Name = "Workflow1";
            activitybind20.Path = "LastCommandPressed";
            activitybind21.Name = "Workflow1";
            activitybind21.Path = "ForceError";
            this.commandPressed2.Name = "commandPressed2";
            this.commandPressed2.SetBinding(CommandPressed.CommandProperty, activitybind20);
            this.commandPressed2.SetBinding(CommandPressed.ForceErrorProperty, activitybind21);
            // 
            // updatePINDisplay2
            // 
            this.updatePINDisplay2.Name = "updatePINDisplay2";
            activitybind22.Name = "Workflow1";
            activitybind22.Path = "MaskedPINValue";
            this.updatePINDisplay2.SetBinding(UpdatePINDisplay.pinValueProperty, activitybind22);
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new EventHandler(this.AddPINKey);
            // 
            // keypadPressed1
            // 
            activitybind23.Name = "Workflow1";
            activitybind23.Path = "LastKeyPressed";
            this.keypadPressed1.Name = "keypadPressed1";
            this.keypadPressed1.SetBinding(KeypadPressed.KeyProperty, activitybind23);
            // 
            // initialize1
            // 
            this.initialize1.Name = "initialize1";
            // 
            // updatePINDisplay1
            // 
            this.updatePINDisplay1.Name = "updatePINDisplay1";
            activitybind24.Name = "Workflow1";
            activitybind24.Path = "UserPin";
            this.updatePINDisplay1.SetBinding(UpdatePINDisplay.pinValueProperty, activitybind24);
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new EventHandler(this.ClearPIN);
            // 
            // ifElseActivity1
            // 
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity1);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity2);
            this.ifElseActivity1.Name = "ifElseActivity1";
            // 
            // commandPressed1
            // 
            activitybind25.Name = "Workflow1";
            activitybind25.Path = "LastCommandPressed";
            activitybind26.Name = "Workflow1";
            activitybind26.Path = "ForceError";
            this.commandPressed1.Name = "commandPressed1";
            this.commandPressed1.SetBinding(CommandPressed.CommandProperty, activitybind25);
            this.commandPressed1.SetBinding(CommandPressed.ForceErrorProperty, activitybind26);
            // 
            // CmdPressed6
            // 
            this.CmdPressed6.Activities.Add(this.commandPressed6);
            this.CmdPressed6.Activities.Add(this.ifElseActivity13);
            this.CmdPressed6.Name = "CmdPressed6";
            // 
            // CmdPressed5
            // 
            this.CmdPressed5.Activities.Add(this.commandPressed5);
            this.CmdPressed5.Activities.Add(this.ifElseActivity7);
            this.CmdPressed5.Activities.Add(this.faultHandlersActivity2);
            this.CmdPressed5.Name = "CmdPressed5";
            // 
            // KeyPressed3
            // 
            this.KeyPressed3.Activities.Add(this.keypadPressed3);
            this.KeyPressed3.Activities.Add(this.codeActivity6);
            this.KeyPressed3.Activities.Add(this.updateMoneyDisplay3);
            this.KeyPressed3.Name = "KeyPressed3";
            // 
            // CmdPressed4
            // 
            this.CmdPressed4.Activities.Add(this.commandPressed4);
            this.CmdPressed4.Activities.Add(this.ifElseActivity6);
            this.CmdPressed4.Activities.Add(this.faultHandlersActivity1);
            this.CmdPressed4.Name = "CmdPressed4";
            // 
            // KeyPressed2
            // 
            this.KeyPressed2.Activities.Add(this.keypadPressed2);
            this.KeyPressed2.Activities.Add(this.codeActivity4);
            this.KeyPressed2.Activities.Add(this.updateMoneyDisplay2);
            this.KeyPressed2.Name = "KeyPressed2";
            // 
            // CmdPressed3
            // 
            this.CmdPressed3.Activities.Add(this.commandPressed3);
            this.CmdPressed3.Activities.Add(this.ifElseActivity4);
            this.CmdPressed3.Name = "CmdPressed3";
            // 
            // CmdPressed2
            // 
            this.CmdPressed2.Activities.Add(this.commandPressed2);
            this.CmdPressed2.Activities.Add(this.ifElseActivity2);
            this.CmdPressed2.Name = "CmdPressed2";
            // 
            // KeyPressed1
            // 
            this.KeyPressed1.Activities.Add(this.keypadPressed1);
            this.KeyPressed1.Activities.Add(this.codeActivity2);
            this.KeyPressed1.Activities.Add(this.updatePINDisplay2);
            this.KeyPressed1.Name = "KeyPressed1";
            // 
            // stateInitializationActivity1
            // 
            this.stateInitializationActivity1.Activities.Add(this.initialize1);
            this.stateInitializationActivity1.Name = "stateInitializationActivity1";
            // 
            // stateFinalizationActivity1
            // 
            this.stateFinalizationActivity1.Activities.Add(this.codeActivity1);
            this.stateFinalizationActivity1.Activities.Add(this.updatePINDisplay1);
            this.stateFinalizationActivity1.Name = "stateFinalizationActivity1";
            // 
            // CmdPressed
            // 
            this.CmdPressed.Activities.Add(this.commandPressed1);
            this.CmdPressed.Activities.Add(this.ifElseActivity1);
            this.CmdPressed.Name = "CmdPressed";
            // 
            // CompletedState
            // 
            this.CompletedState.Activities.Add(this.CmdPressed6);
            this.CompletedState.Name = "CompletedState";
            // 
            // WithdrawState
            // 
            this.WithdrawState.Activities.Add(this.KeyPressed3);
            this.WithdrawState.Activities.Add(this.CmdPressed5);
            this.WithdrawState.Name = "WithdrawState";
            // 
            // DepositState
            // 
            this.DepositState.Activities.Add(this.KeyPressed2);
            this.DepositState.Activities.Add(this.CmdPressed4);
            this.DepositState.Name = "DepositState";
            // 
            // WaitSelectionState
            // 
            this.WaitSelectionState.Activities.Add(this.CmdPressed3);
            this.WaitSelectionState.Name = "WaitSelectionState";
            // 
            // WaitPINState
            // 
            this.WaitPINState.Activities.Add(this.KeyPressed1);
            this.WaitPINState.Activities.Add(this.CmdPressed2);
            this.WaitPINState.Name = "WaitPINState";
            // 
            // StartState
            // 
            this.StartState.Activities.Add(this.CmdPressed);
            this.StartState.Activities.Add(this.stateFinalizationActivity1);
            this.StartState.Activities.Add(this.stateInitializationActivity1);
            this.StartState.Name = "StartState";
            // 
            // Workflow1
            // 
            this.Activities.Add(this.StartState);
            this.Activities.Add(this.WaitPINState);
            this.Activities.Add(this.WaitSelectionState);
            this.Activities.Add(this.DepositState);
            this.Activities.Add(this.WithdrawState);
            this.Activities.Add(this.CompletedState);
            this.CompletedStateName = null;
            this.DynamicUpdateCondition = null;
            this.InitialStateName = "StartState";
            this.Name = "Workflow1";
            this.CanModifyActivities = false;
        }

        private SetStateActivity setStateActivity15;
        private FaultHandlersActivity faultHandlersActivity6;
        private ThrowActivity throwActivity1;
        private SetStateActivity setStateActivity13;
        private SetStateActivity setStateActivity12;
        private UpdateMoneyDisplay updateMoneyDisplay4;
        private CodeActivity codeActivity3;
        private SetStateActivity setStateActivity14;
        private Failed failed7;
        private FaultHandlerActivity faultHandlerActivity1;
        private FaultHandlersActivity faultHandlersActivity5;
        private EventDrivenActivity CmdPressed6;
        private CommandPressed commandPressed6;
        private SetStateActivity setStateActivity7;
        private IfElseBranchActivity ifElseBranchActivity26;
        private IfElseBranchActivity ifElseBranchActivity25;
        private IfElseActivity ifElseActivity13;
        private UpdatePINDisplay updatePINDisplay1;
        private Initialize initialize1;
        private StateInitializationActivity stateInitializationActivity1;
        private SetStateActivity setStateActivity9;
        private SetStateActivity setStateActivity8;
        private Succeeded succeeded4;
        private Succeeded succeeded3;
        private FaultHandlersActivity faultHandlersActivity1;
        private FaultHandlersActivity faultHandlersActivity3;
        private SetStateActivity setStateActivity10;
        private FaultHandlersActivity faultHandlersActivity4;
        private SetStateActivity setStateActivity11;
        private Failed failed8;
        private IfElseBranchActivity ifElseBranchActivity28;
        private IfElseBranchActivity ifElseBranchActivity27;
        private IfElseActivity ifElseActivity14;
        private FaultHandlersActivity faultHandlersActivity2;
        private Failed failed6;
        private IfElseBranchActivity ifElseBranchActivity24;
        private IfElseBranchActivity ifElseBranchActivity23;
        private IfElseActivity ifElseActivity12;
        private CommandPressed commandPressed2;
        private CommandPressed commandPressed3;
        private CommandPressed commandPressed4;
        private CommandPressed commandPressed5;
        private CommandPressed commandPressed1;
        private CompensationHandlerActivity compensationHandlerActivity1;
        private CompensatableTransactionScopeActivity compensatableTransactionScopeActivity1;
        private CodeActivity codeActivity8;
        private Failed failed3;
        private Failed failed5;
        private Failed failed4;
        private IfElseBranchActivity ifElseBranchActivity22;
        private IfElseBranchActivity ifElseBranchActivity21;
        private IfElseBranchActivity ifElseBranchActivity20;
        private IfElseBranchActivity ifElseBranchActivity19;
        private IfElseActivity ifElseActivity11;
        private IfElseActivity ifElseActivity10;
        private IfElseBranchActivity ifElseBranchActivity16;
        private IfElseBranchActivity ifElseBranchActivity15;
        private IfElseActivity ifElseActivity8;
        private Failed failed2;
        private IfElseBranchActivity ifElseBranchActivity18;
        private IfElseBranchActivity ifElseBranchActivity17;
        private IfElseActivity ifElseActivity9;
        private CodeActivity StartingBalance;
        private UpdateBalance updateBalance1;
        private UpdateBalance updateBalance3;
        private UpdateBalance updateBalance2;
        private UpdateMoneyDisplay updateMoneyDisplay3;
        private IfElseBranchActivity ifElseBranchActivity14;
        private IfElseBranchActivity ifElseBranchActivity13;
        private IfElseActivity ifElseActivity7;
        private CodeActivity makeWithdrawal1;
        private SetStateActivity setStateActivity6;
        private KeypadPressed keypadPressed3;
        private EventDrivenActivity CmdPressed5;
        private EventDrivenActivity KeyPressed3;
        private CodeActivity codeActivity6;
        private SetStateActivity setStateActivity5;
        private CodeActivity makeDeposit1;
        private TransactionScopeActivity transactionScopeActivity1;
        private IfElseBranchActivity ifElseBranchActivity12;
        private IfElseBranchActivity ifElseBranchActivity11;
        private IfElseActivity ifElseActivity6;
        private UpdateMoneyDisplay updateMoneyDisplay2;
        private EventDrivenActivity KeyPressed2;
        private KeypadPressed keypadPressed2;
        private EventDrivenActivity CmdPressed4;
        private CodeActivity codeActivity4;
        private SetStateActivity setStateActivity4;
        private InitiateWithdrawal initiateWithdrawal1;
        private SetStateActivity setStateActivity3;
        private InitiateDeposit initiateDeposit1;
        private IfElseBranchActivity ifElseBranchActivity10;
        private IfElseBranchActivity ifElseBranchActivity9;
        private IfElseActivity ifElseActivity5;
        private EventDrivenActivity CmdPressed3;
        private IfElseBranchActivity ifElseBranchActivity8;
        private IfElseBranchActivity ifElseBranchActivity7;
        private IfElseActivity ifElseActivity4;
        private SetStateActivity setStateActivity2;
        private Failed failed1;
        private IfElseBranchActivity ifElseBranchActivity6;
        private IfElseBranchActivity ifElseBranchActivity5;
        private IfElseActivity ifElseActivity3;
        private IfElseBranchActivity ifElseBranchActivity4;
        private IfElseBranchActivity ifElseBranchActivity3;
        private IfElseActivity ifElseActivity2;
        private UpdatePINDisplay updatePINDisplay2;
        private CodeActivity codeActivity2;
        private EventDrivenActivity KeyPressed1;
        private KeypadPressed keypadPressed1;
        private EventDrivenActivity CmdPressed2;
        private StateFinalizationActivity stateFinalizationActivity1;
        private CodeActivity codeActivity1;
        private SetStateActivity setStateActivity1;
        private IfElseBranchActivity ifElseBranchActivity2;
        private IfElseBranchActivity ifElseBranchActivity1;
        private IfElseActivity ifElseActivity1;
        private StateActivity CompletedState;
        private StateActivity WithdrawState;
        private StateActivity DepositState;
        private StateActivity WaitSelectionState;
        private StateActivity WaitPINState;
        private EventDrivenActivity CmdPressed;
        private StateActivity StartState;
    }
}
