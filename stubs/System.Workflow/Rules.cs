// Stand-in for the workflow engine (see ComponentModel.cs). This file:
// System.Workflow.Activities.Rules, rule sets and declarative conditions.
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
}
