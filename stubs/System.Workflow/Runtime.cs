// Stand-in for the workflow engine (see ComponentModel.cs). This file: System.Workflow.Runtime,
// the runtime that hosts workflow instances and the scheduler that runs each one.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Xml;

namespace System.Workflow.Runtime
{
    public class WorkflowEventArgs : EventArgs
    {
        internal WorkflowEventArgs(WorkflowInstance instance)
        {
            WorkflowInstance = instance;
        }

        /// <summary>
        /// This property is internal here, so host code can't read it, unlike Windows Workflow
        /// Foundation, where WorkflowInstance is public.
        /// </summary>
        internal WorkflowInstance WorkflowInstance { get; }
    }

    public class WorkflowCompletedEventArgs : WorkflowEventArgs
    {
        /// <summary>
        /// No output parameters are passed here, unlike Windows Workflow Foundation, whose
        /// OutputParameters holds the values of the workflow's public readable properties.
        /// </summary>
        internal WorkflowCompletedEventArgs(WorkflowInstance instance) : base(instance)
        {
        }
    }

    public class WorkflowTerminatedEventArgs : WorkflowEventArgs
    {
        internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception) : base(instance)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class WorkflowSuspendedEventArgs : WorkflowEventArgs
    {
        internal WorkflowSuspendedEventArgs(WorkflowInstance instance, string error) : base(instance)
        {
            Error = error;
        }

        public string Error { get; }
    }

    /// <summary>The workflow instance whose work runs on the current thread.</summary>
    public static class WorkflowEnvironment
    {
        [ThreadStatic]
        internal static WorkflowInstance Current;

        /// <summary>Guid.Empty on a thread that runs no workflow's work.</summary>
        public static Guid WorkflowInstanceId
        {
            get { return Current != null ? Current.InstanceId : Guid.Empty; }
        }
    }

    public class WorkflowRuntime : IDisposable
    {
        private readonly List<object> _services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> _instances = new Dictionary<Guid, WorkflowInstance>();

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;
        public event EventHandler<WorkflowEventArgs> WorkflowIdled;
        public event EventHandler<WorkflowSuspendedEventArgs> WorkflowSuspended;

        public bool IsStarted { get; private set; }

        public void StartRuntime()
        {
            IsStarted = true;
        }

        public void StopRuntime()
        {
            // This stub only clears IsStarted, so instances stay loaded and keep running, unlike
            // Windows Workflow Foundation, whose StopRuntime also unloads the instances and stops
            // the services.
            IsStarted = false;
        }

        public void Dispose()
        {
            StopRuntime();
        }

        public void AddService(object service)
        {
            lock (_services)
                _services.Add(service);
            ExternalDataExchangeService exchange = service as ExternalDataExchangeService;
            if (exchange != null)
                exchange.Attach(this);
        }

        /// <summary>A service added here, or one added to an ExternalDataExchangeService here.</summary>
        public object GetService(Type serviceType)
        {
            lock (_services)
            {
                return _services.FirstOrDefault(serviceType.IsInstanceOfType)
                    ?? _services.OfType<ExternalDataExchangeService>().SelectMany(s => s.Services).FirstOrDefault(serviceType.IsInstanceOfType);
            }
        }

        /// <summary>
        /// No CreateWorkflow overload here starts the runtime, unlike Windows Workflow Foundation,
        /// where CreateWorkflow calls StartRuntime when the runtime is not started.
        /// </summary>
        public WorkflowInstance CreateWorkflow(Type workflowType)
        {
            return CreateWorkflow(workflowType, null);
        }

        /// <summary>Each key sets the workflow's public property of that name before the start.</summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            Activity root = (Activity)Activator.CreateInstance(workflowType);
            if (namedArgumentValues != null)
            {
                foreach (KeyValuePair<string, object> argument in namedArgumentValues)
                {
                    PropertyInfo property = workflowType.GetProperty(argument.Key, BindingFlags.Instance | BindingFlags.Public);
                    if (property == null || !property.CanWrite)
                        throw new ArgumentException(string.Format("The workflow type '{0}' has no public property '{1}'.", workflowType.FullName, argument.Key));
                    property.SetValue(root, argument.Value);
                }
            }
            return Add(root);
        }

