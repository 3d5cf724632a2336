/*
 * Runs two steps in order. A code activity reads an answer from the console into _answer, then an
 * if-else runs either the yes branch or the no branch. Only yesBranch has a condition, a rule
 * reference resolved by name against the workflow's rules. noBranch has no condition, so it runs
 * whenever that rule is false.
 */
using System;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;

namespace RuleFlow
{
    /// <summary>
    /// Asks one yes/no question, then lets the declarative rule condition "AnswerIsYes" of its
    /// Workflow1.rules choose the branch that answers.
    /// </summary>
    public sealed class Workflow1 : SequentialWorkflowActivity
    {
        private CodeActivity askQuestion;
        private IfElseActivity ifElseActivity1;
        private IfElseBranchActivity yesBranch;
        private IfElseBranchActivity noBranch;
        private CodeActivity sayYes;
        private CodeActivity sayNo;

        /// <summary>
        /// The answer as typed, trimmed and in lower case; the rule condition reads it.
        /// </summary>
        private string _answer = string.Empty;

        public Workflow1()
        {
            InitializeComponent();
        }

        private void AskQuestion(object sender, EventArgs e)
        {
            Console.Write("Should the rule say yes? (yes/no) ");
            string line = Console.ReadLine();
            // End of input gives an empty answer, and input such as " Yes " becomes "yes".
            _answer = line == null ? string.Empty : line.Trim().ToLowerInvariant();
        }

        private void SayYes(object sender, EventArgs e)
        {
            Console.WriteLine("The rule condition says yes.");
        }

        private void SayNo(object sender, EventArgs e)
        {
            Console.WriteLine("The rule condition says no.");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            RuleConditionReference answerIsYes = new RuleConditionReference();
            this.sayNo = new CodeActivity();
            this.sayYes = new CodeActivity();
            this.noBranch = new IfElseBranchActivity();
            this.yesBranch = new IfElseBranchActivity();
            this.ifElseActivity1 = new IfElseActivity();
            this.askQuestion = new CodeActivity();
            //
            // sayNo
            //
            this.sayNo.Name = "sayNo";
            this.sayNo.ExecuteCode += new EventHandler(this.SayNo);
            //
            // sayYes
            //
            this.sayYes.Name = "sayYes";
            this.sayYes.ExecuteCode += new EventHandler(this.SayYes);
            //
            // noBranch
            //
            this.noBranch.Activities.Add(this.sayNo);
            this.noBranch.Name = "noBranch";
            //
            // yesBranch
            //
            this.yesBranch.Activities.Add(this.sayYes);
            answerIsYes.ConditionName = "AnswerIsYes";
            this.yesBranch.Condition = answerIsYes;
            this.yesBranch.Name = "yesBranch";
            //
            // ifElseActivity1
            //
            this.ifElseActivity1.Activities.Add(this.yesBranch);
            this.ifElseActivity1.Activities.Add(this.noBranch);
            this.ifElseActivity1.Name = "ifElseActivity1";
            //
            // askQuestion
            //
            this.askQuestion.Name = "askQuestion";
            this.askQuestion.ExecuteCode += new EventHandler(this.AskQuestion);
            //
            // Workflow1
            //
            this.Activities.Add(this.askQuestion);
            this.Activities.Add(this.ifElseActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;
        }
    }
}
