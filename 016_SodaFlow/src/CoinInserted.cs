/*
 * Waits for the CoinInserted event of ISodaController and copies the coin's value from the event
 * arguments into the CoinValue dependency property. The constructor fixes the interface and event,
 * and the overridden properties hide them from the designer and reject changes. In Workflow1,
 * CoinValue is bound to LastCoinDropped, so each handled event passes the coin value to the
 * workflow.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using SodaService;

namespace SodaFlow
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class CoinInserted : HandleExternalEventActivity
    {
        public CoinInserted() : base()
        {
            // These are assigned through base because this class's own setters throw, so this is
            // the only place where the handled event is chosen.
            base.InterfaceType = typeof(SodaService.ISodaController);
            base.EventName = "CoinInserted";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Type InterfaceType
        {
            get
            {
                return base.InterfaceType;
            }
            set
            {
                throw new InvalidOperationException("Cannot set InterfaceType on a derived HandleExternalEventActivity.");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string EventName
        {
            get
            {
                return base.EventName;
            }
            set
            {
                throw new InvalidOperationException("Cannot set EventName on a derived HandleExternalEventActivity.");
            }
        }

        [ValidationOption(ValidationOption.Required)]
        public decimal CoinValue
        {
            get { return (decimal)GetValue(CoinValueProperty); }
            set { SetValue(CoinValueProperty, value); }
        }
        protected override void OnInvoked(EventArgs e)
        {
            // The cast throws if the event raised under this name carries any other argument type.
            CoinInsertedEventArgs coinE = (CoinInsertedEventArgs)e;

            CoinValue = coinE.CoinValue;
        }

        public static DependencyProperty CoinValueProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CoinValue", typeof(decimal), typeof(SodaFlow.CoinInserted));
    }
}
