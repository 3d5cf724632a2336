/*
 * Runs a tank-monitoring loop as a conditioned activity group with four child activities. The
 * level and stop children have always-true conditions, while the underfill and overfill children
 * run only when TankLevel reaches TankMinimum or TankMaximum. OnStop sets a flag that the group's
 * until condition returns, which ends the group.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using MonitorService;

namespace MonitorFlow
{
	public sealed class Workflow1 : SequentialWorkflowActivity
	{
		private Stop stop1;
		private OverfillRelease overfillRelease1;
		private UnderfillAlert underfillAlert1;
		private SetLevel setLevel1;
		private ConditionedActivityGroup conditionedActivityGroup1;

		public Workflow1() {
			InitializeComponent();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.CanModifyActivities = true;
			CodeCondition overfillCondition = new CodeCondition();
			ActivityBind overfillLevelBind = new ActivityBind();
			CodeCondition emptyCondition = new CodeCondition();
			ActivityBind underfillLevelBind = new ActivityBind();
			CodeCondition stopCondition = new CodeCondition();
			CodeCondition setLevelCondition = new CodeCondition();
			ActivityBind setLevelBind = new ActivityBind();
			CodeCondition untilCondition = new CodeCondition();
			this.overfillRelease1 = new OverfillRelease();
			this.underfillAlert1 = new UnderfillAlert();
			this.stop1 = new Stop();
			this.setLevel1 = new SetLevel();
			this.conditionedActivityGroup1 = new ConditionedActivityGroup();
			// overfillRelease1
			overfillCondition.Condition += new EventHandler<ConditionalEventArgs>(this.CheckOverfill);
			overfillLevelBind.Name = "Workflow1";
			overfillLevelBind.Path = "TankLevel";
			this.overfillRelease1.Name = "overfillRelease1";
			this.overfillRelease1.SetBinding(OverfillRelease.levelProperty, overfillLevelBind);
			this.overfillRelease1.SetValue(ConditionedActivityGroup.WhenConditionProperty, overfillCondition);
			// underfillAlert1
			emptyCondition.Condition += new EventHandler<ConditionalEventArgs>(this.CheckEmpty);
			underfillLevelBind.Name = "Workflow1";
			underfillLevelBind.Path = "TankLevel";
			this.underfillAlert1.Name = "underfillAlert1";
			this.underfillAlert1.SetBinding(UnderfillAlert.levelProperty, underfillLevelBind);
			this.underfillAlert1.SetValue(ConditionedActivityGroup.WhenConditionProperty, emptyCondition);
			// stop1
			stopCondition.Condition += new EventHandler<ConditionalEventArgs>(this.AlwaysExecute);
			this.stop1.Name = "stop1";
			this.stop1.Invoked += new EventHandler<ExternalDataEventArgs>(this.OnStop);
			this.stop1.SetValue(ConditionedActivityGroup.WhenConditionProperty, stopCondition);
			// setLevel1
			setLevelCondition.Condition += new EventHandler<ConditionalEventArgs>(this.AlwaysExecute);
			setLevelBind.Name = "Workflow1";
			setLevelBind.Path = "TankLevel";
			this.setLevel1.Name = "setLevel1";
			this.setLevel1.Invoked += new EventHandler<ExternalDataEventArgs>(this.OnSetLevel);
			this.setLevel1.SetBinding(SetLevel.LevelProperty, setLevelBind);
			this.setLevel1.SetValue(ConditionedActivityGroup.WhenConditionProperty, setLevelCondition);
			// conditionedActivityGroup1
			this.conditionedActivityGroup1.Activities.Add(this.setLevel1);
			this.conditionedActivityGroup1.Activities.Add(this.stop1);
			this.conditionedActivityGroup1.Activities.Add(this.underfillAlert1);
			this.conditionedActivityGroup1.Activities.Add(this.overfillRelease1);
			this.conditionedActivityGroup1.Name = "conditionedActivityGroup1";
			untilCondition.Condition += new EventHandler<ConditionalEventArgs>(this.CheckContinue);
			this.conditionedActivityGroup1.UntilCondition = untilCondition;
			// Workflow1
			this.Activities.Add(this.conditionedActivityGroup1);
			this.Name = "Workflow1";
			this.CanModifyActivities = false;
		}

		private int _min = -1;
		public int TankMinimum
		{
			get { return _min; }
			set { _min = value; }
		}

		private int _max = -1;
		public int TankMaximum
		{
			get { return _max; }
			set { _max = value; }
		}

		bool _stop;
		private void CheckContinue(object sender, ConditionalEventArgs e)
		{
			e.Result = _stop;
		}
		private void AlwaysExecute(object sender, ConditionalEventArgs e)
		{
			e.Result = true;
		}

		/// <summary>
		/// Both threshold checks share this flag, so only one alert of either kind is issued for
		/// each level setting until OnSetLevel clears it.
		/// </summary>
		bool _notificationIssued = false;
		private void OnSetLevel(object sender, ExternalDataEventArgs e)
		{
			_notificationIssued = false;
		}

		public static DependencyProperty TankLevelProperty =
			DependencyProperty.Register("TankLevel", typeof(int), typeof(Workflow1));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Misc")]
		[Browsable(true)]
		public int TankLevel {
			get { return ((int)(GetValue(TankLevelProperty))); }
			set { SetValue(TankLevelProperty, value); }
		}

		private void OnStop(object sender, ExternalDataEventArgs e) {
			_stop = true;
		}

		private void CheckEmpty(object sender, ConditionalEventArgs e)
		{
			e.Result = false;
			// With TankMinimum 10 and TankLevel 5, the first check returns true and sets the flag,
			// so later checks return false until a new level arrives.
			if (TankLevel <= TankMinimum)
			{
				e.Result = !_notificationIssued;
				_notificationIssued = true;
			}
		}

		private void CheckOverfill(object sender, ConditionalEventArgs e)
		{
			e.Result = false;
			if (TankLevel >= TankMaximum)
			{
				e.Result = !_notificationIssued;
				_notificationIssued = true;
			}
		}
	}
}
