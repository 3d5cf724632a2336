/*
 * Calls the stock quote web service over HTTP, both as a form post to its GetQuote operation and
 * as a SOAP envelope, and checks the quotes and faults it returns. Post returns the response body,
 * or an error response's body prefixed with "fault: ", so tests assert on faults as text. Quote
 * pulls the decimal out of a form-post reply. The tests check quotes against set prices for three
 * symbols, faults for unknown symbols, and the size of each move between successive quotes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The stock quote workflow web service, through nginx and fastcgi-mono-server4 on 127.0.0.1:8007.</summary>
    public class StockQuoteTests
    {
        const string Service = "http://127.0.0.1:8007/Workflow1_WebService.asmx";
        const string Unknown = "The desired stock ticker symbol is unknown.";

        static string Post(string url, string body, string contentType, string soapAction = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            request.Timeout = 120000;
            if (soapAction != null)
                request.Headers.Add("SOAPAction", soapAction);
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException e) when (e.Response != null)
            {
                using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
                    return "fault: " + reader.ReadToEnd();
            }
        }

        static string GetQuote(string symbol)
        {
            // The symbol is sent without URL encoding; the symbols used are plain letters or
            // empty.
            return Post(Service + "/GetQuote", "symbol=" + symbol, "application/x-www-form-urlencoded");
        }

        static decimal Quote(string symbol)
        {
            string answer = GetQuote(symbol);
            Match value = Regex.Match(answer, @"<decimal xmlns=""http://tempuri.org/"">([\d.]+)</decimal>");
            Assert.True(value.Success, answer);
            // InvariantCulture always reads the dot as the decimal point, whatever the test
            // machine's culture.
            return decimal.Parse(value.Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void QuotesStartNearTheirPrices()
        {
            // Each quote must lie within 20% of its price; for 28 that is 22.4 to 33.6.
            Assert.InRange(Quote("CONT"), 28 * 0.8m, 28 * 1.2m);
            Assert.InRange(Quote("LITW"), 22 * 0.8m, 22 * 1.2m);
            Assert.InRange(Quote("TSPT"), 24 * 0.8m, 24 * 1.2m);
        }

        [Fact]
        public void AnUnknownOrEmptySymbolFaults()
        {
            Assert.Contains("fault: System.Exception: " + Unknown, GetQuote("XYZ"));
            // An empty symbol draws the same fault as an unknown one.
            Assert.Contains("fault: System.Exception: " + Unknown, GetQuote(""));
        }

        [Fact]
        public void SoapCallsAnswerTheSameWay()
        {
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + "<soap:Body><GetQuote xmlns=\"http://tempuri.org/\"><symbol>{0}</symbol></GetQuote></soap:Body></soap:Envelope>";
            // The SOAPAction header names the operation and is sent in quotes.
            string quote = Post(Service, string.Format(envelope, "TSPT"), "text/xml; charset=utf-8", "\"http://tempuri.org/GetQuote\"");
            Assert.Matches(@"<GetQuoteResult>2\d\.\d+</GetQuoteResult>", quote);
            string fault = Post(Service, string.Format(envelope, "XYZ"), "text/xml; charset=utf-8", "\"http://tempuri.org/GetQuote\"");
            Assert.Contains("<soap:Fault>", fault);
            Assert.Contains(Unknown, fault);
        }

        [Fact]
        public void EachQuoteMovesAtMostFourPercentFromTheLast()
        {
            decimal last = Quote("CONT");
            for (int i = 0; i < 10; i++)
            {
                decimal quote = Quote("CONT");
                // Each quote is bounded by the one before, not by the first, over ten steps.
                Assert.InRange(quote, last * 0.96m, last * 1.04m);
                last = quote;
            }
        }
    }
}
