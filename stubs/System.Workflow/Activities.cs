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

        internal override void OnCanceled()
        {
            if (_timer != null)
                _timer.Dispose();
        }
    }
}
