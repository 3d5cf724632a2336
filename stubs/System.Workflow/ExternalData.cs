// Stand-in for the workflow engine (see ComponentModel.cs). This file: the external data exchange
// of System.Workflow.Activities, between a host's services and the workflows' activities.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    /// <summary>Marks an interface whose events and methods workflows use.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
    }

    [Serializable]
    public class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs(Guid instanceId)
        {
            InstanceId = instanceId;
        }

        /// <summary>The workflow instance the event goes to.</summary>
        public Guid InstanceId { get; }
    }

    /// <summary>
    /// Holds the host's services; the events of their [ExternalDataExchange] interfaces are routed
    /// to the workflow instance each event names.
    /// </summary>
    public class ExternalDataExchangeService
    {
        private readonly List<object> _services = new List<object>();
        private WorkflowRuntime _runtime;

        internal IEnumerable<object> Services
        {
            get { lock (_services) return _services.ToList(); }
        }

        internal void Attach(WorkflowRuntime runtime)
        {
            _runtime = runtime;
        }

        public void AddService(object service)
        {
            lock (_services)
                _services.Add(service);
            // A service with no [ExternalDataExchange] interface is kept here with no event
            // routed, unlike Windows Workflow Foundation, whose AddService throws
            // InvalidOperationException for it.
            foreach (Type contract in service.GetType().GetInterfaces().Where(i => i.IsDefined(typeof(ExternalDataExchangeAttribute), false)))
            {
                foreach (EventInfo e in contract.GetEvents())
                {
                    EventRoute route = new EventRoute(this, contract, e.Name);
                    e.AddEventHandler(service, Delegate.CreateDelegate(e.EventHandlerType, route, typeof(EventRoute).GetMethod("Raise")));
                }
            }
        }

        private sealed class EventRoute
        {
            private readonly ExternalDataExchangeService _owner;
            private readonly Type _contract;
            private readonly string _eventName;

            public EventRoute(ExternalDataExchangeService owner, Type contract, string eventName)
            {
                _owner = owner;
                _contract = contract;
                _eventName = eventName;
            }

            /// <summary>Throws to the raiser when the instance isn't there.</summary>
            public void Raise(object sender, ExternalDataEventArgs e)
            {
                // An instance that is not loaded makes GetWorkflow throw InvalidOperationException
                // to the raiser here, unlike Windows Workflow Foundation, which reports an
                // undeliverable event with EventDeliveryFailedException.
                _owner._runtime.GetWorkflow(e.InstanceId).Deliver(_contract, _eventName, e);
            }
        }
    }

    /// <summary>Waits for EventName of InterfaceType; then OnInvoked, Invoked, and it closes.</summary>
    public class HandleExternalEventActivity : Activity
    {
        private Type _interfaceType;
        private string _eventName;

        public virtual Type InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }

        public virtual string EventName
        {
            get { return _eventName; }
            set { _eventName = value; }
        }

        public event EventHandler<ExternalDataEventArgs> Invoked;

        protected virtual void OnInvoked(EventArgs e)
        {
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            Instance.Listen(this);
            return ActivityExecutionStatus.Executing;
        }

        internal void Receive(ExternalDataEventArgs e)
        {
            OnInvoked(e);
            Invoked?.Invoke(this, e);
        }

        internal override void OnCanceled()
        {
            Instance.StopListening(this);
        }
    }

    /// <summary>Calls MethodName of InterfaceType on the added service with the bound parameter values.</summary>
    public class CallExternalMethodActivity : Activity
    {
        private Type _interfaceType;
        private string _methodName;

        public CallExternalMethodActivity()
        {
            ParameterBindings = new WorkflowParameterBindingCollection(this);
        }

        public virtual Type InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }

        public virtual string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public WorkflowParameterBindingCollection ParameterBindings { get; }

        protected virtual void OnMethodInvoking(EventArgs e)
        {
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            OnMethodInvoking(EventArgs.Empty);
            object service = Instance.WorkflowRuntime.GetService(InterfaceType);
            if (service == null)
                throw new InvalidOperationException(string.Format("No service implementing '{0}' has been added.", InterfaceType.FullName));
            MethodInfo method = InterfaceType.GetMethod(MethodName);
            object[] arguments = method.GetParameters()
                .Select(p => ParameterBindings.Contains(p.Name) ? ParameterBindings[p.Name].Value : null)
                .ToArray();
            // The method's return value and any ref or out values are dropped here, unlike Windows
            // Workflow Foundation, which writes them back through the "(ReturnValue)" and
            // parameter bindings.
            method.Invoke(service, arguments);
            return ActivityExecutionStatus.Closed;
        }
    }
}
