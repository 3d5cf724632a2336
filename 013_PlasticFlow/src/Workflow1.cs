/*
 * Runs a sequential workflow with one policy activity that applies the rule set named "Rule Set1",
 * then prints whether the customer's order ships. The private plasticizer checks and processing
 * methods sit on the workflow, and the two processing methods declare through RuleWrite that they
 * write _shipQty. The Completed handler compares _shipQty with OrderQuantity to choose its
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities.Rules;


namespace PlasticFlow
{
	public sealed class Workflow1 : SequentialWorkflowActivity
	{
		private PolicyActivity policyActivity1;
		public Workflow1()
		{
			InitializeComponent();

			_shipping = new Dictionary<string, Shipping>();
			// Tailspin and Tailspin Toys will get a partial shipping of their order
			_shipping.Add("Tailspin", Shipping.Partial);
			_shipping.Add("Tailspin Toys", Shipping.Partial);
			// Wingtip and Wingtip Toys will have their order held for additional stock
			_shipping.Add("Wingtip", Shipping.Hold);
			_shipping.Add("Wingtip Toys", Shipping.Hold);
		}

		private enum Shipping
		{
			Hold,
			Partial
		}
		private Dictionary<string, Shipping> _shipping;
		private decimal _plasticizer = 14592.7m;
		private decimal _plasticizerActual = 12879.2m;
		private decimal _plasticizerRatio = 27.4m;
		private string _customer = string.Empty;
		private bool _shipPartial = false;
		private int _shipQty = 0;

		public int OrderQuantity
		{
			get { return _orderQty; }
			set
			{
				// Negative quantities are clamped to zero, so the checks below never see a
				// negative order.
				if (value < 0)
					_orderQty = 0;
				else
					_orderQty = value;
			}
		}
		private int _orderQty = 0;
		public string Customer
		{
			get { return _customer; }
			set { _customer = value; }
		}
		private bool CheckPlasticizer()
		{
			// With ratio 27.4 and stock 14592.7, an order of 532 leaves 15.9 and passes, while 533
			// needs 14604.2 and fails.
			return (_plasticizer - OrderQuantity * _plasticizerRatio) > 0.0m;
		}
		private bool CheckActualPlasticizer()
		{
			return (_plasticizerActual - OrderQuantity * _plasticizerRatio) > 0.0m;
		}
		[RuleWrite("_shipQty")]
		private void ProcessFullOrder()
		{
			_shipQty = OrderQuantity;
		}
		[RuleWrite("_shipQty")]
		private void ProcessPartialOrder()
		{
			// Ships as many whole units as actual stock covers: 12879.2 / 27.4 is about 470.04,
			// floored to 470.
			_shipQty = (int)Math.Floor(_plasticizerActual / _plasticizerRatio);
		}
		private void ProcessingComplete(object sender, EventArgs e)
		{
			Console.WriteLine("Order for {0} {1} be completed.", _customer, (OrderQuantity == _shipQty) ? "can" : "cannot");
			// When the quantities differ, _shipPartial picks between the partial and held wording.
			Console.WriteLine("Order will be {0}", (OrderQuantity == _shipQty) ? "processed and shipped" : (_shipPartial ? "partially shipped" : "held"));
		}
        
        
		[DebuggerNonUserCode()]
		private void InitializeComponent()
		{
			this.CanModifyActivities = true;
			System.Workflow.Activities.Rules.RuleSetReference ruleSetReference1 = new System.Workflow.Activities.Rules.RuleSetReference();
			this.Completed += new System.EventHandler(this.ProcessingComplete);
			this.policyActivity1 = new System.Workflow.Activities.PolicyActivity();
			// 
			// policyActivity1
			// 
			this.policyActivity1.Name = "policyActivity1";
			ruleSetReference1.RuleSetName = "Rule Set1";
			this.policyActivity1.RuleSetReference = ruleSetReference1;
			// 
			// Workflow1
			// 
			this.Activities.Add(this.policyActivity1);
			this.Name = "Workflow1";
			this.CanModifyActivities = false;

		}
	}
}
