/*
 * Writes two two-line messages to the console from a workflow with two parallel branches, msg1
 * then msg2 and msg3 then msg4. Order within each branch is fixed, but how the branches interleave
 * is left to the workflow runtime.
 */
using System;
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
	public sealed partial class Workflow1 : SequentialWorkflowActivity
	{
		public Workflow1()
		{
			// Builds the activity tree and wires each Message handler to its code activity;
			// without it the workflow has no activities.
			InitializeComponent();
		}

		private void Message1(object sender, EventArgs e)
		{
			Console.WriteLine("Hello,");
		}

		private void Message2(object sender, EventArgs e)
		{
			Console.WriteLine(" World!");
		}

		private void Message3(object sender, EventArgs e)
		{
			Console.WriteLine("The quick brown fox");
		}

		private void Message4(object sender, EventArgs e)
		{
			Console.WriteLine(" jumps over the lazy dog.");
		}
	}
}
