using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.Runtime;

namespace BankingService
{
	#region WorkflowATMDataService Definition

	/// <summary>
	/// Represents the application data service to call methods on and receive events from workflow(s)
	/// </summary>
	[Serializable]
	public class WorkflowATMDataService
	{
		/// <summary>
		/// Shared workflow runtime, data exchange service and data connector
		/// </summary>
		protected static WorkflowRuntime _workflowRuntime = null;
		protected static ExternalDataExchangeService _dataExchangeService = null;
		protected static ATMDataConnector _dataConnector = null;

		private Guid _instanceID = Guid.Empty;

		protected static object _syncRoot = new object();

		/// <summary>
		/// Event ResetATM
		/// </summary>
		public event EventHandler<ExternalDataEventArgs> ResetATM;

		/// <summary>
		/// Event PINUpdated
		/// </summary>
		public event EventHandler<PINUpdateEventArgs> PINUpdated;

		/// <summary>
		/// Event MoneyUpdated
		/// </summary>
		public event EventHandler<MoneyUpdatedEventArgs> MoneyUpdated;

		/// <summary>
		/// Event BalanceChanged
		/// </summary>
		public event EventHandler<MoneyUpdatedEventArgs> BalanceChanged;

		/// <summary>
		/// Event StartDeposit
		/// </summary>
		public event EventHandler<ExternalDataEventArgs> StartDeposit;

		/// <summary>
		/// Event StartWithdrawal
		/// </summary>
		public event EventHandler<ExternalDataEventArgs> StartWithdrawal;

		/// <summary>
		/// TxFailed
		/// </summary>
		public event EventHandler<TxEventArgs> TxFailed;

		/// <summary>
		/// TxSucceeded
		/// </summary>
		public event EventHandler<TxEventArgs> TxSucceeded;

		#region Properties

		/// <summary>
		/// Provides access to the workflow instance ID
		/// </summary>
		public Guid InstanceID
		{
			set { this._instanceID = value; }
			get { return this._instanceID; }
		}

		#endregion // Properties

		#region Public Methods

		/// <summary>
		/// Dataservice factory method
		/// </summary>
		public static WorkflowATMDataService CreateDataService(Guid instanceID, WorkflowRuntime workflowRuntime)
		{
			lock (_syncRoot)
			{
				// The first runtime passed wins; runtimes passed on later calls are ignored for
				// storage, and the data exchange service is added to that first runtime only once.
				if (_workflowRuntime == null)
				{
					_workflowRuntime = workflowRuntime;
				}

				if (_dataExchangeService == null)
				{
					_dataExchangeService = new ExternalDataExchangeService();
					_workflowRuntime.AddService(_dataExchangeService);
				}

				// The connector is looked up in the stored runtime, whose exchange service holds it.
				ATMDataConnector dataConnector = (ATMDataConnector)_workflowRuntime.GetService(typeof(ATMDataConnector));
				if (dataConnector == null)
				{
					_dataConnector = new ATMDataConnector();
					_dataExchangeService.AddService(_dataConnector);
				}
				else
				{
					_dataConnector = dataConnector;
				}

				WorkflowATMDataService service = new WorkflowATMDataService(instanceID);
				// Each call registers its service for its instance ID, and as the most recent one.
				// The constructor has already set this; the repeat keeps the factory's result
				// registered.
				ATMDataConnector.ATMDataService = service;
				return service;
			}
		}

		/// <summary>
		/// Returns the service registered in the connector.
		/// </summary>
		public static WorkflowATMDataService GetRegisteredWorkflowDataService()
		{
			lock (_syncRoot)
			{
				WorkflowATMDataService service = ATMDataConnector.ATMDataService;

				if (service == null)
				{
					// Raised when no service has been created yet, so callers must run
					// CreateDataService before asking for the registered one.
					throw new Exception("Error configuring data service...service cannot be null.");
				}

				return service;
			}
		}

		#endregion // Public Methods

		private WorkflowATMDataService(Guid instanceID)
		{
			this._instanceID = instanceID;
			ATMDataConnector.ATMDataService = this;
		}

		/// <summary>
		/// The fields cleared here are static and shared by every instance, so only the most
		/// recently registered service clears them; a replaced service leaves them alone.
		/// </summary>
		~WorkflowATMDataService()
		{
			if (ATMDataConnector.ATMDataService != this)
				return;
			_workflowRuntime = null;
			_dataExchangeService = null;
			_dataConnector = null;
		}

		#region IATMController Implementation

		/// <summary>
		/// Reads the PIN value in the datacapture scenario.
		/// </summary>
		public string ReadPIN()
		{
			// Reads the connector's last stored value; returns String.Empty until the workflow has
			// called UpdatePINDisplay.
			return _dataConnector.PINValue;
		}

