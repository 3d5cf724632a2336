// Stand-in for the workflow engine (see ComponentModel.cs). This file:
// System.Workflow.ComponentModel.Serialization, the reader of workflow markup.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace System.Workflow.ComponentModel.Serialization
{
    /// <summary>Maps an XML namespace of workflow markup to a CLR namespace of this assembly.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        /// <summary>
        /// The library's attribute also has a settable AssemblyName naming the assembly that holds
        /// the CLR namespace; this stub has none, so ResolveType looks each mapped namespace up
        /// only in the assembly that carries the attribute.
        /// </summary>
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
        {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; }
        public string ClrNamespace { get; }
    }

    /// <summary>
    /// Builds objects from workflow markup. An element names a type: the workflow namespace maps
    /// to this assembly's types, another URI to the CLR namespaces that the XmlnsDefinition
    /// attributes of the assemblies beside the program map it to, and
    /// "clr-namespace:NS;Assembly=A" to that namespace and assembly. Attributes set properties,
    /// x:Name sets Name, child elements are added to Activities, and Type.Property elements set
    /// a property or fill a list property. An element holding only text is that text converted
    /// to the element's type.
    /// </summary>
    internal static class WorkflowMarkupSerializer
    {
        internal const string WorkflowNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The library's WorkflowMarkupSerializer is a public class whose instances read markup
        /// through Deserialize; this stub is an internal static class with Load as its one entry
        /// point, and it parses the whole element tree into an XElement before it creates any
        /// object.
        /// </summary>
        public static object Load(XmlReader reader)
        {
            return Create(XElement.Load(reader));
        }

        private static object Create(XElement element)
        {
            Type type = ResolveType(element.Name);
            if (!element.HasElements && element.Nodes().OfType<XText>().Any())
                return Convert(element.Value, type);
            object instance = Activator.CreateInstance(type);
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == XName.Get("Name", XamlNamespace))
                    SetProperty(instance, "Name", attribute.Value);
                else if (attribute.Name.NamespaceName.Length == 0)
                    SetProperty(instance, attribute.Name.LocalName, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.StartsWith(element.Name.LocalName + ".", StringComparison.Ordinal))
                    SetPropertyElement(instance, child.Name.LocalName.Substring(element.Name.LocalName.Length + 1), child);
                else if (instance is CompositeActivity)
                    ((CompositeActivity)instance).Activities.Add((Activity)Create(child));
                else
                    throw new InvalidOperationException(string.Format("'{0}' holds no child element '{1}'.", type.FullName, child.Name.LocalName));
            }
            return instance;
        }

        private static void SetProperty(object instance, string name, object value)
        {
            PropertyInfo property = Property(instance, name);
            property.SetValue(instance, value is string ? Convert((string)value, property.PropertyType) : value);
        }

        private static void SetPropertyElement(object instance, string name, XElement element)
        {
            PropertyInfo property = Property(instance, name);
            List<object> values = element.Elements().Select(Create).ToList();
            object current = property.GetValue(instance);
            if (current is IList && !(current is Array))
            {
                foreach (object value in values)
                    ((IList)current).Add(value);
            }
            else
                property.SetValue(instance, values.Single());
        }

        private static PropertyInfo Property(object instance, string name)
        {
            PropertyInfo property = instance.GetType().GetProperty(name);
            if (property == null)
                throw new InvalidOperationException(string.Format("'{0}' has no property '{1}'.", instance.GetType().FullName, name));
            return property;
        }

        private static object Convert(string text, Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(text);
            ConstructorInfo constructor = type.GetConstructor(new[] { typeof(string) });
            if (constructor != null)
                return constructor.Invoke(new object[] { text });
            throw new InvalidOperationException(string.Format("Text can't be read as '{0}'.", type.FullName));
        }

        private static Type ResolveType(XName name)
        {
            string uri = name.NamespaceName;
            IEnumerable<string> candidates;
            if (uri == WorkflowNamespace)
            {
                Assembly engine = typeof(WorkflowMarkupSerializer).Assembly;
                candidates = engine.GetExportedTypes().Where(t => t.Name == name.LocalName).Select(t => t.AssemblyQualifiedName);
            }
            else if (uri.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string[] parts = uri.Substring("clr-namespace:".Length).Split(new[] { ';' }, 2);
                string assembly = parts.Length > 1 ? parts[1].Substring(parts[1].IndexOf('=') + 1) : null;
                candidates = new[] { parts[0] + "." + name.LocalName + (assembly != null ? ", " + assembly : "") };
            }
            else
            {
                candidates = AssembliesBesideTheProgram()
                    .SelectMany(a => a.GetCustomAttributes<XmlnsDefinitionAttribute>().Where(d => d.XmlNamespace == uri)
                        .Select(d => d.ClrNamespace + "." + name.LocalName + ", " + a.FullName));
            }
            Type type = candidates.Select(c => Type.GetType(c, false)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new InvalidOperationException(string.Format("The element '{0}' of the namespace '{1}' names no known type.", name.LocalName, uri));
            return type;
        }

        private static IEnumerable<Assembly> AssembliesBesideTheProgram()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                Assembly assembly = null;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                }
                if (assembly != null)
                    yield return assembly;
            }
        }
    }
}
