/*
 * Parses the /c: and /q: command-line options, runs one Workflow1 instance with them as its
 * Customer and OrderQuantity parameters, and blocks until that instance ends. The runtime raises
 * completed and terminated events on its own threads, and those handlers signal a static
 * AutoResetEvent that Main waits on, while the idle handler only logs. The handlers are attached
 * before Start so an instance that finishes at once still signals the wait.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Runtime;
using PlasticFlow;
using System.Threading;

namespace PlasticPolicy
{
    class Program
    {
        /// <summary>
        /// Starts unsignaled, so WaitOne in Main blocks until a completion or termination handler
        /// calls Set.
        /// </summary>
        private static AutoResetEvent _waitHandle = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            // Get parameters.
            String company = String.Empty;
            int quantity = -1;

            try
            {
                // GetArgs prints usage and rethrows on bad input, so this catch only ends the
                // program before any runtime is created.
                GetArgs(ref company, ref quantity, args);
            }
            catch
            {
                return;
            }

            // Execute.
            WorkflowRuntime runtime = WorkflowFactory.GetWorkflowRuntime();

            runtime.WorkflowIdled += new EventHandler<WorkflowEventArgs>(workflowIdled);
            runtime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(workflowCompleted);
            runtime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(workflowTerminated);

            Console.WriteLine("Waiting for workflow completion.");

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Customer", company);
            parameters.Add("OrderQuantity", quantity);

            WorkflowInstance instance = runtime.CreateWorkflow(typeof(Workflow1), parameters);

            instance.Start();

            // Released by workflowCompleted or workflowTerminated, whichever fires for the
            // instance.
            _waitHandle.WaitOne();

            Console.WriteLine("Done.");
        }

        private static void workflowTerminated(object sender, WorkflowTerminatedEventArgs e)
        {
            // The terminating exception's message is the reason shown.
            Console.WriteLine("Workflow instance terminated, reason: '{0}'.", e.Exception.Message);

            _waitHandle.Set();
        }

        private static void workflowCompleted(object sender, WorkflowCompletedEventArgs e)
        {
            Console.WriteLine("Workflow instance completed.");

            _waitHandle.Set();
        }

        private static void workflowIdled(object sender, WorkflowEventArgs e)
        {
            Console.WriteLine("Workflow instance idled.");
        }

        /// <summary>
        /// Gets the command-line params.
        /// </summary>
        /// <param name="company">Company.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="args">From UI.</param>
        private static void GetArgs(
            ref string company,
            ref int quantity,
            string[] args)
        {
            quantity = -1;

            try
            {
                for (int ii = 0; ii < args.Length; ii++)
                {
                    // Index 1 is the option letter, so "/c:Acme" gives 'c' and Substring(3) gives
                    // "Acme"; the first and third characters are not checked, and a two-character
                    // argument such as "/c" makes Substring(3) throw into the same catch.
                    if (args[ii].Length < 2)
                        throw new Exception();

                    if (args[ii].ToLower()[1] == 'c')
                        company = args[ii].Substring(3);
                    else if (args[ii].ToLower()[1] == 'q')
                        quantity = int.Parse(args[ii].Substring(3));
                    else
                        throw new Exception();
                }

                // -1 doubles as the not-given marker, so "/q:-1" is rejected like a missing
                // quantity, and an empty company is rejected too.
                if (string.IsNullOrEmpty(company) || quantity == -1)
                    throw new Exception();
            }
            catch
            {
                Console.WriteLine("\nPlasticPolicy.exe -");
                Console.WriteLine("\tTests Windows Workflow Foundation rules-based processing\n");
                Console.WriteLine("PlasticPolicy.exe /c: /q:\n");
                Console.WriteLine("\t- Required Arguments -\n");
                Console.WriteLine("/c:<company>\n\tCompany placing order\n");
                Console.WriteLine("/q:<quantity>\n\tOrder quantity\n");
                // Rethrows so Main stops after the usage text.
                throw;
            }
        }
    }
}
