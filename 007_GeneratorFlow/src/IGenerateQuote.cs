/*
 * Declares the GetQuote contract that the workflow's activating web service input implements.
 */
namespace GeneratorFlow {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;
    
    
    public interface IGenerateQuote {
        decimal GetQuote(string symbol);
    }
}
