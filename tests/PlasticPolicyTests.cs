using Xunit;

namespace Tests
{
    /// <summary>PlasticPolicy runs the rule set "Rule Set1" of 013's Workflow1.</summary>
    public class PlasticPolicyTests
    {
        static string Order(string first, string second)
        {
            return "Waiting for workflow completion.\nOrder for " + first + " be completed.\nOrder will be " + second
                + "\nWorkflow instance completed.\nDone.\n";
        }

        [Fact]
        public void TheRuleSetDecidesEachOrder()
        {
            Assert.Equal(Order("Contoso can", "processed and shipped"), Programs.Run("PlasticPolicy.exe", "/c:Contoso /q:100"));
            // Held: Wingtip by its entry in _shipping, Contoso for want of one.
            Assert.Equal(Order("Wingtip cannot", "held"), Programs.Run("PlasticPolicy.exe", "/c:Wingtip /q:500"));
            Assert.Equal(Order("Contoso cannot", "held"), Programs.Run("PlasticPolicy.exe", "/c:Contoso /q:500"));
        }

        [Fact]
        public void APartialOrderIsShippedThroughChainingOnRuleWrite()
        {
            // The rule that sets _shipPartial reads _shipQty and runs first; only the RuleWrite of
            // ProcessPartialOrder, which a later rule calls, has it evaluated again.
            Assert.Equal(Order("Tailspin cannot", "partially shipped"), Programs.Run("PlasticPolicy.exe", "/c:Tailspin /q:500"));
        }

        [Fact]
        public void AQuantityBelowZeroIsReadAsZero()
        {
            Assert.Equal(Order("Tailspin can", "processed and shipped"), Programs.Run("PlasticPolicy.exe", "/c:Tailspin /q:-5"));
        }

        [Fact]
        public void BadOrMissingArgumentsPrintOnlyTheUsage()
        {
            foreach (string arguments in new[] { "", "/x:1" })
            {
                string output = Programs.Run("PlasticPolicy.exe", arguments);
                Assert.StartsWith("\nPlasticPolicy.exe -\n", output);
                Assert.EndsWith("/q:<quantity>\n\tOrder quantity\n\n", output);
                Assert.DoesNotContain("Waiting", output);
            }
        }
    }
}
