/*
 * Workflow activities bound to IMonitorService. OverfillRelease calls the interface's
 * OverfillRelease method, SetLevel waits for the SetLevel event and Stop waits for the Stop event.
 * Each constructor fixes the interface and member through base, and the overriding properties hide
 * them from the designer and throw on set, so markup can't retarget them. Data crosses in one
 * direction for each activity. OverfillRelease copies its bound level into the call's parameter
 * just before invoking, while SetLevel copies the level out of the event for later activities to
 * bind.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;

using MonitorService;

namespace MonitorFlow
{
	/// <summary>
	/// Calls IMonitorService.OverfillRelease, passing the bound level as its "level" argument.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
	public class OverfillRelease : CallExternalMethodActivity
	{
		public OverfillRelease() {
			base.InterfaceType = typeof(IMonitorService);
			base.MethodName = "OverfillRelease";
		}

		/// <summary>
		/// Named "level" to match both the property and the binding key used in OnMethodInvoking.
		/// </summary>
		public static DependencyProperty levelProperty = DependencyProperty.Register("level", typeof(int), typeof(OverfillRelease));
		[ValidationOption(ValidationOption.Required)]
		public int level {
			get { return (int)GetValue(levelProperty); }
			set { SetValue(levelProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Type InterfaceType {
			get { return base.InterfaceType; }
			set { throw new InvalidOperationException("Cannot set InterfaceType on a derived CallExternalMethodActivity."); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override string MethodName {
			get { return base.MethodName; }
			set { throw new InvalidOperationException("Cannot set MethodName on a derived CallExternalMethodActivity."); }
		}

		/// <summary>
		/// Runs just before the call, so the value passed is the level as bound at that moment.
		/// TankMonitor then forwards it to its Overfilled handlers.
		/// </summary>
		protected override void OnMethodInvoking(EventArgs e) {
			ParameterBindings["level"].Value = level;
		}
	}

	/// <summary>
	/// Handles IMonitorService.SetLevel, copying the event's level into Level.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
	public class SetLevel : HandleExternalEventActivity
	{
		public SetLevel() {
			base.InterfaceType = typeof(IMonitorService);
			base.EventName = "SetLevel";
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Type InterfaceType {
			get { return base.InterfaceType; }
			set { throw new InvalidOperationException("Cannot set InterfaceType on a derived HandleExternalEventActivity."); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override string EventName {
			get { return base.EventName; }
			set { throw new InvalidOperationException("Cannot set EventName on a derived HandleExternalEventActivity."); }
		}

		public static DependencyProperty LevelProperty = DependencyProperty.Register("Level", typeof(int), typeof(SetLevel));
		[ValidationOption(ValidationOption.Required)]
		public int Level {
			get { return (int)GetValue(LevelProperty); }
			set { SetValue(LevelProperty, value); }
		}

		/// <summary>
		/// The cast relies on the event being raised with SetLevelEventArgs, as
		/// TankMonitor.RaiseSetLevel does. Level then holds the reading for the activities that
		/// follow.
		/// </summary>
		protected override void OnInvoked(EventArgs e) {
			Level = ((SetLevelEventArgs)e).Level;
		}
	}

	/// <summary>
	/// Handles IMonitorService.Stop.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
	public class Stop : HandleExternalEventActivity
	{
		/// <summary>
		/// Stop carries no data, so unlike SetLevel it has no property or OnInvoked override. Its
		/// completion means only that the stop request arrived.
		/// </summary>
		public Stop() {
			base.InterfaceType = typeof(IMonitorService);
			base.EventName = "Stop";
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Type InterfaceType {
			get { return base.InterfaceType; }
			set { throw new InvalidOperationException("Cannot set InterfaceType on a derived HandleExternalEventActivity."); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override string EventName {
			get { return base.EventName; }
			set { throw new InvalidOperationException("Cannot set EventName on a derived HandleExternalEventActivity."); }
		}
	}
}
