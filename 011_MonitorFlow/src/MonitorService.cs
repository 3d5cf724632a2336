using System;
using System.Workflow.Activities;

namespace MonitorService
{
	/// <summary>
	/// The tank's side of the workflow: levels and the stop request come in as events, the two
	/// alerts go out as method calls.
	/// </summary>
	[ExternalDataExchange]
	public interface IMonitorService
	{
		event EventHandler<SetLevelEventArgs> SetLevel;
		event EventHandler<ExternalDataEventArgs> Stop;

		void UnderfillAlert(int level);
		void OverfillRelease(int level);
	}

	[Serializable]
	public class SetLevelEventArgs : ExternalDataEventArgs
	{
		private int _level;

		public SetLevelEventArgs(Guid instanceId, int level)
			: base(instanceId)
		{
			_level = level;
		}

		public int Level
		{
			get { return _level; }
		}
	}

	/// <summary>
	/// Raises the tank's events for a workflow instance and passes the workflow's alerts on to
	/// the front end through Underfilled and Overfilled.
	/// </summary>
	public class TankMonitor : IMonitorService
	{
		public event EventHandler<SetLevelEventArgs> SetLevel;
		public event EventHandler<ExternalDataEventArgs> Stop;

		public event Action<int> Underfilled;
		public event Action<int> Overfilled;

		public void RaiseSetLevel(Guid instanceId, int level)
		{
			if (SetLevel != null)
				SetLevel(null, new SetLevelEventArgs(instanceId, level));
		}

		public void RaiseStop(Guid instanceId)
		{
			if (Stop != null)
				Stop(null, new ExternalDataEventArgs(instanceId));
		}

		public void UnderfillAlert(int level)
		{
			if (Underfilled != null)
				Underfilled(level);
		}

		public void OverfillRelease(int level)
		{
			if (Overfilled != null)
				Overfilled(level);
		}
	}
}
