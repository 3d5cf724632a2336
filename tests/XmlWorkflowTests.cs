/*
 * Runs DirectXmlWorkflow on the markup it ships with, then on Workflow1.xml files written into
 * fresh temporary folders. The tests check that activities print in document order and that an
 * element the program cannot map is refused.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>DirectXmlWorkflow runs the workflow markup in its working folder.</summary>
    public class XmlWorkflowTests
    {
        [Fact]
        public void TheProgramRunsItsOwnWorkflow1InDocumentOrder()
        {
            string output = Programs.Run("DirectXmlWorkflow.exe");
            Assert.Equal("Waiting for workflow completion.\nHello from a workflow read from XML.\nIts activities come from XmlnsDefLib,\n"
                + "named through the library's XML namespace.\nWorkflow instance completed.\nDone.\n", output);
        }

        /// <summary>
        /// Wraps the given elements in a sequential workflow root that maps the lib prefix to
        /// urn:XmlnsDefLib. It writes the result as Workflow1.xml and runs the program in that
        /// folder. The finally deletes the folder even when the run throws.
        /// </summary>
        static string RunMarkup(string activities)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Workflow1.xml"),
                "<SequentialWorkflowActivity x:Name=\"Workflow1\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" "
                + "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:lib=\"urn:XmlnsDefLib\">" + activities + "</SequentialWorkflowActivity>");
            try
            {
                return Programs.RunIn(folder, "DirectXmlWorkflow.exe");
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnEditedFileChangesWhatRunsWithoutARebuild()
        {
            // The same activity is named once through the urn prefix and once, inside a nested
            // SequenceActivity, through a clr-namespace URI. Both must print, in order.
            string output = RunMarkup("<lib:PrintMessageActivity Message=\"Second\" /><SequenceActivity>"
                + "<p:PrintMessageActivity xmlns:p=\"clr-namespace:XmlnsDefLib;Assembly=XmlnsDefLib\" Message=\"Third\" /></SequenceActivity>");
            Assert.Contains("Waiting for workflow completion.\nSecond\nThird\nWorkflow instance completed.\nDone.\n", output);
        }

        [Fact]
        public void AnElementInAnUnmappedNamespaceIsRefused()
        {
            string output = RunMarkup("<other:PrintMessageActivity xmlns:other=\"urn:Unmapped\" Message=\"Never\" />");
            Assert.Contains("The element 'PrintMessageActivity' of the namespace 'urn:Unmapped' names no known type.", output);
            // The refused element never runs, so its message text must not appear.
            Assert.DoesNotContain("Never", output);
        }
    }
}
