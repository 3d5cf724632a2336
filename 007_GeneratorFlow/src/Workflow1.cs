/*
 * Runs one stock-quote request per workflow instance, keeping simulated prices in the ASP.NET
 * cache entry "StockVals" that all handlers read and write. When a GetQuote call arrives, its
 * symbol is bound into Symbol and CreateStocks seeds the cache if it is empty. UpdateMarketValues
 * then randomly shifts every price. TestKnownStock picks the branch: a known symbol runs
 * RecordStockValue, and the output activity returns StockValue. An unknown symbol sends StockFault
 * back through the fault activity. Every handler needs HttpContext.Current, so it must run inside
 * an ASP.NET request.
 */
namespace GeneratorFlow {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Services;
    using System.Web.Services.Protocols;


    public sealed partial class Workflow1 : SequentialWorkflowActivity {
        public Workflow1() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Registered as a dependency property so the designer's ActivityBind can route the
        /// incoming "symbol" parameter of GetQuote into it.
        /// </summary>
        public static DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(System.String), typeof(Workflow1));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Parameters")]
        public String Symbol {
            get {
                return ((string)(base.GetValue(Workflow1.SymbolProperty)));
            }
            set {
                base.SetValue(Workflow1.SymbolProperty, value);
            }
        }
        
        /// <summary>
        /// Runs on InputReceived, before UpdateMarketValues, so the later handlers find the cache
        /// entry already present.
        /// </summary>
        private void CreateStocks(object sender, EventArgs e) {
            // for now, we keep and read these from the cache, but this will work fine for demo
            Dictionary<String, decimal> theStocks;

            theStocks = HttpContext.Current.Cache["StockVals"] as Dictionary<String, decimal>;

            if (theStocks == null) {
                theStocks = new Dictionary<String, decimal>();

                // Starting prices for the only three symbols that TestKnownStock will accept.
                theStocks.Add("CONT", 28.0M);
                theStocks.Add("LITW", 22.0M);
                theStocks.Add("TSPT", 24.0M);

                // no expiration, so the values stay for the life of the cache
                HttpContext.Current.Cache.Add("StockVals", theStocks, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
            }

        }

        /// <summary>
        /// Each price moves in only 19 of the 99 possible rolls (80..98 from Next(0, 99)), and then
        /// by 1%, 2%, 3% or 4% of its value. For example, 28.0 gives theDifference 2.8, and with
        /// the .1 factor it becomes 28.28 or 27.72.
        /// </summary>
        private void UpdateMarketValues(object sender, EventArgs e) {
            // just for the sake of doing something, change the stock prices at random
            Random theRand = new Random(DateTime.Now.Millisecond);
            Dictionary<String, decimal> theStocks;

            theStocks = HttpContext.Current.Cache["StockVals"] as Dictionary<String, decimal>;

            // Results go into a new dictionary, because changing theStocks while enumerating its
            // Keys would throw.
            Dictionary<String, decimal> updatedStocks = new Dictionary<String, decimal>();

            decimal theValue, theNewValue;
            decimal theDifference;
            int theDirection;

            foreach (String aSymbol in theStocks.Keys) {
                theValue = theStocks[aSymbol];
            
                theNewValue = theValue;
                theDifference = theValue * .1M;

                theDirection = 0;

                // only some of the time does a stock move
                if (theRand.Next(0, 99) >= 80) {
                    theDirection = 1;

                    if (theRand.Next(0, 99) >= 50) {
                        theDirection = -1;
                    }

                    int theNum = theRand.Next(0, 99);
                    // Rolls 0..74 give the .1 factor, 75..89 give .2, 90..97 give .3 and 98 gives
                    // .4.
                    if (theNum < 75) {
                        theNewValue = theValue + (theDifference * theDirection * .1M);
                    } else if (theNum < 90) {
                        theNewValue = theValue + (theDifference * theDirection * .2M);
                    } else if (theNum < 98) {
                        theNewValue = theValue + (theDifference * theDirection * .3M);
                    } else {
                        theNewValue = theValue + (theDifference * theDirection * .4M);
                    }
                } else {
                    // flat is good
                    theNewValue = theValue;
                }

                updatedStocks.Add(aSymbol, theNewValue);
            }

            // Swaps in the whole updated dictionary under the same key.
            HttpContext.Current.Cache["StockVals"] = updatedStocks;
        }

        /// <summary>
        /// Setting e.Result to true selects ifElseBranchActivity1; false falls through to the fault
        /// branch.
        /// </summary>
        private void TestKnownStock(object sender, ConditionalEventArgs e) {
            // just check to make sure the stock symbol is known
            Dictionary<String, decimal> theStocks;

            theStocks = HttpContext.Current.Cache["StockVals"] as Dictionary<String, decimal>;

            e.Result = true;

            // The empty check runs first so that ContainsKey is never called with a null key,
            // which Dictionary rejects.
            if ((String.IsNullOrEmpty(Symbol)) || (! theStocks.ContainsKey(Symbol))) {
                e.Result = false;

                // This exception is what the fault activity returns to the web service caller.
                StockFault = new Exception("The desired stock ticker symbol is unknown.");
            }
        }

        /// <summary>
        /// Runs only on the branch where TestKnownStock found Symbol in the cache, so the indexer
        /// lookup finds the key.
        /// </summary>
        private void RecordStockValue(object sender, EventArgs e) {
            // look up the current value of the stock quote and go
            Dictionary<String, decimal> theStocks;

            theStocks = HttpContext.Current.Cache["StockVals"] as Dictionary<String, decimal>;

            StockValue = theStocks[Symbol];
        }

        /// <summary>
        /// Bound to the output activity's (ReturnValue), so whatever RecordStockValue stores here
        /// becomes the GetQuote result.
        /// </summary>
        public static DependencyProperty StockValueProperty = DependencyProperty.Register("StockValue", typeof(System.Decimal), typeof(GeneratorFlow.Workflow1));

        [Browsable(true)]
        [Category("Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Decimal StockValue {
            get {
                return ((decimal)(base.GetValue(Workflow1.StockValueProperty)));
            }
            set {
                base.SetValue(Workflow1.StockValueProperty, value);
            }
        }

        /// <summary>
        /// Bound to the fault activity's Fault property and set only when the symbol check fails.
        /// </summary>
        public static DependencyProperty StockFaultProperty = DependencyProperty.Register("StockFault", typeof(System.Exception), typeof(GeneratorFlow.Workflow1));

        [Browsable(true)]
        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Exception StockFault {
            get {
                return ((System.Exception)(base.GetValue(Workflow1.StockFaultProperty)));
            }
            set {
                base.SetValue(Workflow1.StockFaultProperty, value);
            }
        }
    }
}
