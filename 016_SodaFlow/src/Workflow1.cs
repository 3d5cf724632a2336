/*
 * A vending state machine. StartState sets Total to zero and moves to WaitCoinsState. There, each
 * CoinInserted event adds the coin to Total until Total reaches 1.25. The machine then moves to
 * WaitSelectionState, which waits for an item selection before moving to EndState.
 */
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

namespace SodaFlow
{
    public sealed partial class Workflow1 : StateMachineWorkflowActivity
    {
        public Workflow1()
        {
            InitializeComponent();
        }

        private void ResetTotal(object sender, EventArgs e)
        {
            Total = 0.0m;
        }

        /// <summary>
        /// This runs as the branch condition but also adds to the running total. With 0.25 coins,
        /// the totals go 0.25 to 1.00 (false, so the other branch runs), and the fifth coin reaches
        /// 1.25 (true, so the machine moves to WaitSelectionState).
        /// </summary>
        private void TestTotal(object sender, ConditionalEventArgs e)
        {
            Total += LastCoinDropped;
            e.Result = (Total >= 1.25m);
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Misc")]
        public decimal LastCoinDropped
        {
            get { return (decimal)GetValue(LastCoinDroppedProperty); }
            set { SetValue(LastCoinDroppedProperty, value); }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Misc")]
        public decimal Total
        {
            get { return (decimal)GetValue(TotalProperty); }
            set { SetValue(TotalProperty, value); }
        }
    }

}
