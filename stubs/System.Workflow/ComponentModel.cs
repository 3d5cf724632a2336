// Stand-in for the workflow engine of the .NET Framework's System.Workflow.* assemblies, which
// Mono ships as empty shells. Written from its callers in this repository:
// only the types and members they use, doing the real work (activities run, binds resolve,
// faults go to their handlers). This file: System.Workflow.ComponentModel.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Workflow.Runtime;

namespace System.Workflow.ComponentModel
{
    public sealed class DependencyProperty
    {
        private DependencyProperty(Type propertyType)
        {
            PropertyType = propertyType;
        }

        public Type PropertyType { get; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            // The name and owner type are dropped here, so the property has no Name or OwnerType
            // as the real DependencyProperty has, and two registrations with the same name make
            // two unrelated properties.
            return new DependencyProperty(propertyType);
        }

        internal object DefaultValue
        {
            get { return PropertyType.IsValueType ? Activator.CreateInstance(PropertyType) : null; }
        }
    }

    /// <summary>
    /// Holds dependency property values; a property with a bind reads and writes through it.
    /// </summary>
    public abstract class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        private readonly Dictionary<DependencyProperty, ActivityBind> _binds = new Dictionary<DependencyProperty, ActivityBind>();

        /// <summary>The activity whose workflow a bind's Name is looked up in.</summary>
        internal abstract Activity BindContext { get; }

