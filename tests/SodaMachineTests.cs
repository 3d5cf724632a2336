/*
 * Feeds coin values and a selection to the soda machine's console and checks the totals it prints.
 * One test also uses reflection on the private syncObject field to check the lock that guards
 * creating the settings object.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    /// <summary>The soda machine's state machine, run by its console.</summary>
    public class SodaMachineTests
    {
        [Fact]
        public void CoinsAddUpToReadyThenASelectionCompletes()
        {
            // 0.25 gives 0.25, 0.50 gives 0.75, "nickel" is rejected, 0.25 gives 1.00, and the
            // last 0.25 reaches 1.25, which prints the ready line instead of a total.
            string output = Programs.Run("SodaFlow.exe", "", 30, "0.25", "0.50", "nickel", "0.25", "0.25", "cola");
            Assert.Contains("Total: 0.25\nTotal: 0.75\n'nickel' is not a coin value.\nTotal: 1.00\n"
                + "Ready to dispense, total: 1.25. Make a selection.\nWorkflow instance completed.\n", output);
            // Reaching the price leaves the state without another UpdateTotal call.
            Assert.DoesNotContain("Total: 1.25", output);
        }

        [Fact]
        public void OverpayingMovesOnWithTheWholeTotal()
        {
            // 1.00 then 0.50 passes the price, and the ready line keeps the whole 1.50.
            string output = Programs.Run("SodaFlow.exe", "", 30, "1.00", "0.50", "cola");
            Assert.Contains("Total: 1.00\nReady to dispense, total: 1.50. Make a selection.\nWorkflow instance completed.\n", output);
        }

        /// <summary>
        /// A reader that waited for the lock while another thread created the settings still
        /// releases the lock.
        /// </summary>
        [Fact]
        public void SettingsReadTogetherLeaveTheirLockFree()
        {
            object syncObject = typeof(SodaFlow.Settings).GetField("syncObject", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Thread reader = new Thread(() => { SodaFlow.Settings unused = SodaFlow.Settings.DefaultInstance; });
            lock (syncObject)
            {
                reader.Start();
                // Waits until the reader blocks on the held lock; this thread then reads
                // DefaultInstance itself, which Monitor's reentrancy allows.
                Assert.True(SpinWait.SpinUntil(() => (reader.ThreadState & ThreadState.WaitSleepJoin) != 0, 5000));
                Assert.NotNull(SodaFlow.Settings.DefaultInstance);
            }
            Assert.True(reader.Join(5000));
            // The lock is tried from another thread because Monitor locks are reentrant: this
            // thread would get it even if the reader had left it held.
            Assert.True(Task.Run(() =>
            {
                bool taken = Monitor.TryEnter(syncObject, 2000);
                if (taken)
                    Monitor.Exit(syncObject);
                return taken;
            }).Result);
        }

        [Fact]
        public void TheConsoleEndsWhenItsInputEndsBeforeASelection()
        {
            // Input ends after one coin, and the program ends there without a ready line or
            // completion.
            Assert.EndsWith("Total: 0.25\n", Programs.Run("SodaFlow.exe", "", 30, "0.25"));
        }
    }
}
