/*
 * Runs RuleQuestioner with a typed answer and checks which branch of its workflow printed.
 */
using Xunit;

namespace Tests
{
    /// <summary>RuleQuestioner's workflow branches on the declarative rule condition AnswerIsYes.</summary>
    public class RuleQuestionerTests
    {
        [Fact]
        public void AYesTakesTheRuleConditionsBranch()
        {
            Assert.Equal("Waiting for workflow completion.\nShould the rule say yes? (yes/no) The rule condition says yes.\n"
                + "Workflow instance completed.\nDone.\n", Programs.Run("RuleQuestioner.exe", "", 30, "yes"));
        }

        [Fact]
        public void ANoTakesTheElseBranch()
        {
            // Beyond its own line, a "no" must never print the yes branch's line.
            string output = Programs.Run("RuleQuestioner.exe", "", 30, "no");
            Assert.Contains("The rule condition says no.\nWorkflow instance completed.\nDone.\n", output);
            Assert.DoesNotContain("says yes", output);
        }
    }
}
