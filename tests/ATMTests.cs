/*
 * Drives the console ATM program end to end and checks what it prints, plus two tests that reach
 * outside the program. Each test feeds key lines through Atm, which runs the program on account
 * 1001 with a sixty-second limit and returns everything it printed. The tests then match exact
 * print sequences and compare the balances Balances reads back. Balances are compared with the
 * first one printed, never with a fixed figure, so the tests hold for any starting balance. One
 * test renames a database function through psql and must restore it. Another hosts two workflow
 * sessions in this process to check that their data services stay apart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Workflow.Runtime;
using BankingFlow;
using BankingService;
using Xunit;

namespace Tests
{
    /// <summary>The console ATM on account 1001 (PIN 1234), through the SQL Server stand-in.</summary>
    public class ATMTests
    {
        static string Atm(params string[] keys)
        {
            // Each string becomes one input line; keys ending in "!" are sent the same way and, in
            // the tests that use them, produce the forced "at this time" or "Unable to" failures.
            return Programs.Run("BankingFlow.exe", "1001", 60, keys);
        }

        static decimal[] Balances(string output)
        {
            // Collects every number printed after "Balance: " in print order; for example,
            // "Balance: 1300.00" yields 1300.00.
            return Regex.Matches(output, @"Balance: ([\d.]+)").Cast<Match>().Select(m => decimal.Parse(m.Groups[1].Value)).ToArray();
        }

        [Fact]
        public void ADepositAndAWithdrawalChangeTheBalance()
        {
            // A line of several characters counts as that many keys ("20" types 2 then 0). There
            // are three sign-ins. In the first, C starts a deposit: 5 and 0 give 500.00 and D
            // confirms it. In the second, D starts a withdrawal: 2 and 0 give 200.00 and D
            // confirms it. The third only reads the balance.
            string output = Atm("B", "1", "2", "3", "4", "C", "C", "5", "0", "D", "C", "B", "1234", "C", "D", "20", "D", "C", "B", "1234", "C");
            Assert.StartsWith("ATM reset.\nPIN: \nPIN: *\nPIN: **\nPIN: ***\nPIN: ****\nBalance: ", output);
            Assert.Contains("Money: 0.00\nDeposit started.\nMoney: 50.00\nMoney: 500.00\nBalance: ", output);
            Assert.Contains("Money: 0.00\nWithdrawal started.\nMoney: 20.00\nMoney: 200.00\nBalance: ", output);
            Assert.Equal(2, Regex.Matches(output, "Transaction successful!\nATM reset.").Count);
            decimal[] balances = Balances(output);
            // Balances are printed after the first sign-in, after the deposit, at the second
            // sign-in, after the withdrawal and at the last sign-in; from 1000 that gives 1000,
            // 1500, 1500, 1300, 1300.
            Assert.Equal(new[] { balances[0], balances[0] + 500, balances[0] + 500, balances[0] + 300, balances[0] + 300 }, balances);
        }

        [Fact]
        public void APINNeedsFourDigitsAndTheAccountsOwn()
        {
            // "123" then C leaves three digits, so that C prints nothing and the PIN goes straight
            // from *** to **** on the next "4"; only the final C signs in, so exactly one balance
            // appears.
            string shortPin = Atm("B", "123", "C", "4", "C");
            Assert.Contains("PIN: ***\nPIN: ****\nBalance: ", shortPin);
            Assert.Single(Balances(shortPin));

            // A PIN the account does not own, or a PIN check forced to fail with "C!", ends the
            // run on its failure line with no balance printed.
            Assert.EndsWith("PIN: ****\nFailed: Incorrect PIN.\n", Atm("B", "9999", "C"));
            Assert.EndsWith("PIN: ****\nFailed: Unable to verify PIN at this time.\n", Atm("B", "1234", "C!"));
        }

        [Fact]
        public void AmountsAreEnteredInTensUpTo99990AndECancels()
        {
            // Six nines print six amounts, but the amount stops growing at 99990.00, so the last
            // three are equal; E then cancels the deposit.
            string output = Atm("B", "1234", "C", "C", "999999", "E", "C", "B", "1234", "C");
            Assert.Contains("Money: 90.00\nMoney: 990.00\nMoney: 9990.00\nMoney: 99990.00\nMoney: 99990.00\nMoney: 99990.00\n"
                + "Failed: Activity canceled by user.\nATM reset.", output);
            decimal[] balances = Balances(output);
            Assert.Equal(balances[0], balances[1]);
        }

        /// <summary>Runs SQL on the banking database as its owner, as README's set-up does.</summary>
        static void Psql(string sql)
        {
            // -q keeps psql quiet, and ON_ERROR_STOP=1 makes a failing statement end psql with a
            // nonzero exit code, which the assertion below turns into a test failure.
            ProcessStartInfo info = new ProcessStartInfo("psql", "-q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U banking -d banking")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
            };
            // psql takes the password from this variable, so it never waits on a prompt.
            info.EnvironmentVariables["PGPASSWORD"] = "banking";
            using (Process psql = Process.Start(info))
            {
                psql.StandardInput.WriteLine(sql);
                // Closing standard input ends psql's script, so WaitForExit returns once the
                // statement has run.
                psql.StandardInput.Close();
                psql.WaitForExit();
                Assert.Equal(0, psql.ExitCode);
            }
        }

        [Fact]
        public void AWithdrawalThatCannotBeReturnedIsReported()
        {
            // While Deposit is renamed, every call to it fails, so a withdrawal can be taken but
            // not paid back.
            Psql("ALTER FUNCTION dbo.\"Deposit\"(integer, smallint, numeric) RENAME TO \"DepositGone\";");
            try
            {
                // Starts a withdrawal of 10.00 and confirms it with a forced failure; handling
                // that failure tries to deposit the amount back, which fails too, so both failure
                // lines print.
                string output = Atm("B", "1234", "C", "D", "1", "D!");
                Assert.EndsWith("Money: 10.00\nFailed: Unable to withdraw funds.\nFailed: Unable to return withdrawn funds.\n", output);
            }
            finally
            {
                // The restore runs even when an assertion fails; otherwise Deposit would stay
                // missing for every later test.
                Psql("ALTER FUNCTION dbo.\"DepositGone\"(integer, smallint, numeric) RENAME TO \"Deposit\";");
            }
        }

        /// <summary>Creates a data service twice for one instance ID, so the first is replaced and dropped.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ReplaceADataService(WorkflowRuntime runtime)
        {
            // NoInlining keeps both services local to this call, so once it returns nothing in the
            // test still refers to the replaced one and GC.Collect can finalize it.
            Guid instanceID = Guid.NewGuid();
            WorkflowATMDataService.CreateDataService(instanceID, runtime);
            WorkflowATMDataService.CreateDataService(instanceID, runtime);
        }

        /// <summary>
        /// Two sessions in one runtime, in this process (the data services share static state, so
        /// this is the only test that creates them here): each session's displays reach its own
        /// data service, and a replaced data service, once finalized, leaves the others working.
        /// </summary>
        [Fact]
        public void TwoSessionsInOneRuntimeKeepTheirOwnDataServices()
        {
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            {
                runtime.StartRuntime();
                // The PINUpdated handlers add to this list from workflow threads, hence every read
                // and write takes its lock.
                List<string> pins = new List<string>();
                WorkflowInstance[] instances = new WorkflowInstance[2];
                WorkflowATMDataService[] services = new WorkflowATMDataService[2];
                for (int i = 0; i < 2; i++)
                {
                    instances[i] = runtime.CreateWorkflow(typeof(Workflow1), new Dictionary<string, object> { { "AccountNo", 1001 } });
                    services[i] = WorkflowATMDataService.CreateDataService(instances[i].InstanceId, runtime);
                    int session = i;
                    // session is copied per iteration so each handler reports its own index; each
                    // entry also says whether the event came from that session's own instance, so
                    // a display reaching the wrong service would show up as "other".
                    services[i].PINUpdated += (sender, e) => { lock (pins) pins.Add(session + (e.InstanceId == instances[session].InstanceId ? " own " : " other ") + e.PIN); };
                    instances[i].Start();
                }
                ATMDataConnector connector = (ATMDataConnector)runtime.GetService(typeof(ATMDataConnector));
                // Keys go to instance 0 only: B opens PIN entry and shows the empty PIN, then 1
                // shows one star.
                connector.RaiseCommandPressed(instances[0].InstanceId, 'B', 0);
                connector.RaiseKeypadPressed(instances[0].InstanceId, '1');
                Assert.True(SpinWait.SpinUntil(() => { lock (pins) return pins.Count == 2; }, 10000));
                // Both entries come from session 0 and its own instance, and session 1's handler
                // never fired.
                Assert.Equal(new[] { "0 own ", "0 own *" }, pins);

                ReplaceADataService(runtime);
                // Collect followed by WaitForPendingFinalizers runs the dropped service's
                // finalizer before the check, so the check sees that finalizer's effect.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Equal("*", services[0].ReadPIN());
            }
        }

        [Fact]
        public void KeysTypedWhereNoneIsAwaitedAreDropped()
        {
            // "5" before B and "7" between sign-in and the deposit arrive where no key is awaited
            // and print nothing; the deposit then starts at 0.00 and E cancels it.
            string output = Atm("5", "B", "1234", "C", "7", "C", "E");
            Assert.StartsWith("ATM reset.\nPIN: \nPIN: *\nPIN: **\nPIN: ***\nPIN: ****\nBalance: ", output);
            Assert.Contains("Money: 0.00\nDeposit started.\nFailed: Activity canceled by user.\n", output);
        }

        [Fact]
        public void ForcedFailuresLeaveTheBalanceAsItWas()
        {
            // Signs in, then a deposit of 500 is confirmed with a forced failure. After signing in
            // again, a withdrawal of 300 is confirmed with a forced failure. A third sign-in then
            // reads the balance.
            string output = Atm("B", "1234", "C", "C", "50", "D!", "C", "B", "1234", "C", "D", "30", "D!", "C", "B", "1234", "C");
            Assert.Contains("Money: 500.00\nFailed: Unable to deposit at this time.\nATM reset.", output);
            // The withdrawal went through, then the forced fault compensated it.
            Assert.Contains("Money: 300.00\nFailed: Unable to withdraw funds.\nFailed: Unable to withdraw at this time.\nATM reset.", output);
            decimal[] balances = Balances(output);
            // Three sign-ins print three balances; all must equal the first, so neither forced
            // failure moved money.
            Assert.Equal(new[] { balances[0], balances[0], balances[0] }, balances);
        }
    }
}
