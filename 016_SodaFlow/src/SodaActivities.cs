/*
 * Defines three workflow activities tied to ISodaController: UpdateTotal and ReadyToDispense call
 * its methods, and ItemSelected waits for its event. Each constructor writes the interface and
 * member name through the base class. The overridden properties hide those values from the
 * designer and throw on any later set, so an activity cannot be pointed at another member. The two
 * call activities keep their argument in a dependency property, which a workflow can bind. In
 * OnMethodInvoking, just before the call, they copy it into the parameter binding of the same
 * name.
 */
using System;
using System.ComponentModel;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using SodaService;

namespace SodaFlow
{
    /// <summary>
    /// Calls ISodaController.UpdateTotal, passing the bound total as its "total" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class UpdateTotal : CallExternalMethodActivity
    {
        public UpdateTotal()
        {
            // Writing through base reaches the base class's setter; the override below would
            // throw.
            base.InterfaceType = typeof(ISodaController);
            base.MethodName = "UpdateTotal";
        }

        public static DependencyProperty totalProperty = DependencyProperty.Register("total", typeof(decimal), typeof(UpdateTotal));
        /// <summary>
        /// Required marks total as a value that workflow validation expects to be set or bound.
        /// </summary>
        [ValidationOption(ValidationOption.Required)]
        public decimal total
        {
            get { return (decimal)GetValue(totalProperty); }
            set { SetValue(totalProperty, value); }
        }

        /// <summary>
        /// Hidden keeps the designer serializer from writing the property, so loading a workflow
        /// never calls the setter that throws. Browsable(false) hides it from the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Type InterfaceType
        {
            get { return base.InterfaceType; }
            set { throw new InvalidOperationException("Cannot set InterfaceType on a derived CallExternalMethodActivity."); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string MethodName
        {
            get { return base.MethodName; }
            set { throw new InvalidOperationException("Cannot set MethodName on a derived CallExternalMethodActivity."); }
        }

        protected override void OnMethodInvoking(EventArgs e)
        {
            // GetValue resolves a binding at run time, so the argument is the bound value at the
            // moment of the call: with total bound to a field holding 0.75, UpdateTotal receives
            // 0.75.
            ParameterBindings["total"].Value = total;
        }
    }

    /// <summary>
    /// Calls ISodaController.ReadyToDispense, passing the bound total as its "finalTotal" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class ReadyToDispense : CallExternalMethodActivity
    {
        public ReadyToDispense()
        {
            base.InterfaceType = typeof(ISodaController);
            base.MethodName = "ReadyToDispense";
        }

        public static DependencyProperty finalTotalProperty = DependencyProperty.Register("finalTotal", typeof(decimal), typeof(ReadyToDispense));
        [ValidationOption(ValidationOption.Required)]
        public decimal finalTotal
        {
            get { return (decimal)GetValue(finalTotalProperty); }
            set { SetValue(finalTotalProperty, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Type InterfaceType
        {
            get { return base.InterfaceType; }
            set { throw new InvalidOperationException("Cannot set InterfaceType on a derived CallExternalMethodActivity."); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string MethodName
        {
            get { return base.MethodName; }
            set { throw new InvalidOperationException("Cannot set MethodName on a derived CallExternalMethodActivity."); }
        }

        protected override void OnMethodInvoking(EventArgs e)
        {
            // Copies finalTotal just before ISodaController.ReadyToDispense runs, so the
            // controller's DispenseReady listeners see the value bound at that moment.
            ParameterBindings["finalTotal"].Value = finalTotal;
        }
    }

    /// <summary>
    /// Handles ISodaController.ItemSelected.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class ItemSelected : HandleExternalEventActivity
    {
        /// <summary>
        /// The activity has no data of its own. It completes when an ItemSelected event carrying
        /// its instance's id arrives through the data exchange service.
        /// </summary>
        public ItemSelected() : base()
        {
            base.InterfaceType = typeof(ISodaController);
            base.EventName = "ItemSelected";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Type InterfaceType
        {
            get { return base.InterfaceType; }
            set { throw new InvalidOperationException("Cannot set InterfaceType on a derived HandleExternalEventActivity."); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string EventName
        {
            get { return base.EventName; }
            set { throw new InvalidOperationException("Cannot set EventName on a derived HandleExternalEventActivity."); }
        }
    }
}
