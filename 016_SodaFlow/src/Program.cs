/*
 * Drives the soda machine workflow from the console. Main registers a SodaController with an
 * ExternalDataExchangeService, so the workflow's method calls reach its TotalUpdated and
 * DispenseReady events, which print, and each console line goes back to the workflow as a
 * CoinInserted or ItemSelected event for the instance. Two handles pace the loop against the
 * runtime's threads: _idleHandle is set each time the workflow idles, and _doneHandle, a manual
 * reset event, stays set once the workflow completes or terminates. _ready, set from the
 * DispenseReady callback, makes the next line a selection rather than a coin.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using SodaService;

namespace SodaFlow
{
    /// <summary>
    /// The soda machine's console: a coin value per line until the machine is ready to dispense,
    /// then any line makes the selection.
    /// </summary>
    class Program
    {
        static AutoResetEvent _idleHandle = new AutoResetEvent(false);
        static ManualResetEvent _doneHandle = new ManualResetEvent(false);
        static bool _ready;

        static void Main(string[] args)
        {
            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                ExternalDataExchangeService dataExchange = new ExternalDataExchangeService();
                workflowRuntime.AddService(dataExchange);
                SodaController controller = new SodaController();
                dataExchange.AddService(controller);
                controller.TotalUpdated += total => Console.WriteLine("Total: {0:0.00}", total);
                controller.DispenseReady += finalTotal =>
                {
                    _ready = true;
                    Console.WriteLine("Ready to dispense, total: {0:0.00}. Make a selection.", finalTotal);
                };

                // Each event is answered once the workflow waits again, so the next line is read
                // knowing whether the machine is ready.
                workflowRuntime.WorkflowIdled += (sender, e) => _idleHandle.Set();
                workflowRuntime.WorkflowCompleted += (sender, e) =>
                {
                    Console.WriteLine("Workflow instance completed.");
                    _doneHandle.Set();
                };
                workflowRuntime.WorkflowTerminated += (sender, e) =>
                {
                    Console.WriteLine("Workflow instance terminated, reason: '{0}'.", e.Exception.Message);
                    _doneHandle.Set();
                };
                workflowRuntime.StartRuntime();

                WorkflowInstance instance = workflowRuntime.CreateWorkflow(typeof(Workflow1));
                instance.Start();
                // The first coin is raised only after the workflow has idled, that is, once it is
                // waiting for events.
                _idleHandle.WaitOne();

                Console.WriteLine("Insert coins (a value per line), up to 1.25.");
                string line;
                // WaitOne(0) only checks the done handle, without blocking. End of input, where
                // ReadLine gives null, also ends the loop.
                while (!_doneHandle.WaitOne(0) && (line = Console.ReadLine()) != null)
                {
                    decimal coin;
                    if (_ready)
                    {
                        controller.RaiseItemSelected(instance.InstanceId);
                        _doneHandle.WaitOne();
                        break;
                    }
                    // Invariant culture makes '.' the decimal separator on any machine: "0.25" is
                    // sent as 0.25, while "abc", "0" or "-1" are rejected and nothing reaches the
                    // workflow.
                    if (!decimal.TryParse(line.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out coin) || coin <= 0)
                    {
                        Console.WriteLine("'{0}' is not a coin value.", line);
                        continue;
                    }
                    controller.RaiseCoinInserted(instance.InstanceId, coin);
                    WaitHandle.WaitAny(new WaitHandle[] { _idleHandle, _doneHandle });
                }
            }
        }
    }
}
