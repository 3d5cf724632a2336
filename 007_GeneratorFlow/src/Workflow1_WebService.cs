/*
 * Publishes Workflow1 as a web service, forwarding each GetQuote call to the workflow's activating
 * input activity through the base WorkflowWebService.
 */
namespace GeneratorFlow {
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;
    using System.Xml.Serialization;
    
    
    [WebServiceBindingAttribute(ConformsTo = WsiProfiles.BasicProfile1_1, EmitConformanceClaims = true)]
    public class Workflow1_WebService : System.Workflow.Activities.WorkflowWebService {
        
        public Workflow1_WebService() : 
                base(typeof(GeneratorFlow.Workflow1)) {
        }
        
        [WebMethod(Description="GetQuote", EnableSession=false)]
        public virtual decimal GetQuote(string symbol) {
            System.Type _interfaceType = typeof(GeneratorFlow.IGenerateQuote);
            string _methodName = "GetQuote";
            // Invoke returns an object array; element 0 holds the value that the workflow sent
            // back through its output activity, unboxed here to decimal.
            return ((decimal)(this.Invoke(_interfaceType, _methodName, true, new object[] { symbol })[0]));
        }
    }
}
