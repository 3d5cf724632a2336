using System;
using System.Workflow.Activities;

namespace SodaService
{
    /// <summary>
    /// The soda machine's side of the workflow: coins and selections come in as events, the
    /// running total and the final total go out as method calls.
    /// </summary>
    [ExternalDataExchange]
    public interface ISodaController
    {
        event EventHandler<CoinInsertedEventArgs> CoinInserted;
        event EventHandler<ExternalDataEventArgs> ItemSelected;

        void UpdateTotal(decimal total);
        void ReadyToDispense(decimal finalTotal);
    }

    [Serializable]
    public class CoinInsertedEventArgs : ExternalDataEventArgs
    {
        private decimal _coinValue;

        public CoinInsertedEventArgs(Guid instanceId, decimal coinValue)
            : base(instanceId)
        {
            _coinValue = coinValue;
        }

        public decimal CoinValue
        {
            get { return _coinValue; }
        }
    }

    /// <summary>
    /// Raises the machine's events for a workflow instance and passes the workflow's calls on to
    /// the front end through TotalUpdated and DispenseReady.
    /// </summary>
    public class SodaController : ISodaController
    {
        public event EventHandler<CoinInsertedEventArgs> CoinInserted;
        public event EventHandler<ExternalDataEventArgs> ItemSelected;

        public event Action<decimal> TotalUpdated;
        public event Action<decimal> DispenseReady;

        public void RaiseCoinInserted(Guid instanceId, decimal coinValue)
        {
            if (CoinInserted != null)
                CoinInserted(null, new CoinInsertedEventArgs(instanceId, coinValue));
        }

        public void RaiseItemSelected(Guid instanceId)
        {
            if (ItemSelected != null)
                ItemSelected(null, new ExternalDataEventArgs(instanceId));
        }

        public void UpdateTotal(decimal total)
        {
            if (TotalUpdated != null)
                TotalUpdated(total);
        }

        public void ReadyToDispense(decimal finalTotal)
        {
            if (DispenseReady != null)
                DispenseReady(finalTotal);
        }
    }
}
