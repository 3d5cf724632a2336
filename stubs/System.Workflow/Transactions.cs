// Stand-in for the workflow engine (see ComponentModel.cs). This file: the transaction scope
// activities of System.Workflow.Activities.
using System.Transactions;
using System.Workflow.ComponentModel;

namespace System.Workflow.ComponentModel
{
    public sealed class WorkflowTransactionOptions
    {
        public IsolationLevel IsolationLevel { get; set; } = IsolationLevel.Serializable;
    }
}

namespace System.Workflow.Activities
{
    /// <summary>
    /// Runs its children inside a System.Transactions.TransactionScope, completed when they
    /// finish without a fault.
    /// </summary>
    public class TransactionScopeActivity : SequenceActivity
    {
        private TransactionScope _scope;

        public WorkflowTransactionOptions TransactionOptions { get; } = new WorkflowTransactionOptions();

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            _scope = new TransactionScope(TransactionScopeOption.RequiresNew,
                new System.Transactions.TransactionOptions { IsolationLevel = TransactionOptions.IsolationLevel });
            ActivityExecutionStatus status = Instance.RunInSequence(Body, 0, () =>
            {
                End(true);
                Instance.Close(this);
            });
            if (status == ActivityExecutionStatus.Closed)
                End(true);
            return status;
        }

        internal override void OnCanceled()
        {
            End(false);
        }

        private void End(bool complete)
        {
            TransactionScope scope = _scope;
            _scope = null;
            if (scope == null)
                return;
            if (complete)
                scope.Complete();
            try
            {
                scope.Dispose();
            }
            catch (Exception e) when ((e.InnerException ?? e) is ObjectDisposedException)
            {
                // Mono's System.Transactions: once SqlClient's delegated transaction has been
                // committed or rolled back on the server, disposing the connection's clone of
                // the transaction calls Rollback on the ended enlistment, which throws.
            }
        }
    }

    /// <summary>A transaction scope whose CompensationHandlerActivity runs when a fault passes it after it completed.</summary>
    public class CompensatableTransactionScopeActivity : TransactionScopeActivity, ICompensatableActivity
    {
    }
}
