/*
 * Pulls values from a loaded payment page: the shipper text through BrowseMan, and the
 * TransactionId and ReturnDataHiddenField inputs by scanning every input tag for a matching name
 * attribute. The two input lookups return string.Empty when nothing matches or when anything
 * throws, and they log the exception message. FinfFailure repeats AutomateBrowser's title checks
 * for error pages but has no file URL test, so a file URL alone never counts as a failure here.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Payment
{
    public class DataFinder
    {
        //...........................................................
        public static string FindShipper(BrowseMan webBrowser)
        {
            Trace.WriteLine("Enter FindShipper", "DataFinder");

            // A null browser is logged as an error and then rejected with ArgumentException.
            if( webBrowser == null ) {
                Trace.TraceError("Argument webBrowser == null");
                throw new ArgumentException("webBrowser");
            }

            // Passes the name "Shipper" and the attribute "value" to GetAttributeByName and
            // returns its result unchanged.
            string shipper = webBrowser.GetAttributeByName("Shipper", "value");

            // Logs only whether the shipper text is non-empty, not the text itself.
            Trace.WriteLine("Found shipper = " + ( !string.IsNullOrEmpty(shipper) ));
 
            Trace.WriteLine("Exit FindShipper", "DataFinder");
            return shipper;
        }


        //...........................................................
        public static string FindTransactionId(System.Windows.Forms.WebBrowser webBrowser)
        {
            string targetName = "TransactionId";
            string result = string.Empty;

            try
            {

                // Retrieve a collection of all of the inputs in the document.
                HtmlElementCollection elements =
                    webBrowser.Document.GetElementsByTagName("input");

                // Find the target input based on the "Name" parameter
                // and get its "value" attribute.
                foreach( HtmlElement element in elements )
                {
                    string name = element.GetAttribute("name");
                    // There is no break here, so each matching input overwrites result and the
                    // last one in document order is returned.
                    if( name != null && name.CompareTo(targetName) == 0 )
                    {
                        result = element.GetAttribute("value");
                    }
                }
            }
            catch(Exception e)
            {
                // A null Document or any failure during the scan lands here and leaves result
                // empty.
                Trace.WriteLine("Failed FindTransactionId ex=" + e.Message);
            }

            return result;
        }


        //...........................................................
        public static string FindTransactionMessage(System.Windows.Forms.WebBrowser webBrowser)
        {

            string targetName = "ReturnDataHiddenField";
            string result = string.Empty;

            try
            {

                // Retrieve a collection of all of the inputs in the document.
                HtmlElementCollection elements =
                    webBrowser.Document.GetElementsByTagName("input");

                // Find the target input based on the "Name" parameter
                // and get its "value" attribute.
                foreach( HtmlElement element in elements )
                {
                    string name = element.GetAttribute("name");
                    if( name != null && name.CompareTo(targetName) == 0 )
                    {
                        result = element.GetAttribute("value");
                        // Unlike FindTransactionId, this stops at the first matching input.
                        break;
                    }
                }
            }
            catch(Exception e)
            {
                Trace.WriteLine("Failed FindTransactionMessage ex=" + e.Message);
            }

            return result;
        }


        //...........................................................
        public static bool FinfFailure(WebBrowser browser)
        {
            // Returns true when the page title is one of the error titles checked below; the
            // comparisons are exact, except that "The page cannot" is a prefix.
            return FoundPageError(browser);
        }


        //...........................................................
        private static bool FoundPageError(WebBrowser browser)
        {
            return FoundNoPageToDisplay(browser)        ||
                   FoundCannotFindServer(browser)       ||
                   FoundPageCannotBeDisplayed(browser);
        }

        //...........................................................
        private static bool FoundNoPageToDisplay(WebBrowser browser)
        {
            // Reads browser.Document.Title, so it needs a browser with a loaded document.
            return browser.Document.Title.CompareTo("No page to display") == 0;
        }

        //...........................................................
        private static bool FoundPageCannotBeDisplayed(WebBrowser browser)
        {
            return browser.Document.Title.StartsWith("The page cannot");
        }

        //...........................................................
        private static bool FoundCannotFindServer(WebBrowser browser)
        {
            return browser.Document.Title.CompareTo("Cannot find server") == 0;
        }
    }
}