		/// <summary>
		/// Reads the money value in the datacapture scenario
		/// </summary>
		public decimal ReadMoney()
		{
			return _dataConnector.MoneyValue;
		}

		/// <summary>
		/// Reads balance
		/// </summary>
		public decimal ReadBalance()
		{
			return _dataConnector.Balance;
		}

		/// <summary>
		/// Reads error message
		/// </summary>
		public string ReadError()
		{
			return _dataConnector.ErrorValue;
		}

		/// <summary>
		/// Raises the reset ATM event
		/// </summary>
		public void RaiseInitializeEvent()
		{
			// A runtime created here is empty and has no exchange service or connector, so
			// GetWorkflow is unlikely to find the instance in it.
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			// The returned instance is discarded; the call only makes GetWorkflow throw when the
			// runtime does not know this instance ID, so no event is raised for an unknown
			// workflow.
			_workflowRuntime.GetWorkflow(this._instanceID);

			if (ResetATM != null)
			{
				ResetATM(this, new ExternalDataEventArgs(this._instanceID));
			}
		}

		/// <summary>
		/// Raises update PIN display event
		/// </summary>
		public void RaiseUpdatePINDisplayEvent(string pin)
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (PINUpdated != null)
			{
				PINUpdated(this, new PINUpdateEventArgs(this._instanceID, pin));
			}
		}

