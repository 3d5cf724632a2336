// Stand-in for the workflow engine (see ComponentModel.cs). This file:
// System.Workflow.ComponentModel.Serialization, the reader of workflow markup.
namespace System.Workflow.ComponentModel.Serialization
{
    /// <summary>Maps an XML namespace of workflow markup to a CLR namespace of this assembly.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
        {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; }
        public string ClrNamespace { get; }
    }
}
