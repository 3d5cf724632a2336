using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

// Workflow markup names this library's activities in its own XML namespace.
[assembly: XmlnsDefinition("urn:XmlnsDefLib", "XmlnsDefLib")]

namespace XmlnsDefLib
{
    #region Activities

    public class PrintMessageActivity : Activity
    {
        /// <summary>
        /// Registering the property against this type lets the workflow runtime hold and bind the
        /// Message value; the Message accessors only read and write it.
        /// </summary>
        public static DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(PrintMessageActivity));

        public PrintMessageActivity()
        {
            InitializeComponent();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // A Message never set is null, which prints an empty line.
            System.Console.WriteLine(this.Message);
            // Returning Closed finishes the activity in this one call, so the runtime never waits
            // for further work or events from it.
            return ActivityExecutionStatus.Closed;
        }

        public string Message
        {
            get { return (string)this.GetValue(MessageProperty); }
            set { this.SetValue(MessageProperty, value); }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "Activity1";
        }
        #endregion
    }

    #endregion
}