        public object GetValue(DependencyProperty dependencyProperty)
        {
            ActivityBind bind;
            if (_binds.TryGetValue(dependencyProperty, out bind))
                return bind.GetRuntimeValue(BindContext);
            object value;
            return _values.TryGetValue(dependencyProperty, out value) ? value : dependencyProperty.DefaultValue;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            ActivityBind bind;
            if (_binds.TryGetValue(dependencyProperty, out bind))
                bind.SetRuntimeValue(BindContext, value);
            else
                _values[dependencyProperty] = value;
        }

        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            _binds[dependencyProperty] = bind;
        }
    }

    /// <summary>
    /// Names an activity of the same workflow (Name) and a property or field on it (Path).
    /// </summary>
    public sealed class ActivityBind
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public string Name { get; set; }
        public string Path { get; set; }

        internal object GetRuntimeValue(Activity context)
        {
            object target = Target(context);
            // Path is read as the name of one property or field on the named activity; a dotted
            // path into nested members, which the real ActivityBind follows, is not split here.
            PropertyInfo property = FindProperty(target.GetType(), Path);
            return property != null ? property.GetValue(target) : FindField(target.GetType(), Path).GetValue(target);
        }

        internal void SetRuntimeValue(Activity context, object value)
        {
            object target = Target(context);
            PropertyInfo property = FindProperty(target.GetType(), Path);
            if (property != null)
                property.SetValue(target, value);
            else
                FindField(target.GetType(), Path).SetValue(target, value);
        }

        private Activity Target(Activity context)
        {
            Activity root = context.Root;
            Activity target = root.Find(Name);
            if (target == null)
                throw new InvalidOperationException(string.Format("The bind names the activity '{0}', which the workflow does not hold.", Name));
            return target;
        }

        /// <summary>The property of that name on the type or its bases, private ones included; null if none.</summary>
        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperties(Members | BindingFlags.DeclaredOnly).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null)
                    return property;
            }
            return null;
        }

        /// <summary>The field of that name on the type or its bases, private ones included.</summary>
        internal static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            throw new InvalidOperationException(string.Format("'{0}' has no property or field '{1}'.", type.FullName, name));
        }
    }

    public sealed class WorkflowParameterBinding : DependencyObject
    {
        public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WorkflowParameterBinding));

        public WorkflowParameterBinding()
        {
        }

        public WorkflowParameterBinding(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; set; }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        internal Activity Owner { get; set; }

        internal override Activity BindContext
        {
            get { return Owner; }
        }
    }

    /// <summary>Parameter bindings by parameter name; a name not yet bound gets a new binding.</summary>
    public sealed class WorkflowParameterBindingCollection : Collection<WorkflowParameterBinding>
    {
        private readonly Activity _owner;

        internal WorkflowParameterBindingCollection(Activity owner)
        {
            _owner = owner;
        }

        public WorkflowParameterBinding this[string key]
        {
            get
            {
                WorkflowParameterBinding binding = this.FirstOrDefault(b => b.ParameterName == key);
                if (binding == null)
                    Add(binding = new WorkflowParameterBinding(key));
                return binding;
            }
        }

        public bool Contains(string key)
        {
            return this.Any(b => b.ParameterName == key);
        }

        protected override void InsertItem(int index, WorkflowParameterBinding item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// This stub leaves out Compensating, which the real enumeration holds between Closed and
    /// Faulting, so Faulting has the value 4 here rather than 5.
    /// </summary>
    public enum ActivityExecutionStatus
    {
        Initialized,
        Executing,
        Canceling,
        Closed,
        Faulting
    }

    /// <summary>Handed to Activity.Execute; the engine keeps the state of the run.</summary>
    public sealed class ActivityExecutionContext
    {
        /// <summary>
        /// The context in this stub has no members, unlike the real ActivityExecutionContext, which
        /// offers ExecuteActivity, CloseActivity and GetService; activities here schedule and close
        /// work through Instance instead.
        /// </summary>
        internal ActivityExecutionContext()
        {
        }
    }

    public class Activity : DependencyObject
    {
        // Set on the root only: the instance that runs this tree.
        internal WorkflowInstance WorkflowInstance;
        // The engine's bookkeeping of the current run of this activity.
        internal Action<Activity> OnClosedCallback;
        internal int RunNumber;
        internal long StartedAt;
        internal long CompletedAt;

        public string Name { get; set; }
        public CompositeActivity Parent { get; internal set; }
        public ActivityExecutionStatus ExecutionStatus { get; internal set; }

        /// <summary>Designer switch; the stand-in allows changes at all times.</summary>
        protected internal bool CanModifyActivities { get; set; }

        public Guid WorkflowInstanceId
        {
            get { return Instance != null ? Instance.InstanceId : Guid.Empty; }
        }

        protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>Called when a run of this activity is cancelled or faults, to drop what it holds.</summary>
        internal virtual void OnCanceled()
        {
        }

        internal Activity Root
        {
            get
            {
                Activity activity = this;
                while (activity.Parent != null)
                    activity = activity.Parent;
                return activity;
            }
        }

        internal WorkflowInstance Instance
        {
            get { return Root.WorkflowInstance; }
        }

        /// <summary>This activity or the first activity below it that matches, else null.</summary>
        internal virtual Activity Find(Predicate<Activity> match)
        {
            return match(this) ? this : null;
        }

        internal Activity Find(string name)
        {
            return Find(activity => activity.Name == name);
        }

        internal override Activity BindContext
        {
            get { return this; }
        }
    }

    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity _owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class CompositeActivity : Activity
    {
        public CompositeActivity()
        {
            Activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities { get; }

        /// <summary>The children that run in sequence: handlers stand apart.</summary>
        internal IList<Activity> Body
        {
            get { return Activities.Where(a => !(a is FaultHandlersActivity || a is CancellationHandlerActivity || a is CompensationHandlerActivity)).ToList(); }
        }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return Instance.RunInSequence(Body, 0, () => Instance.Close(this));
        }

        internal override Activity Find(Predicate<Activity> match)
        {
            if (match(this))
                return this;
            foreach (Activity child in Activities)
            {
                Activity found = child.Find(match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public abstract class ActivityCondition : DependencyObject
    {
        public abstract bool Evaluate(Activity activity, IServiceProvider provider);

        internal override Activity BindContext
        {
            get { return null; }
        }
    }

    public sealed class FaultHandlersActivity : CompositeActivity
    {
    }

    public sealed class FaultHandlerActivity : CompositeActivity
    {
        public Type FaultType { get; set; }
    }

    public sealed class CancellationHandlerActivity : CompositeActivity
    {
    }

    public sealed class CompensationHandlerActivity : CompositeActivity
    {
    }

    /// <summary>Marks the activities whose CompensationHandlerActivity runs when a fault passes them.</summary>
    internal interface ICompensatableActivity
    {
    }

    public sealed class ThrowActivity : Activity
    {
        public static DependencyProperty FaultProperty = DependencyProperty.Register("Fault", typeof(Exception), typeof(ThrowActivity));

        public Exception Fault
        {
            get { return (Exception)GetValue(FaultProperty); }
            set { SetValue(FaultProperty, value); }
        }

        public Type FaultType { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            throw Fault ?? (Exception)Activator.CreateInstance(FaultType ?? typeof(Exception));
        }
    }

    public sealed class SuspendActivity : Activity
    {
        public string Error { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            Instance.Suspend(Error);
            return ActivityExecutionStatus.Executing;
        }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    /// <summary>
    /// Only Required is defined in this stub; the real enumeration also has None and Optional.
    /// </summary>
    public enum ValidationOption
    {
        Required
    }

    /// <summary>Designer-only: does nothing here.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidationOptionAttribute : Attribute
    {
        public ValidationOptionAttribute(ValidationOption validationOption)
        {
        }
    }
}

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>Designer-only: does nothing here.</summary>
    public class ActivityToolboxItem
    {
    }
}
