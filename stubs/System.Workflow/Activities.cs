// Stand-in for the workflow engine (see ComponentModel.cs). This file: the basic activities of
// System.Workflow.Activities.
using System.Linq;
using System.Threading;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    public class SequenceActivity : CompositeActivity
    {
    }

    public class SequentialWorkflowActivity : SequenceActivity
    {
        /// <summary>Raised as the workflow completes, before the runtime's WorkflowCompleted.</summary>
        public event EventHandler Completed;

        internal void RaiseCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CodeActivity : Activity
    {
        public event EventHandler ExecuteCode;

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExecuteCode?.Invoke(this, EventArgs.Empty);
            return ActivityExecutionStatus.Closed;
        }
    }

    public class ConditionalEventArgs : EventArgs
    {
        public bool Result { get; set; }
    }

    public class CodeCondition : ActivityCondition
    {
        public event EventHandler<ConditionalEventArgs> Condition;

        public override bool Evaluate(Activity activity, IServiceProvider provider)
        {
            ConditionalEventArgs e = new ConditionalEventArgs();
            Condition?.Invoke(activity, e);
            return e.Result;
        }
    }

    public class IfElseBranchActivity : SequenceActivity
    {
        public ActivityCondition Condition { get; set; }
    }

    /// <summary>Runs the first branch whose Condition is true; a branch without one is the else.</summary>
    public class IfElseActivity : CompositeActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            foreach (IfElseBranchActivity branch in Activities.OfType<IfElseBranchActivity>())
            {
                if (branch.Condition == null || branch.Condition.Evaluate(branch, null))
                {
                    Instance.Schedule(branch, closed => Instance.Close(this));
                    return ActivityExecutionStatus.Executing;
                }
            }
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>Runs its branches together, interleaved one child activity at a time.</summary>
    public class ParallelActivity : CompositeActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            var branches = Body;
            int open = branches.Count;
            foreach (Activity branch in branches)
            {
                Instance.Schedule(branch, closed =>
                {
                    if (--open == 0)
                        Instance.Close(this);
                });
            }
            return open == 0 ? ActivityExecutionStatus.Closed : ActivityExecutionStatus.Executing;
        }
    }

    /// <summary>Waits TimeoutDuration; the instance idles meanwhile.</summary>
    public class DelayActivity : Activity
    {
        // Held so that the timer is not collected before it fires.
        private Timer _timer;

        public TimeSpan TimeoutDuration { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            int run = RunNumber;
            _timer = new Timer(state => Instance.Post(() =>
            {
                if (run == RunNumber)
                    Instance.Close(this);
            }), null, TimeoutDuration, Timeout.InfiniteTimeSpan);
            return ActivityExecutionStatus.Executing;
        }
    }
}

namespace System.Workflow.Activities
{
    /// <summary>
    /// Starts each child whose attached WhenCondition is true, the children running together.
    /// Each time one closes, a true UntilCondition cancels the running children and closes the
    /// group; otherwise the children not running whose WhenCondition is true start again.
    /// </summary>
    public class ConditionedActivityGroup : CompositeActivity
    {
        public static DependencyProperty WhenConditionProperty = DependencyProperty.Register("WhenCondition", typeof(ActivityCondition), typeof(ConditionedActivityGroup));

        public ActivityCondition UntilCondition { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return StartReady() ? ActivityExecutionStatus.Executing : ActivityExecutionStatus.Closed;
        }

        /// <summary>Starts the children whose WhenCondition is true; tells whether any child runs.</summary>
        private bool StartReady()
        {
            foreach (Activity child in Body.Where(c => c.ExecutionStatus != ActivityExecutionStatus.Executing))
            {
                ActivityCondition when = (ActivityCondition)child.GetValue(WhenConditionProperty);
                if (when != null && when.Evaluate(child, null))
                    Instance.Schedule(child, ChildClosed);
            }
            return Body.Any(c => c.ExecutionStatus == ActivityExecutionStatus.Executing);
        }

        private void ChildClosed(Activity child)
        {
            if (UntilCondition != null && UntilCondition.Evaluate(this, null))
            {
                foreach (Activity running in Body)
                    Instance.Cancel(running);
                Instance.Close(this);
            }
            else if (!StartReady())
                Instance.Close(this);
        }
    }
}
