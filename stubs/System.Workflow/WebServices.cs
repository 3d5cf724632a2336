// Stand-in for the workflow engine (see ComponentModel.cs). This file: the workflow web service
// and its activities, of System.Workflow.Activities.
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    /// <summary>
    /// An ASP.NET web service that runs a workflow per call: an activating input starts a new
    /// instance, run on the request's own thread, and the call returns what the output activity
    /// answers, or throws the fault of the fault activity.
    /// </summary>
    public abstract class WorkflowWebService : System.Web.Services.WebService
    {
        private static readonly WorkflowRuntime Runtime = new WorkflowRuntime();
        private readonly Type _workflowType;

        protected WorkflowWebService(Type workflowType)
        {
            _workflowType = workflowType;
        }

        protected object[] Invoke(Type interfaceType, string methodName, bool isActivation, object[] parameters)
        {
            WorkflowInstance instance = Runtime.CreateWorkflow(_workflowType);
            Exception terminated = null;
            EventHandler<WorkflowTerminatedEventArgs> onTerminated = (sender, e) =>
            {
                if (e.WorkflowInstance == instance)
                    terminated = e.Exception;
            };
            Runtime.WorkflowTerminated += onTerminated;
            try
            {
                WebServiceInputActivity input = (WebServiceInputActivity)instance.Root.Find(a =>
                    a is WebServiceInputActivity i && i.InterfaceType == interfaceType && i.MethodName == methodName && i.IsActivating);
                input.Request = parameters;
                instance.RunsInline = true;
                instance.Start();
                instance.Drain();
                if (input.Fault != null)
                    throw input.Fault;
                if (terminated != null)
                    throw terminated;
                if (input.Response == null)
                    throw new InvalidOperationException("The workflow did not answer " + methodName + ".");
                return input.Response;
            }
            finally
            {
                Runtime.WorkflowTerminated -= onTerminated;
            }
        }
    }

    /// <summary>Receives a call of MethodName of InterfaceType: its arguments go to the ParameterBindings by parameter name.</summary>
    public class WebServiceInputActivity : Activity
    {
        public WebServiceInputActivity()
        {
            ParameterBindings = new WorkflowParameterBindingCollection(this);
        }

        public Type InterfaceType { get; set; }
        public string MethodName { get; set; }
        public bool IsActivating { get; set; }
        public WorkflowParameterBindingCollection ParameterBindings { get; }

        public event EventHandler InputReceived;

        internal object[] Request { get; set; }
        internal object[] Response { get; set; }
        internal Exception Fault { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ParameterInfo[] parameters = InterfaceType.GetMethod(MethodName).GetParameters();
            for (int i = 0; i < parameters.Length; i++)
                ParameterBindings[parameters[i].Name].Value = Request[i];
            InputReceived?.Invoke(this, EventArgs.Empty);
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>Answers the call that InputActivityName received with its "(ReturnValue)" binding.</summary>
    public class WebServiceOutputActivity : Activity
    {
        public WebServiceOutputActivity()
        {
            ParameterBindings = new WorkflowParameterBindingCollection(this);
        }

        public string InputActivityName { get; set; }
        public WorkflowParameterBindingCollection ParameterBindings { get; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ((WebServiceInputActivity)Root.Find(InputActivityName)).Response = new[] { ParameterBindings["(ReturnValue)"].Value };
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>Answers the call that InputActivityName received with Fault.</summary>
    public class WebServiceFaultActivity : Activity
    {
        public static DependencyProperty FaultProperty = DependencyProperty.Register("Fault", typeof(Exception), typeof(WebServiceFaultActivity));

        public string InputActivityName { get; set; }

        public Exception Fault
        {
            get { return (Exception)GetValue(FaultProperty); }
            set { SetValue(FaultProperty, value); }
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ((WebServiceInputActivity)Root.Find(InputActivityName)).Fault = Fault;
            return ActivityExecutionStatus.Closed;
        }
    }
}