		/// <summary>
		/// Raises the update money display event
		/// </summary>
		public void RaiseUpdateMoneyDisplayEvent(decimal moneyValue)
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (MoneyUpdated != null)
			{
				MoneyUpdated(this, new MoneyUpdatedEventArgs(this._instanceID, moneyValue));
			}
		}

		/// <summary>
		/// Raises the balance event
		/// </summary>
		public void RaiseUpdateBalanceEvent(decimal balance)
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (BalanceChanged != null)
			{
				BalanceChanged(this, new MoneyUpdatedEventArgs(this._instanceID, balance));
			}
		}

		/// <summary>
		/// Raises the deposit event
		/// </summary>
		public void RaiseInitiateDepositEvent()
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (StartDeposit != null)
			{
				StartDeposit(this, new ExternalDataEventArgs(this._instanceID));
			}
		}

		/// <summary>
		/// Raises the withdrawal event
		/// </summary>
		public void RaiseInitiateWithdrawalEvent()
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (StartWithdrawal != null)
			{
				StartWithdrawal(this, new ExternalDataEventArgs(this._instanceID));
			}
		}

		/// <summary>
		/// Raises the failed event
		/// </summary>
		public void RaiseFailedEvent(string error)
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (TxFailed != null)
			{
				TxFailed(this, new TxEventArgs(this._instanceID, error));
			}
		}

		/// <summary>
		/// Raises the success event
		/// </summary>
		public void RaiseSucceededEvent()
		{
			if (_workflowRuntime == null)
			{
				_workflowRuntime = new WorkflowRuntime();
			}

			_workflowRuntime.GetWorkflow(this._instanceID);

			if (TxSucceeded != null)
			{
				TxSucceeded(this, new TxEventArgs(this._instanceID, "Transaction successful!"));
			}
		}
		#endregion // IATMController Implementation
	}
	#endregion // WorkflowATMDataService Definition

	/// <summary>
	/// Represents an update PIN event arguments, stating instanceId and PIN.
	/// </summary>
	[Serializable]
	public class PINUpdateEventArgs : ExternalDataEventArgs
	{
		private string _pin = String.Empty;

		/// <summary>
		/// PINUpdateEventArgs constructor
		/// </summary>
		public PINUpdateEventArgs(Guid instanceId, string pin)
			: base(instanceId)
		{
			_pin = pin;
		}

		/// <summary>
		/// Provides access to the PIN
		/// </summary>
		public string PIN
		{
			get { return _pin; }
		}
	}

	/// <summary>
	/// Represents a keypad pressed event arguments, stating instanceId and key.
	/// </summary>
	[Serializable]
	public class KeypadPressedEventArgs : ExternalDataEventArgs
	{
		/// <summary>
		/// Defaults to '0' but the constructor always overwrites it.
		/// </summary>
		private char _key = '0';

		/// <summary>
		/// KeypadPressedEventArgs constructor
		/// </summary>
		public KeypadPressedEventArgs(Guid instanceId, char key)
			: base(instanceId)
		{
			_key = key;
		}

		/// <summary>
		/// Provides access to the Key
		/// </summary>
		public char Key
		{
			get { return _key; }
		}
	}

	/// <summary>
	/// Represents a simple ATM data connector: 
	/// - Stores the values reported by the workflow, 
	/// - Forwards them to the data service and raises the input events.
	/// </summary>
	[Serializable]
	public class ATMDataConnector : IATMController
	{
		/// <summary>
		/// Data Service to get and update application state
		/// </summary>
		protected static WorkflowATMDataService _service = null;

		/// <summary>
		/// Data Service of each workflow instance, by instance ID
		/// </summary>
		protected static Dictionary<Guid, WorkflowATMDataService> _services = new Dictionary<Guid, WorkflowATMDataService>();

		/// <summary>
		/// PIN
		/// </summary>
		protected string _pinValue = String.Empty;

		/// <summary>
		/// Money value
		/// </summary>
		protected decimal _moneyValue = 0.0m;

		/// <summary>
		/// Balance
		/// </summary>
		protected decimal _balance = 0.0m;

		/// <summary>
		/// Error message
		/// </summary>
		protected string _errorValue = String.Empty;

		protected static object _syncLock = new object();

		#region Properties

		/// <summary>
		/// Data Service access
		/// </summary>
		public static WorkflowATMDataService ATMDataService
		{
			set
			{
				lock (_syncLock)
				{
					_service = value;
					_services[value.InstanceID] = value;
				}
			}

			// The getter takes no lock, so a read may race with a concurrent set; the lock only
			// serialises writers.
			get { return _service; }
		}

		/// <summary>
		/// The data service of the workflow instance calling in, else the most recent one
		/// </summary>
		protected static WorkflowATMDataService Service
		{
			get
			{
				lock (_syncLock)
				{
					WorkflowATMDataService service;
					return _services.TryGetValue(WorkflowEnvironment.WorkflowInstanceId, out service) ? service : _service;
				}
			}
		}

		#endregion //Properties

		#region IATMController Implementation

		/// <summary>
		/// Provides access to the PIN value
		/// </summary>
		public string PINValue
		{
			get { return _pinValue; }
		}

		/// <summary>
		/// Method to update the PIN UI
		/// </summary>
		public void UpdatePINDisplay(string pinValue)
		{
			// The value is stored before the event is raised so that handlers calling ReadPIN see
			// the new PIN.
			_pinValue = pinValue;

			// Notify the data service
			Service.RaiseUpdatePINDisplayEvent(pinValue);
		}

		/// <summary>
		/// Provides access to the money value
		/// </summary>
		public decimal MoneyValue
		{
			get { return _moneyValue; }
		}

		/// <summary>
		/// Method to update the money UI
		/// </summary>
		public void UpdateMoneyDisplay(decimal moneyValue)
		{
			// Stored first so that MoneyUpdated handlers reading ReadMoney get the value just
			// reported.
			_moneyValue = moneyValue;

			// Notify the data service
			Service.RaiseUpdateMoneyDisplayEvent(moneyValue);
		}

		/// <summary>
		/// Provides access to the balance
		/// </summary>
		public decimal Balance
		{
			get { return _balance; }
		}

		/// <summary>
		/// Updates the balance on display
		/// </summary>
		public void UpdateBalance(decimal balance)
		{
			// Stored first so that BalanceChanged handlers reading ReadBalance get the new
			// balance.
			_balance = balance;

			// Notify the data service
			Service.RaiseUpdateBalanceEvent(balance);
		}

		/// <summary>
		/// Initiates deposit event
		/// </summary>
		public void InitiateDeposit()
		{
			Service.RaiseInitiateDepositEvent();
		}

		/// <summary>
		/// Initiates withdrawal event
		/// </summary>
		public void InitiateWithdrawal()
		{
			Service.RaiseInitiateWithdrawalEvent();
		}

		/// <summary>
		/// Provides access to the error value
		/// </summary>
		public string ErrorValue
		{
			get { return _errorValue; }
		}

		/// <summary>
		/// Reports a failed transaction
		/// </summary>
		public void Failed(string error)
		{
			// Stored first so that TxFailed handlers can read the message through ReadError as
			// well as from the event arguments.
			_errorValue = error;

			// Notify the data service
			Service.RaiseFailedEvent(error);
		}

		/// <summary>
		/// Updates the UI if transaction was successful
		/// </summary>
		public void Succeeded()
		{
			// Succeeded keeps no state; the fixed success message is supplied by
			// RaiseSucceededEvent.
			Service.RaiseSucceededEvent();
		}

		/// <summary>
		/// Finishes this tx session and inits new session
		/// </summary>
		public void Initialize()
		{
			Service.RaiseInitializeEvent();
		}

		/// <summary>
		/// Event CommandPressed
		/// </summary>
		public event EventHandler<CommandPressedEventArgs> CommandPressed;

		/// <summary>
		/// Raises the CommandPressed event
		/// </summary>
		public void RaiseCommandPressed(Guid instanceID, char command, short forceError)
		{
			if (this.CommandPressed != null)
			{
				// The sender is null; an exception thrown by a subscriber, including the workflow
				// queue delivery for an unknown or finished instance, reaches the caller.
				CommandPressed(null, new CommandPressedEventArgs(instanceID, command, forceError));
			}
		}

		/// <summary>
		/// Event KeypadPressed
		/// </summary>
		public event EventHandler<KeypadPressedEventArgs> KeypadPressed;

		/// <summary>
		/// Raises the KeypadPressed event
		/// </summary>
		public void RaiseKeypadPressed(Guid instanceID, char key)
		{
			if (this.KeypadPressed != null)
			{
				// As with commands, delivery failures reach the front end.
				KeypadPressed(null, new KeypadPressedEventArgs(instanceID, key));
			}
		}

		/// <summary>
		/// Event Cancel
		/// </summary>
		public event EventHandler<ExternalDataEventArgs> Cancel;

		/// <summary>
		/// Raises the Cancel event
		/// </summary>
		public void RaiseCancel(Guid instanceID)
		{
			if (this.Cancel != null)
			{
				// Cancel is not part of IATMController, so workflow activities bound to that
				// interface cannot listen for it.
				Cancel(null, new ExternalDataEventArgs(instanceID));
			}
		}
		#endregion // IATMController Implemetation
	}

	/// <summary>
	/// Represents a command pressed event arguments
	/// </summary>
	[Serializable]
	public class CommandPressedEventArgs : ExternalDataEventArgs
	{
		private char _cmd = 'A';
		/// <summary>
		/// Passed through unchanged from the front end with the command; this class gives it no
		/// meaning.
		/// </summary>
		private Int16 _forceError;

		/// <summary>
		/// CommandPressedEventArgs constructor
		/// </summary>
		public CommandPressedEventArgs(Guid instanceId, char command, Int16 forceError) : base(instanceId)
		{
			_cmd = command;
			_forceError = forceError;
		}

		/// <summary>
		/// Provides access to the command
		/// </summary>
		public char Command
		{
			get { return _cmd; }
		}

		/// <summary>
		/// Provides access to the forceError
		/// </summary>
		public Int16 ForceError
		{
			get { return _forceError; }
		}
	}

	/// <summary>
	/// Represents a transaction result event arguments.
	/// </summary>
	[Serializable]
	public class TxEventArgs : ExternalDataEventArgs
	{
		private string _msg = String.Empty;

		/// <summary>
		/// TxEventArgs constructor
		/// </summary>
		public TxEventArgs(Guid instanceId, string msg) : base(instanceId)
		{
			_msg = msg;
		}

		/// <summary>
		/// Provides access to the message
		/// </summary>
		public string Message
		{
			get { return _msg; }
		}
	}

	/// <summary>
	/// Represents an update Money event arguments, stating instanceId and money value.
	/// </summary>
	[Serializable]
	public class MoneyUpdatedEventArgs : ExternalDataEventArgs
	{
		private decimal _total = 0.0m;

		/// <summary>
		/// MoneyUpdatedEventArgs constructor
		/// </summary>
		public MoneyUpdatedEventArgs(Guid instanceId, decimal total) : base(instanceId)
		{
			_total = total;
		}

		/// <summary>
		/// Provides access to the Total
		/// </summary>
		public decimal CurrentTotal
		{
			get { return _total; }
		}
	}

	/// <summary>
	/// Represents an interface for the external data exchange.
	/// </summary>
	[ExternalDataExchange]
	public interface IATMController
	{
		#region Interface Members
		/// <summary>
		/// Initializes this tx session and new session
		/// </summary>
		void Initialize();

		/// <summary>
		/// Succeeds this tx session and inits new session
		/// </summary>
		void Succeeded();

		/// <summary>
		/// Fails this tx session and inits new session
		/// </summary>
		void Failed(string error);

		/// <summary>
		/// Method to update the PIN UI
		/// </summary>
		void UpdatePINDisplay(string pinValue);

		/// <summary>
		/// Update money on display
		/// </summary>
		void UpdateMoneyDisplay(decimal moneyValue);

		/// <summary>
		/// Method to update the balance
		/// </summary>
		void UpdateBalance(decimal balance);

		/// <summary>
		/// Start the deposit process
		/// </summary>
		void InitiateDeposit();

		/// <summary>
		/// Starts the withdrawal process
		/// </summary>
		void InitiateWithdrawal();

		/// <summary>
		/// Event CommandPressed
		/// </summary>
		event EventHandler<CommandPressedEventArgs> CommandPressed;

		/// <summary>
		/// Event KeypadPressed
		/// </summary>
		event EventHandler<KeypadPressedEventArgs> KeypadPressed;
		#endregion
	}
}
