// Stand-in for the workflow engine (see ComponentModel.cs). This file:
// System.Workflow.Activities.Rules, rule sets and declarative conditions, evaluated over the
// workflow with the CodeDom expressions and statements of its rules file.
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;

namespace System.Workflow.Activities.Rules
{
    /// <summary>Names the member a method writes, so that rules reading it are evaluated again.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class RuleWriteAttribute : Attribute
    {
        public RuleWriteAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public enum RuleChainingBehavior
    {
        /// <summary>
        /// Only Full exists in this stub, unlike Windows Workflow Foundation, which also has None
        /// and UpdateOnly.
        /// </summary>
        Full
    }

    public enum RuleReevaluationBehavior
    {
        /// <summary>
        /// Only Always exists in this stub, unlike Windows Workflow Foundation, which also has
        /// Never.
        /// </summary>
        Always
    }

    /// <summary>The rule definitions of a workflow type: its rules file, "&lt;full name&gt;.rules".</summary>
    public class RuleDefinitions
    {
        private static readonly Dictionary<Type, RuleDefinitions> Loaded = new Dictionary<Type, RuleDefinitions>();

        public List<RuleSet> RuleSets { get; } = new List<RuleSet>();
        public List<RuleExpressionCondition> Conditions { get; } = new List<RuleExpressionCondition>();

        internal static RuleDefinitions For(Activity workflow)
        {
            Type type = workflow.GetType();
            lock (Loaded)
            {
                RuleDefinitions definitions;
                if (!Loaded.TryGetValue(type, out definitions))
                {
                    string name = type.FullName + ".rules";
                    using (var stream = type.Assembly.GetManifestResourceStream(name))
                    {
                        if (stream == null)
                            throw new InvalidOperationException(string.Format("The assembly '{0}' holds no rules resource '{1}'.", type.Assembly.GetName().Name, name));
                        definitions = (RuleDefinitions)WorkflowMarkupSerializer.Load(XmlReader.Create(stream));
                    }
                    Loaded.Add(type, definitions);
                }
                return definitions;
            }
        }
    }

    public abstract class RuleCondition
    {
        public string Name { get; set; }
        internal abstract bool Evaluate(RuleExecution execution);
    }

    public class RuleExpressionCondition : RuleCondition
    {
        public CodeExpression Expression { get; set; }

        internal override bool Evaluate(RuleExecution execution)
        {
            return (bool)execution.Evaluate(Expression);
        }
    }

    public abstract class RuleAction
    {
        internal abstract void Execute(RuleExecution execution);
    }

    public class RuleStatementAction : RuleAction
    {
        public CodeStatement CodeDomStatement { get; set; }

        internal override void Execute(RuleExecution execution)
        {
            execution.Execute(CodeDomStatement);
        }
    }

    public class Rule
    {
        public string Name { get; set; }
        public int Priority { get; set; }
        public RuleReevaluationBehavior ReevaluationBehavior { get; set; } = RuleReevaluationBehavior.Always;
        public RuleCondition Condition { get; set; }
        /// <summary>
        /// This stub has no ElseActions, so a rule whose condition is false does nothing, unlike
        /// Windows Workflow Foundation, where it runs its ElseActions.
        /// </summary>
        public List<RuleAction> ThenActions { get; } = new List<RuleAction>();
    }

    /// <summary>
    /// Runs its rules by Priority, higher first. With chaining, a rule's actions that write a
    /// member (an assignment, or a called method's RuleWrite path) have the rules whose
    /// conditions read it evaluated again.
    /// </summary>
    public class RuleSet
    {
        public string Name { get; set; }
        public RuleChainingBehavior ChainingBehavior { get; set; } = RuleChainingBehavior.Full;
        public List<Rule> Rules { get; } = new List<Rule>();

        internal void Execute(RuleExecution execution)
        {
            List<Rule> rules = Rules.OrderByDescending(r => r.Priority).ToList();
            Dictionary<Rule, HashSet<string>> reads = rules.ToDictionary(r => r, r => RuleExecution.Reads(((RuleExpressionCondition)r.Condition).Expression));
            HashSet<Rule> pending = new HashSet<Rule>(rules);
            Rule rule;
            while ((rule = rules.FirstOrDefault(pending.Contains)) != null)
            {
                pending.Remove(rule);
                if (!rule.Condition.Evaluate(execution))
                    continue;
                HashSet<string> written = new HashSet<string>();
                foreach (RuleAction action in rule.ThenActions)
                {
                    action.Execute(execution);
                    // Every action must be a RuleStatementAction here, since the cast throws for
                    // any other, unlike Windows Workflow Foundation, which also has RuleHaltAction
                    // and RuleUpdateAction.
                    written.UnionWith(execution.Writes(((RuleStatementAction)action).CodeDomStatement));
                }
                pending.UnionWith(rules.Where(r => reads[r].Overlaps(written)));
            }
        }
    }

    public class RuleSetReference
    {
        public string RuleSetName { get; set; }
    }

    /// <summary>Evaluates the named RuleExpressionCondition of the workflow's rules.</summary>
    public class RuleConditionReference : ActivityCondition
    {
        public string ConditionName { get; set; }

        public override bool Evaluate(Activity activity, IServiceProvider provider)
        {
            Activity workflow = activity.Root;
            RuleExpressionCondition condition = RuleDefinitions.For(workflow).Conditions.FirstOrDefault(c => c.Name == ConditionName);
            if (condition == null)
                throw new InvalidOperationException(string.Format("The rules hold no condition '{0}'.", ConditionName));
            return condition.Evaluate(new RuleExecution(workflow));
        }
    }

    /// <summary>Evaluates CodeDom expressions and statements against the workflow, private members included.</summary>
    internal class RuleExecution
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly object _this;

        public RuleExecution(object thisObject)
        {
            _this = thisObject;
        }

        internal object Evaluate(CodeExpression expression)
        {
            if (expression is CodeThisReferenceExpression)
                return _this;
            if (expression is CodePrimitiveExpression)
                return ((CodePrimitiveExpression)expression).Value;
            if (expression is CodeTypeReferenceExpression)
            {
                string name = ((CodeTypeReferenceExpression)expression).Type.BaseType;
                return _this.GetType().Assembly.GetType(name) ?? Type.GetType(name, true);
            }
            if (expression is CodeFieldReferenceExpression)
            {
                CodeFieldReferenceExpression field = (CodeFieldReferenceExpression)expression;
                object target = Evaluate(field.TargetObject);
                Type type = target as Type ?? target.GetType();
                return ActivityBind.FindField(type, field.FieldName).GetValue(target is Type ? null : target);
            }
            if (expression is CodePropertyReferenceExpression)
            {
                CodePropertyReferenceExpression property = (CodePropertyReferenceExpression)expression;
                object target = Evaluate(property.TargetObject);
                return Property(target.GetType(), property.PropertyName).GetValue(target);
            }
            if (expression is CodeIndexerExpression)
            {
                CodeIndexerExpression indexer = (CodeIndexerExpression)expression;
                object target = Evaluate(indexer.TargetObject);
                object[] indices = indexer.Indices.Cast<CodeExpression>().Select(Evaluate).ToArray();
                return target.GetType().GetProperty("Item", Members).GetValue(target, indices);
            }
            if (expression is CodeMethodInvokeExpression)
            {
                CodeMethodInvokeExpression invoke = (CodeMethodInvokeExpression)expression;
                object target = Evaluate(invoke.Method.TargetObject);
                object[] arguments = invoke.Parameters.Cast<CodeExpression>().Select(Evaluate).ToArray();
                return Method(target.GetType(), invoke.Method.MethodName, arguments.Length).Invoke(target, arguments);
            }
            if (expression is CodeBinaryOperatorExpression)
                return Binary((CodeBinaryOperatorExpression)expression);
            // This stub evaluates only the expression kinds above, unlike Windows Workflow
            // Foundation rules, which also take casts, object and array creation, array indexers
            // and direction expressions.
            throw new NotSupportedException("Rules can't evaluate " + expression.GetType().Name);
        }

        internal void Execute(CodeStatement statement)
        {
            if (statement is CodeExpressionStatement)
            {
                Evaluate(((CodeExpressionStatement)statement).Expression);
                return;
            }
            CodeAssignStatement assign = statement as CodeAssignStatement;
            if (assign == null)
                throw new NotSupportedException("Rules can't run " + statement.GetType().Name);
            object value = Evaluate(assign.Right);
            // Only a field can be assigned here, since a property on the left fails this cast,
            // unlike Windows Workflow Foundation rules, which can assign properties too.
            CodeFieldReferenceExpression field = (CodeFieldReferenceExpression)assign.Left;
            object target = Evaluate(field.TargetObject);
            FieldInfo info = ActivityBind.FindField(target.GetType(), field.FieldName);
            info.SetValue(target, Convert(value, info.FieldType));
        }

        /// <summary>The members of "this" that the expression reads.</summary>
        internal static HashSet<string> Reads(CodeExpression expression)
        {
            HashSet<string> reads = new HashSet<string>();
            CollectReads(expression, reads);
            return reads;
        }

        private static void CollectReads(CodeExpression expression, HashSet<string> reads)
        {
            string member = ThisMember(expression);
            if (member != null)
                reads.Add(member);
            else if (expression is CodeBinaryOperatorExpression)
            {
                CollectReads(((CodeBinaryOperatorExpression)expression).Left, reads);
                CollectReads(((CodeBinaryOperatorExpression)expression).Right, reads);
            }
            else if (expression is CodeIndexerExpression)
            {
                CollectReads(((CodeIndexerExpression)expression).TargetObject, reads);
                foreach (CodeExpression index in ((CodeIndexerExpression)expression).Indices)
                    CollectReads(index, reads);
            }
            else if (expression is CodeMethodInvokeExpression)
            {
                CollectReads(((CodeMethodInvokeExpression)expression).Method.TargetObject, reads);
                foreach (CodeExpression parameter in ((CodeMethodInvokeExpression)expression).Parameters)
                    CollectReads(parameter, reads);
            }
        }

        /// <summary>The members of "this" that the statement writes: assigned ones and RuleWrite paths.</summary>
        internal HashSet<string> Writes(CodeStatement statement)
        {
            HashSet<string> writes = new HashSet<string>();
            CodeAssignStatement assign = statement as CodeAssignStatement;
            if (assign != null && ThisMember(assign.Left) != null)
                writes.Add(ThisMember(assign.Left));
            CodeExpressionStatement call = statement as CodeExpressionStatement;
            CodeMethodInvokeExpression invoke = call == null ? null : call.Expression as CodeMethodInvokeExpression;
            if (invoke != null && invoke.Method.TargetObject is CodeThisReferenceExpression)
            {
                MethodInfo method = Method(_this.GetType(), invoke.Method.MethodName, invoke.Parameters.Count);
                foreach (RuleWriteAttribute write in method.GetCustomAttributes<RuleWriteAttribute>())
                    writes.Add(write.Path);
            }
            return writes;
        }

        private static string ThisMember(CodeExpression expression)
        {
            CodeFieldReferenceExpression field = expression as CodeFieldReferenceExpression;
            if (field != null && field.TargetObject is CodeThisReferenceExpression)
                return field.FieldName;
            CodePropertyReferenceExpression property = expression as CodePropertyReferenceExpression;
            if (property != null && property.TargetObject is CodeThisReferenceExpression)
                return property.PropertyName;
            return null;
        }

        private object Binary(CodeBinaryOperatorExpression binary)
        {
            object left = Evaluate(binary.Left);
            if (binary.Operator == CodeBinaryOperatorType.BooleanAnd)
                return (bool)left && (bool)Evaluate(binary.Right);
            object right = Evaluate(binary.Right);
            if (binary.Operator == CodeBinaryOperatorType.ValueEquality)
                return AreEqual(left, right);
            decimal l = System.Convert.ToDecimal(left), r = System.Convert.ToDecimal(right);
            switch (binary.Operator)
            {
                case CodeBinaryOperatorType.LessThan: return l < r;
                case CodeBinaryOperatorType.GreaterThan: return l > r;
            }
            // Only BooleanAnd, ValueEquality, LessThan and GreaterThan work in this stub, unlike
            // Windows Workflow Foundation rules, which also take operators such as BooleanOr,
            // arithmetic and the "or equal" comparisons.
            throw new NotSupportedException("Rules can't evaluate the operator " + binary.Operator);
        }

        private static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
                return left == right;
            if (IsNumber(left) && IsNumber(right))
                return System.Convert.ToDecimal(left) == System.Convert.ToDecimal(right);
            return left.Equals(right);
        }

