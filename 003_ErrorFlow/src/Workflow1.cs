/*
 * Runs a sequential workflow whose steps are wired in InitializeComponent. PreThrow stores an
 * exception in the WorkflowException property, a throw step bound to that property raises it, and
 * the Exception fault handler calls OnException before suspending, so PostThrow never runs.
 */
namespace ErrorFlow
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;

    public sealed partial class Workflow1 : SequentialWorkflowActivity
    {
        public Workflow1()
        {
            // Builds the activity tree and the throw binding; without it the workflow has no
            // steps.
            InitializeComponent();
        }

        private void PreThrow(object sender, EventArgs e)
        {
            Console.WriteLine("Pre-throw the exception...");
            // The throw step's Fault is bound to this property, so this is the exception that gets
            // thrown.
            this.WorkflowException = new Exception("This exception thrown for test and evaluation purposes...");
        }

        private void PostThrow(object sender, EventArgs e)
        {
            Console.WriteLine("Post-throw the exception... (You won't see this output!)");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Handlers")]
        public Exception WorkflowException
        {
            get
            {
                return ((Exception)(base.GetValue(Workflow1.WorkflowExceptionProperty)));
            }
            set
            {
                base.SetValue(Workflow1.WorkflowExceptionProperty, value);
            }
        }

        /// <summary>
        /// Registered on Workflow1 so the designer's binding path "WorkflowException" resolves.
        /// </summary>
        public static DependencyProperty WorkflowExceptionProperty = DependencyProperty.Register("WorkflowException", typeof(System.Exception), typeof(Workflow1));

        private void OnException(object sender, EventArgs e)
        {
            // Falls back to fixed text when the property is null.
            Console.WriteLine("Exception handled within the workflow! The exception was: '{0}'", this.WorkflowException != null ? this.WorkflowException.Message : "Exception property not set, generic exception thrown" );
        }
    }
}
