/*
 * Runs one ATM workflow instance for the account given on the command line and drives it from
 * console input. The runtime and the data service are set up before the instance starts. The data
 * service's events print what the workflow reports, while keys reach the workflow through the
 * connector. Two wait handles pace the loop: _idleHandle is set each time the instance idles, and
 * _doneHandle is set once it terminates, which stops further input.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime;
using BankingService;

namespace BankingFlow
{
    /// <summary>
    /// The console ATM for one account (its argument). Each typed character is a key: 0-9, * and
    /// # go to the keypad, A-E are commands; a '!' right after a command sends it with a
    /// force-error value of 1. Ends at the end of the input.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Auto-resetting: each WorkflowIdled releases one wait, and the handle then closes again
        /// for the next key.
        /// </summary>
        static AutoResetEvent _idleHandle = new AutoResetEvent(false);
        /// <summary>
        /// Manual-resetting, so once termination sets it, it stays signalled and every later check
        /// in the loop sees it.
        /// </summary>
        static ManualResetEvent _doneHandle = new ManualResetEvent(false);

        static void Main(string[] args)
        {
            int account;
            // Accepts exactly one integer argument. Input such as "12a", or a second argument,
            // prints the usage and exits before any runtime is created.
            if (args.Length != 1 || !int.TryParse(args[0], out account))
            {
                Console.WriteLine("BankingFlow.exe <account number>");
                return;
            }

            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                // Each key is answered once the workflow waits again, so its displays show
                // before the next key is sent.
                workflowRuntime.WorkflowIdled += (sender, e) => _idleHandle.Set();
                workflowRuntime.WorkflowTerminated += (sender, e) =>
                {
                    Console.WriteLine("Workflow instance terminated, reason: '{0}'.", e.Exception.Message);
                    _doneHandle.Set();
                };
                workflowRuntime.StartRuntime();

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("AccountNo", account);
                // The "AccountNo" key names the Workflow1 property that receives the account,
                // since CreateWorkflow assigns parameters by property name.
                WorkflowInstance instance = workflowRuntime.CreateWorkflow(typeof(Workflow1), parameters);

                // Created after the instance so it can be tied to its InstanceId. The connector
                // fetched next comes from the runtime's services and is cast to ATMDataConnector.
                WorkflowATMDataService dataService = WorkflowATMDataService.CreateDataService(instance.InstanceId, workflowRuntime);
                ATMDataConnector connector = (ATMDataConnector)workflowRuntime.GetService(typeof(ATMDataConnector));
                dataService.ResetATM += (sender, e) => Console.WriteLine("ATM reset.");
                dataService.PINUpdated += (sender, e) => Console.WriteLine("PIN: {0}", e.PIN);
                dataService.MoneyUpdated += (sender, e) => Console.WriteLine("Money: {0:0.00}", e.CurrentTotal);
                dataService.BalanceChanged += (sender, e) => Console.WriteLine("Balance: {0:0.00}", e.CurrentTotal);
                dataService.StartDeposit += (sender, e) => Console.WriteLine("Deposit started.");
                dataService.StartWithdrawal += (sender, e) => Console.WriteLine("Withdrawal started.");
                dataService.TxFailed += (sender, e) => Console.WriteLine("Failed: {0}", e.Message);
                dataService.TxSucceeded += (sender, e) => Console.WriteLine(e.Message);

                instance.Start();
                // Waits for the first idle, so no key is read until the workflow has stopped to
                // wait for input.
                _idleHandle.WaitOne();

                string line;
                // WaitOne(0) only polls. After termination the loop stops before reading another
                // line, and end of input (ReadLine returning null) stops it too.
                while (!_doneHandle.WaitOne(0) && (line = Console.ReadLine()) != null)
                {
                    for (int i = 0; i < line.Length; i++)
                    {
                        // Upper-casing lets "a" through "e" work as commands.
                        char key = char.ToUpperInvariant(line[i]);
                        try
                        {
                            if (char.IsDigit(key) || key == '*' || key == '#')
                                connector.RaiseKeypadPressed(instance.InstanceId, key);
                            else if (key >= 'A' && key <= 'E')
                            {
                                // Example: in "B!3", key 'B' sees '!' next, so forceError is true
                                // and i moves onto the '!'. The loop's i++ then reaches '3', which
                                // goes to the keypad.
                                bool forceError = i + 1 < line.Length && line[i + 1] == '!';
                                if (forceError)
                                    i++;
                                connector.RaiseCommandPressed(instance.InstanceId, key, (short)(forceError ? 1 : 0));
                            }
                            else
                                continue;
                        }
                        catch (InvalidOperationException)
                        {
                            // A key the workflow waits for nowhere is refused, and dropped here.
                        }
                        // Reached after any key that was sent or refused, but not after ignored
                        // characters. It blocks until the workflow idles again or terminates.
                        WaitHandle.WaitAny(new WaitHandle[] { _idleHandle, _doneHandle });
                    }
                }
            }
        }
    }
}
