/*
 * Defines workflow activities that each bind to one member of IATMController. The call activities
 * pass a fixed method name up to ATMControllerCall, and KeypadPressed waits for the controller's
 * KeypadPressed event. Where a call carries data, a dependency property holds the value the
 * workflow binds. OnMethodInvoking copies that value into the parameter binding of the same name
 * just before the runtime makes the call. KeypadPressed works the other way: once the event
 * arrives it copies the key out of the event arguments, so later activities can bind to Key.
 */
using System;
using System.ComponentModel;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using BankingService;

namespace BankingFlow
{
    /// <summary>
    /// Calls one method of IATMController, fixed in the constructor, so InterfaceType and
    /// MethodName can't be set on the derived activities.
    /// </summary>
    public abstract class ATMControllerCall : CallExternalMethodActivity
    {
        /// <summary>
        /// Writes through base rather than through the overriding properties, whose setters throw.
        /// The interface and method are fixed once here and are never changed afterwards.
        /// </summary>
        protected ATMControllerCall(string methodName)
        {
            base.InterfaceType = typeof(IATMController);
            base.MethodName = methodName;
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so saved markup carries
        /// no InterfaceType value that would hit the throwing setter on load.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Type InterfaceType
        {
            get { return base.InterfaceType; }
            set { throw new InvalidOperationException("Cannot set InterfaceType on a derived CallExternalMethodActivity."); }
        }

        /// <summary>
        /// Treated the same way as InterfaceType: the method name comes only from the derived
        /// constructor's argument, such as "Initialize" for the Initialize activity.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string MethodName
        {
            get { return base.MethodName; }
            set { throw new InvalidOperationException("Cannot set MethodName on a derived CallExternalMethodActivity."); }
        }
    }

    /// <summary>
    /// Calls IATMController.Initialize.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class Initialize : ATMControllerCall
    {
        /// <summary>
        /// Passes only the method name and has no OnMethodInvoking override, so this activity fills
        /// no parameter binding.
        /// </summary>
        public Initialize() : base("Initialize")
        {
        }
    }

    /// <summary>
    /// Calls IATMController.Succeeded.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class Succeeded : ATMControllerCall
    {
        public Succeeded() : base("Succeeded")
        {
        }
    }

    /// <summary>
    /// Calls IATMController.Failed, passing the bound error as its "error" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class Failed : ATMControllerCall
    {
        public Failed() : base("Failed")
        {
        }

        /// <summary>
        /// Registered under the name "error", the same string used as the property's name and as
        /// the parameter binding key in OnMethodInvoking, so workflow bindings to the property
        /// resolve through this field.
        /// </summary>
        public static DependencyProperty errorProperty = DependencyProperty.Register("error", typeof(string), typeof(Failed));
        /// <summary>
        /// Workflow validation reports an error when this property is left unset or unbound.
        /// </summary>
        [ValidationOption(ValidationOption.Required)]
        public string error
        {
            get { return (string)GetValue(errorProperty); }
            set { SetValue(errorProperty, value); }
        }

        /// <summary>
        /// Runs just before the runtime invokes IATMController.Failed. The bound value is read
        /// here, at call time, so it reflects whatever the workflow set last. The key "error" has
        /// to match the method's parameter name.
        /// </summary>
        protected override void OnMethodInvoking(EventArgs e)
        {
            ParameterBindings["error"].Value = error;
        }
    }

    /// <summary>
    /// Calls IATMController.UpdatePINDisplay, passing the bound pinValue as its "pinValue" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class UpdatePINDisplay : ATMControllerCall
    {
        public UpdatePINDisplay() : base("UpdatePINDisplay")
        {
        }

        /// <summary>
        /// As with Failed, the property and the binding key share the name "pinValue".
        /// </summary>
        public static DependencyProperty pinValueProperty = DependencyProperty.Register("pinValue", typeof(string), typeof(UpdatePINDisplay));
        [ValidationOption(ValidationOption.Required)]
        public string pinValue
        {
            get { return (string)GetValue(pinValueProperty); }
            set { SetValue(pinValueProperty, value); }
        }

        /// <summary>
        /// Copies the PIN text at call time, so a binding to a workflow field is evaluated now
        /// rather than when the activity was built.
        /// </summary>
        protected override void OnMethodInvoking(EventArgs e)
        {
            ParameterBindings["pinValue"].Value = pinValue;
        }
    }

    /// <summary>
    /// Calls IATMController.UpdateMoneyDisplay, passing the bound moneyValue as its "moneyValue" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class UpdateMoneyDisplay : ATMControllerCall
    {
        public UpdateMoneyDisplay() : base("UpdateMoneyDisplay")
        {
        }

        /// <summary>
        /// Typed decimal, so the amount reaches UpdateMoneyDisplay without passing through a
        /// floating-point type.
        /// </summary>
        public static DependencyProperty moneyValueProperty = DependencyProperty.Register("moneyValue", typeof(decimal), typeof(UpdateMoneyDisplay));
        [ValidationOption(ValidationOption.Required)]
        public decimal moneyValue
        {
            get { return (decimal)GetValue(moneyValueProperty); }
            set { SetValue(moneyValueProperty, value); }
        }

        protected override void OnMethodInvoking(EventArgs e)
        {
            ParameterBindings["moneyValue"].Value = moneyValue;
        }
    }

    /// <summary>
    /// Calls IATMController.UpdateBalance, passing the bound balance as its "balance" argument.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class UpdateBalance : ATMControllerCall
    {
        public UpdateBalance() : base("UpdateBalance")
        {
        }

        /// <summary>
        /// Registered as "balance", the same name used for the parameter binding in
        /// OnMethodInvoking.
        /// </summary>
        public static DependencyProperty balanceProperty = DependencyProperty.Register("balance", typeof(decimal), typeof(UpdateBalance));
        [ValidationOption(ValidationOption.Required)]
        public decimal balance
        {
            get { return (decimal)GetValue(balanceProperty); }
            set { SetValue(balanceProperty, value); }
        }

        protected override void OnMethodInvoking(EventArgs e)
        {
            ParameterBindings["balance"].Value = balance;
        }
    }

    /// <summary>
    /// Calls IATMController.InitiateDeposit.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class InitiateDeposit : ATMControllerCall
    {
        public InitiateDeposit() : base("InitiateDeposit")
        {
        }
    }

    /// <summary>
    /// Calls IATMController.InitiateWithdrawal.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class InitiateWithdrawal : ATMControllerCall
    {
        public InitiateWithdrawal() : base("InitiateWithdrawal")
        {
        }
    }

    /// <summary>
    /// Handles IATMController.KeypadPressed, copying the pressed key into Key.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class KeypadPressed : HandleExternalEventActivity
    {
        /// <summary>
        /// Sets the base members directly for the same reason as ATMControllerCall's constructor:
        /// the overrides below throw on set.
        /// </summary>
        public KeypadPressed()
        {
            base.InterfaceType = typeof(IATMController);
            base.EventName = "KeypadPressed";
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

        /// <summary>
        /// Filled only by OnInvoked. It lets activities after this one bind to the key that was
        /// pressed.
        /// </summary>
        public static DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(char), typeof(KeypadPressed));
        [ValidationOption(ValidationOption.Required)]
        public char Key
        {
            get { return (char)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        /// <summary>
        /// Runs when the KeypadPressed event for this instance is delivered. The cast relies on the
        /// event being raised with KeypadPressedEventArgs; any other argument type throws
        /// InvalidCastException.
        /// </summary>
        protected override void OnInvoked(EventArgs e)
        {
            Key = ((KeypadPressedEventArgs)e).Key;
        }
    }
}