        public WorkflowInstance CreateWorkflow(XmlReader workflowDefinitionReader)
        {
            return Add((Activity)System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer.Load(workflowDefinitionReader));
        }

        public WorkflowInstance GetWorkflow(Guid instanceId)
        {
            lock (_instances)
            {
                WorkflowInstance instance;
                if (_instances.TryGetValue(instanceId, out instance))
                    return instance;
            }
            throw new InvalidOperationException(string.Format("The workflow instance '{0}' is not loaded in this runtime.", instanceId));
        }

        private WorkflowInstance Add(Activity root)
        {
            WorkflowInstance instance = new WorkflowInstance(this, root);
            lock (_instances)
                _instances.Add(instance.InstanceId, instance);
            return instance;
        }

        internal void OnClosed(WorkflowInstance instance, Exception fault)
        {
            lock (_instances)
                _instances.Remove(instance.InstanceId);
            if (fault != null)
                WorkflowTerminated?.Invoke(this, new WorkflowTerminatedEventArgs(instance, fault));
            else
                WorkflowCompleted?.Invoke(this, new WorkflowCompletedEventArgs(instance));
        }

        internal void OnIdled(WorkflowInstance instance)
        {
            WorkflowIdled?.Invoke(this, new WorkflowEventArgs(instance));
        }

