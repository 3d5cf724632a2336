// Stand-in for the workflow engine (see ComponentModel.cs). This file: the state machine
// workflow of System.Workflow.Activities.
using System.Linq;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    /// <summary>A state; the state machine that holds it runs its children.</summary>
    public class StateActivity : CompositeActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>The first event of one EventDriven child ends the wait of the others.</summary>
        internal void OnEventArrived(EventDrivenActivity eventDriven)
        {
            foreach (EventDrivenActivity other in Activities.OfType<EventDrivenActivity>().Where(a => a != eventDriven))
                Instance.Cancel(other);
        }
    }

    /// <summary>Waits for the event of its first child, then runs the rest in order.</summary>
    public class EventDrivenActivity : SequenceActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            var body = Body;
            Instance.Schedule(body[0], first =>
            {
                ((StateActivity)Parent).OnEventArrived(this);
                if (Instance.RunInSequence(body, 1, () => Instance.Close(this)) == ActivityExecutionStatus.Closed)
                    Instance.Close(this);
            });
            return ActivityExecutionStatus.Executing;
        }
    }

    public class StateInitializationActivity : SequenceActivity
    {
    }

    public class StateFinalizationActivity : SequenceActivity
    {
    }

    /// <summary>Names the state to move to once the running EventDriven or initialization ends.</summary>
    public class SetStateActivity : Activity
    {
        public string TargetStateName { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            Activity machine = this;
            while (!(machine is StateMachineWorkflowActivity))
                machine = machine.Parent;
            ((StateMachineWorkflowActivity)machine).NextStateName = TargetStateName;
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// Enters InitialStateName; entering a state runs its StateInitialization, then waits for its
    /// EventDriven children. A SetState moves on when that step ends: the old state's
    /// StateFinalization runs, then the new state is entered. CompletedStateName completes.
    /// </summary>
    public class StateMachineWorkflowActivity : StateActivity
    {
        private StateActivity _current;

        public string InitialStateName { get; set; }
        public string CompletedStateName { get; set; }
        public ActivityCondition DynamicUpdateCondition { get; set; }

        internal string NextStateName { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            Enter(InitialStateName);
            return ActivityExecutionStatus.Executing;
        }

        private void Enter(string stateName)
        {
            NextStateName = null;
            if (stateName == CompletedStateName)
            {
                Instance.Close(this);
                return;
            }
            _current = Find(stateName) as StateActivity;
            if (_current == null)
                throw new InvalidOperationException(string.Format("The state machine has no state '{0}'.", stateName));
            Instance.Schedule(_current, null);
            StateInitializationActivity initialization = _current.Activities.OfType<StateInitializationActivity>().FirstOrDefault();
            if (initialization != null)
                Instance.Schedule(initialization, closed => StepEnded());
            else
                Listen();
        }

        private void Listen()
        {
            foreach (EventDrivenActivity eventDriven in _current.Activities.OfType<EventDrivenActivity>())
                Instance.Schedule(eventDriven, closed => StepEnded());
        }

        private void StepEnded()
        {
            if (NextStateName == null)
            {
                Listen();
                return;
            }
            string next = NextStateName;
            Instance.Cancel(_current);
            StateFinalizationActivity finalization = _current.Activities.OfType<StateFinalizationActivity>().FirstOrDefault();
            if (finalization != null)
                Instance.Schedule(finalization, closed => Enter(next));
            else
                Enter(next);
        }
    }
}
