/*
 * Wraps a call to the UnderfillAlert method of IMonitorService as a workflow activity whose target
 * is fixed in the constructor. Workflow code binds the level property, and just before the call
 * the activity copies that value into the method parameter of the same name.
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

using MonitorService;

namespace MonitorFlow
{
	[ToolboxItem(typeof(ActivityToolboxItem))]
	public class UnderfillAlert : CallExternalMethodActivity
	{
		public UnderfillAlert() {
			// These are set through base because the overridden setters below throw, and the
			// overrides also hide both properties from the designer.
			base.InterfaceType = typeof(IMonitorService);
			base.MethodName = "UnderfillAlert";
		}

		public static DependencyProperty levelProperty = DependencyProperty.Register("level", typeof(int), typeof(UnderfillAlert));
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

		protected override void OnMethodInvoking(EventArgs e) {
			// Copies the bound property into the parameter named level, so this key must match the
			// parameter name on the interface method.
			ParameterBindings["level"].Value = level;
		}
	}
}