        internal void OnSuspended(WorkflowInstance instance, string error)
        {
            WorkflowSuspended?.Invoke(this, new WorkflowSuspendedEventArgs(instance, error));
        }
    }

    /// <summary>
    /// One running workflow. Its work items run one at a time, in order, apart from the host's
    /// thread; an activity that waits (a delay, an event) leaves the queue empty and the
    /// instance idles until the wait ends.
    /// </summary>
    public sealed class WorkflowInstance
    {
        private readonly Queue<Action> _work = new Queue<Action>();
        // Events in the order they arrived, each until the instance is not busy; then the ones that
        // no activity waits for are refused.
        private readonly List<Tuple<Type, string, ExternalDataEventArgs>> _events = new List<Tuple<Type, string, ExternalDataEventArgs>>();
        private readonly List<Tuple<Type, string, ExternalDataEventArgs>> _refused = new List<Tuple<Type, string, ExternalDataEventArgs>>();
        private readonly List<HandleExternalEventActivity> _listeners = new List<HandleExternalEventActivity>();
        private bool _draining;
        private bool _suspended;
        private bool _closed;
        private long _clock;

        internal WorkflowInstance(WorkflowRuntime runtime, Activity root)
        {
            WorkflowRuntime = runtime;
            Root = root;
            InstanceId = Guid.NewGuid();
            root.WorkflowInstance = this;
        }

        public Guid InstanceId { get; }
        internal WorkflowRuntime WorkflowRuntime { get; }
        internal Activity Root { get; }

        /// <summary>Set to run the work on the caller's thread, through Drain, instead of a thread of its own.</summary>
        internal bool RunsInline { get; set; }

        public void Start()
        {
            Schedule(Root, root => Finish(null));
        }

        internal void Post(Action item)
        {
            lock (_work)
            {
                _work.Enqueue(item);
                if (_draining || RunsInline)
                    return;
                _draining = true;
            }
            new Thread(Drain) { IsBackground = true }.Start();
        }

        internal void Drain()
        {
            WorkflowEnvironment.Current = this;
            while (true)
            {
                Action item;
                lock (_work)
                {
                    item = _work.Count > 0 && !_suspended && !_closed ? _work.Dequeue() : TakeEvent();
                    _draining = item != null;
                    if (item == null)
                        break;
                }
                item();
            }
            if (!_suspended && !_closed)
                WorkflowRuntime.OnIdled(this);
        }

        /// <summary>
        /// Queues an event of a service; once the instance is not busy, it goes to the activity that
        /// waits for it. With none, it throws to the raiser and is not kept.
        /// </summary>
        internal void Deliver(Type contract, string eventName, ExternalDataEventArgs e)
        {
            Tuple<Type, string, ExternalDataEventArgs> item = Tuple.Create(contract, eventName, e);
            lock (_work)
                _events.Add(item);
            Post(() => { });
            lock (_work)
            {
                while (_events.Contains(item))
                    Monitor.Wait(_work);
                if (_refused.Remove(item))
                    throw new InvalidOperationException(string.Format("No activity of the workflow instance '{0}' waits for the event '{1}'.", InstanceId, eventName));
            }
        }

        internal void Listen(HandleExternalEventActivity activity)
        {
            lock (_work)
                _listeners.Add(activity);
        }

        internal void StopListening(HandleExternalEventActivity activity)
        {
            lock (_work)
                _listeners.Remove(activity);
        }

        /// <summary>The oldest event, handed to the activity that waits for it; those before it that none waits for are refused.</summary>
        private Action TakeEvent()
        {
            while (_events.Count > 0)
            {
                Tuple<Type, string, ExternalDataEventArgs> e = _events[0];
                _events.RemoveAt(0);
                Monitor.PulseAll(_work);
                HandleExternalEventActivity listener = _suspended || _closed ? null : _listeners.FirstOrDefault(l => l.InterfaceType == e.Item1 && l.EventName == e.Item2);
                if (listener == null)
                    _refused.Add(e);
                else
                {
                    _listeners.Remove(listener);
                    return () => Invoke(listener, () =>
                    {
                        listener.Receive(e.Item3);
                        Close(listener);
                    });
                }
            }
            return null;
        }

        /// <summary>Starts a run of the activity; onClosed follows once it closes without a fault.</summary>
        internal void Schedule(Activity activity, Action<Activity> onClosed)
        {
            int run = ++activity.RunNumber;
            activity.OnClosedCallback = onClosed;
            activity.ExecutionStatus = ActivityExecutionStatus.Executing;
            activity.StartedAt = ++_clock;
            activity.CompletedAt = 0;
            Post(() =>
            {
                if (activity.RunNumber != run || activity.ExecutionStatus != ActivityExecutionStatus.Executing)
                    return;
                Invoke(activity, () =>
                {
                    if (activity.Execute(new ActivityExecutionContext()) == ActivityExecutionStatus.Closed)
                        Close(activity);
                });
            });
        }

        /// <summary>Runs code on behalf of an activity: what it throws faults that activity.</summary>
        internal void Invoke(Activity activity, Action body)
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Fault(activity, e);
            }
        }

        internal void Close(Activity activity)
        {
            if (activity.ExecutionStatus != ActivityExecutionStatus.Executing)
                return;
            activity.ExecutionStatus = ActivityExecutionStatus.Closed;
            activity.CompletedAt = ++_clock;
            Action<Activity> onClosed = activity.OnClosedCallback;
            activity.OnClosedCallback = null;
            if (onClosed != null)
                Invoke(activity.Parent ?? activity, () => onClosed(activity));
        }

        /// <summary>Runs the activities one after another, then calls done; Closed when there are none.</summary>
        internal ActivityExecutionStatus RunInSequence(IList<Activity> activities, int index, Action done)
        {
            if (index >= activities.Count)
                return ActivityExecutionStatus.Closed;
            Schedule(activities[index], closed =>
            {
                if (RunInSequence(activities, index + 1, done) == ActivityExecutionStatus.Closed)
                    done();
            });
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// A fault goes to the enclosing composites in turn: the first FaultHandler of a matching
        /// FaultType runs and its composite closes; a composite that passes the fault on first
        /// compensates its completed compensatable children. Out of the root, it terminates.
        /// </summary>
        internal void Fault(Activity activity, Exception fault)
        {
            if (activity.ExecutionStatus == ActivityExecutionStatus.Closed || _closed)
                return;
            CompositeActivity composite = activity as CompositeActivity;
            if (composite != null)
                foreach (Activity child in composite.Activities)
                    Cancel(child);
            activity.ExecutionStatus = ActivityExecutionStatus.Faulting;
            activity.OnClosedCallback = null;
            activity.OnCanceled();
            CompositeActivity parent = activity.Parent;
            if (parent == null)
            {
                Finish(fault);
                return;
            }
            foreach (Activity sibling in parent.Activities)
                Cancel(sibling);
            activity.ExecutionStatus = ActivityExecutionStatus.Closed;
            FaultHandlerActivity handler = parent.Activities.OfType<FaultHandlersActivity>()
                .SelectMany(h => h.Activities.OfType<FaultHandlerActivity>())
                .FirstOrDefault(h => h.FaultType != null && h.FaultType.IsInstanceOfType(fault));
            if (handler != null)
                Schedule(handler, closed => Close(parent));
            else
                Compensate(parent, () => Fault(parent, fault));
        }

        /// <summary>Ends the current run of an activity and all it runs; its CancellationHandler runs.</summary>
        internal void Cancel(Activity activity)
        {
            if (activity.ExecutionStatus != ActivityExecutionStatus.Executing)
                return;
            activity.ExecutionStatus = ActivityExecutionStatus.Canceling;
            activity.OnClosedCallback = null;
            activity.OnCanceled();
            CompositeActivity composite = activity as CompositeActivity;
            if (composite != null)
            {
                foreach (Activity child in composite.Activities)
                    Cancel(child);
                CancellationHandlerActivity handler = composite.Activities.OfType<CancellationHandlerActivity>().FirstOrDefault();
                if (handler != null)
                    Schedule(handler, null);
            }
            activity.ExecutionStatus = ActivityExecutionStatus.Closed;
        }

        /// <summary>Runs the CompensationHandlers of the composite's completed compensatable children, newest first.</summary>
        private void Compensate(CompositeActivity composite, Action then)
        {
            List<Activity> completed = new List<Activity>();
            Collect(composite, composite.StartedAt, completed);
            Queue<CompensationHandlerActivity> handlers = new Queue<CompensationHandlerActivity>(
                completed.OrderByDescending(a => a.CompletedAt)
                    .Select(a => { a.CompletedAt = 0; return ((CompositeActivity)a).Activities.OfType<CompensationHandlerActivity>().FirstOrDefault(); })
                    .Where(h => h != null));
            Action next = null;
            next = () =>
            {
                if (handlers.Count == 0)
                    then();
                else
                    Schedule(handlers.Dequeue(), closed => next());
            };
            next();
        }

        private static void Collect(CompositeActivity composite, long since, List<Activity> completed)
        {
            foreach (Activity child in composite.Body)
            {
                if (child.CompletedAt > since && child is ICompensatableActivity)
                    completed.Add(child);
                else if (child is CompositeActivity && child.StartedAt > since)
                    Collect((CompositeActivity)child, since, completed);
            }
        }

        /// <summary>
        /// Suspend is internal here, unlike Windows Workflow Foundation, where a host can call
        /// WorkflowInstance.Suspend publicly.
        /// </summary>
        internal void Suspend(string error)
        {
            lock (_work)
                _suspended = true;
            WorkflowRuntime.OnSuspended(this, error);
        }

        private void Finish(Exception fault)
        {
            if (fault == null)
            {
                SequentialWorkflowActivity sequential = Root as SequentialWorkflowActivity;
                if (sequential != null)
                {
                    try
                    {
                        sequential.RaiseCompleted();
                    }
                    catch (Exception e)
                    {
                        fault = e;
                    }
                }
            }
            lock (_work)
                _closed = true;
            Root.ExecutionStatus = ActivityExecutionStatus.Closed;
            WorkflowRuntime.OnClosed(this, fault);
        }
    }
}