        private static bool IsNumber(object value)
        {
            return !(value is Enum) && (value is decimal || value is double || value is float || value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.UInt64);
        }

        private static object Convert(object value, Type type)
        {
            return value == null || type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
        }

        private static PropertyInfo Property(Type type, string name)
        {
            PropertyInfo property = ActivityBind.FindProperty(type, name);
            if (property == null)
                throw new MissingMemberException(type.FullName, name);
            return property;
        }

        private static MethodInfo Method(Type type, string name, int parameters)
        {
            MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            if (method == null)
                throw new MissingMethodException(type.FullName, name);
            return method;
        }
    }
}

namespace System.Workflow.Activities
{
    using System.Workflow.Activities.Rules;

    /// <summary>Runs the named rule set of the workflow's rules against the workflow.</summary>
    public class PolicyActivity : Activity
    {
        public RuleSetReference RuleSetReference { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            Activity workflow = Root;
            RuleSet ruleSet = RuleDefinitions.For(workflow).RuleSets.FirstOrDefault(r => r.Name == RuleSetReference.RuleSetName);
            if (ruleSet == null)
                throw new InvalidOperationException(string.Format("The rules hold no rule set '{0}'.", RuleSetReference.RuleSetName));
            ruleSet.Execute(new RuleExecution(workflow));
            return ActivityExecutionStatus.Closed;
        }
    }
}
