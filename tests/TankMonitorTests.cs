/*
 * Feeds the tank monitor console bounds of 10 and 90 and one input line per later argument, then
 * checks what it prints. Levels outside the bounds raise alerts.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The tank monitor's conditioned activity group, run by its console.</summary>
    public class TankMonitorTests
    {
        [Fact]
        public void EachLevelOutsideTheBoundsGivesOneAlertAndStopCompletes()
        {
            string output = Programs.Run("MonitorFlow.exe", "10 90", 30, "50", "5", "5", "95", "half", "stop");
            // Level 0 alerts before the first prompt. 50 lies inside the bounds and prints
            // nothing. Each 5 alerts separately, and 'half' is refused without ending the run.
            Assert.Equal("Underfill alert: level 0\nType a level per line, or \"stop\".\n"
                + "Underfill alert: level 5\nUnderfill alert: level 5\nOverfill release: level 95\n"
                + "'half' is neither a level nor \"stop\".\nWorkflow instance completed.\n", output);
        }

        [Fact]
        public void TheBoundsThemselvesAlert()
        {
            string output = Programs.Run("MonitorFlow.exe", "10 90", 30, "10", "89", "90", "stop");
            // The bounds are inclusive: 10 counts as underfill, 90 as overfill, and 89 passes
            // silently.
            Assert.Single(Regex.Matches(output, "Underfill alert: level 10"));
            Assert.Single(Regex.Matches(output, "Overfill release: level 90"));
            Assert.DoesNotContain("level 89", output);
        }

        [Fact]
        public void TheConsoleEndsWhenItsInputEndsBeforeStop()
        {
            string output = Programs.Run("MonitorFlow.exe", "10 90", 30, "5");
            // Without "stop", no completion line follows the last alert.
            Assert.EndsWith("Underfill alert: level 5\n", output);
        }
    }
}
