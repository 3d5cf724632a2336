/*
 * Hosts one tank-monitoring workflow instance, started with the minimum and maximum from the
 * command line, and feeds it console lines as TankMonitor events. TankMonitor is registered with
 * an ExternalDataExchangeService, so the workflow's alert calls print here and its event
 * activities receive what RaiseSetLevel and RaiseStop send. _idleHandle paces the input, and
 * _doneHandle ends it on completion or termination.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Runtime;

using MonitorService;

namespace MonitorFlow
{
	/// <summary>
	/// The tank monitor's console: started with the tank's minimum and maximum, it takes a level
	/// per line, or "stop".
	/// </summary>
	class Program
	{
		static AutoResetEvent _idleHandle = new AutoResetEvent(false);
		static ManualResetEvent _doneHandle = new ManualResetEvent(false);

		static void Main(string[] args)
		{
			int minimum, maximum;
			if (args.Length != 2 || !int.TryParse(args[0], out minimum) || !int.TryParse(args[1], out maximum)) {
				Console.WriteLine("MonitorFlow.exe <minimum> <maximum>");
				return;
			}

			using (WorkflowRuntime workflowRuntime = new WorkflowRuntime()) {
				ExternalDataExchangeService dataExchange = new ExternalDataExchangeService();
				// The exchange service is added to the runtime first and the monitor to the
				// exchange service second, so the monitor's events are hooked up for delivery to
				// instances.
				workflowRuntime.AddService(dataExchange);
				TankMonitor monitor = new TankMonitor();
				dataExchange.AddService(monitor);
				monitor.Underfilled += level => Console.WriteLine("Underfill alert: level {0}", level);
				monitor.Overfilled += level => Console.WriteLine("Overfill release: level {0}", level);

				// Each event is answered once the workflow waits again, so its alerts show before
				// the next line is read.
				workflowRuntime.WorkflowIdled += (sender, e) => _idleHandle.Set();
				workflowRuntime.WorkflowCompleted += (sender, e) => {
					Console.WriteLine("Workflow instance completed.");
					_doneHandle.Set();
				};
				workflowRuntime.WorkflowTerminated += (sender, e) => {
					Console.WriteLine("Workflow instance terminated, reason: '{0}'.", e.Exception.Message);
					_doneHandle.Set();
				};
				workflowRuntime.StartRuntime();

				Dictionary<string, object> parameters = new Dictionary<string, object>();
				// These keys match the Workflow1 properties that receive the tank's bounds.
				parameters.Add("TankMinimum", minimum);
				parameters.Add("TankMaximum", maximum);
				WorkflowInstance instance = workflowRuntime.CreateWorkflow(typeof(Workflow1), parameters);
				instance.Start();
				_idleHandle.WaitOne();

				Console.WriteLine("Type a level per line, or \"stop\".");
				string line;
				while (!_doneHandle.WaitOne(0) && (line = Console.ReadLine()) != null) {
					int level;
					// Only the exact word "stop" after trimming counts. "Stop" or "STOP" falls
					// through to the number check and is rejected.
					if (line.Trim() == "stop")
						monitor.RaiseStop(instance.InstanceId);
					else if (int.TryParse(line.Trim(), out level))
						monitor.RaiseSetLevel(instance.InstanceId, level);
					else {
						Console.WriteLine("'{0}' is neither a level nor \"stop\".", line);
						// No event was raised, so there is no idle to wait for, and the loop reads
						// the next line at once.
						continue;
					}
					// After "stop" the workflow may complete instead of idling, so the done handle
					// is waited on too, and the loop condition then ends the input.
					WaitHandle.WaitAny(new WaitHandle[] { _idleHandle, _doneHandle });
				}
			}
		}
	}
}
