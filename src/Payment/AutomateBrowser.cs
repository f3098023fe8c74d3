/*
 * Drives a WinForms WebBrowser page by finding elements in an HtmlDocument and acting on them:
 * filling inputs, clicking buttons and locating links or inputs. Each operation is a static method
 * that takes the document, and the instance methods forward the document given to the constructor.
 * Lookups unwrap the HtmlElement into its MSHTML COM class through DomElement. NavigateFailed
 * judges a finished navigation by its URL and the page title.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using mshtml;

namespace Payment
{
    public class AutomateBrowser
    {
        /// <summary>
        /// Set once by the constructor and used by every instance method.
        /// </summary>
        private HtmlDocument _document;

        public AutomateBrowser(HtmlDocument document)
        {
            _document = document;
        }

        public HTMLInputElementClass FindInputById(string id)
        {
            return FindInputById(_document, id);
        }

        public bool FillTextBoxById(string id, string text)
        {
            return FillTextBoxById(_document, id, text);
        }

        public HTMLAnchorElementClass FindLinkByAnchorText(string linkText)
        {
            return FindLinkByAnchorText(_document, linkText);
        }

        public static bool NavigateFailed(WebBrowser browser, WebBrowserDocumentCompletedEventArgs e)
        {
            // A file URL returns true without reading the page title; otherwise the result is true
            // when the title matches one of the error titles checked below.
            return e.Url.IsFile || FoundPageError(browser);
        }

        private static bool FoundPageError(WebBrowser browser)
        {
            return FoundNoPageToDisplay(browser)    ||
                FoundCannotFindServer(browser)      ||
                FoundPageCannotBeDisplayed(browser); 
        }

        private static bool FoundNoPageToDisplay(WebBrowser browser)
        {
            return browser.Document.Title.CompareTo("No page to display") == 0;
        }

        private static bool FoundPageCannotBeDisplayed(WebBrowser browser)
        {
            // Any title that begins with "The page cannot" counts as an error, while the other two
            // titles must match exactly under a culture-sensitive CompareTo.
            return browser.Document.Title.StartsWith("The page cannot");
        }

        private static bool FoundCannotFindServer(WebBrowser browser)
        {
            return browser.Document.Title.CompareTo("Cannot find server") == 0;
        }

        public static string TypeName(object sender)
        {
            // Returns the full type name of sender's runtime type, namespace included.
            return sender.GetType().ToString();
        }

        public bool ClickButtonByName(string name)
        {
            Trace.WriteLine("Enter ClickButtonByName(name)", "AutomateBrowser");
            return ClickButtonByName(_document, name);
        }

        public static bool ClickButtonByName(HtmlDocument document, string name)
        {
            bool result = false;
            Trace.WriteLine("Enter ClickButtonByName(document,name)", "AutomateBrowser");
            // Flushing pushes the entry out to the trace listeners before the COM calls below run.
            Trace.Flush();

            // result becomes true only after click returns; a throw from the lookup or from click
            // is logged and yields false.
            try
            {
                // The button is looked up by id, not by its name attribute, because this goes
                // through FindInputById.
                HTMLInputElementClass element = FindInputById(document, name);
                if( element != null )
                {
                    element.click();
                    result = true;
                }
                Trace.WriteLineIf(element == null, "Couldn't find button to click");
            }
            catch(Exception e)
            {
                Trace.WriteLine("Exception in ClickButtonByName = " + e.Message);
            }

            Trace.WriteLine("Exit ClickButtonByName", "AutomateBrowser");

            return result;
        }

        public static bool FillTextBoxById(HtmlDocument document, string id, string text)
        {
            bool result = false;
            HtmlElement element = document.GetElementById(id);
            if( element != null )
            {
                // Writes the text both as InnerText and as the value attribute, and returns true
                // whenever an element with the id exists, without checking either write.
                element.InnerText = text;
                element.SetAttribute("value", text);
                result = true;
            }

            return result;
        }

        public static HTMLInputElementClass FindInputById(HtmlDocument document, string id)
        {
            Trace.WriteLine("Enter FindInputById", "AutomateBrowser");
            Trace.Flush();

            HTMLInputElementClass result = null;

            HtmlElement element = document.GetElementById(id);
            if( element != null )
            {
                try
                {
                    // The cast throws when the element is not an input, such as a div with that
                    // id, and the catch turns that into null.
                    result = (HTMLInputElementClass)element.DomElement;
                }
                catch
                {
                    result = null;
                }
            }

            Trace.WriteLine("Exit FindInputById, found=" + (result != null), "AutomateBrowser");
            Trace.Flush();
            return result;
        }

        public static HTMLAnchorElementClass FindLinkByAnchorText(HtmlDocument document, string linkText)
        {
            HTMLAnchorElementClass result = null;

            // Retrieve a collection of all of the anchors in the document.
            HtmlElementCollection elements = document.GetElementsByTagName("a");

            // Find the target anchor based on its text.
            foreach( HtmlElement element in elements )
            {
                string name = element.InnerText;
                // Matches the first anchor whose whole InnerText equals linkText exactly, case
                // included; anchors with no text are skipped.
                if( name != null && name.CompareTo(linkText) == 0 )
                {
                    result = (HTMLAnchorElementClass)element.DomElement;
                    break;
                }
            }

            return result;
        }

         /// <summary>
         /// Matches on the name attribute of input tags only and returns the HtmlElement itself,
         /// not its COM class; returns null when no input matches.
         /// </summary>
         public static HtmlElement FindInputByName(HtmlDocument document, string name)
        {
            Trace.WriteLine("Enter FindInputByName Looking for=" + name, "AutomateBrowser");
            HtmlElement result = null;

            // Retrieve a collection of all of the inputs in the document.
            HtmlElementCollection elements = document.GetElementsByTagName("input");
            Trace.WriteLine("Found " + elements.Count + " elements");

            // Find the target input based on the "Name" parameter.
            foreach( HtmlElement element in elements )
            {
                string elemName = element.GetAttribute("name");
                string message = "  Name=";
                if( !String.IsNullOrEmpty(elemName) )
                {
                    message += elemName;
                }

                // Logs each input's name, or just "  Name=" when it has none, to trace what the
                // page offers.
                Trace.WriteLine(message);

                if( elemName != null && elemName.CompareTo(name) == 0 )
                {
                    Trace.WriteLine("Found  " + name);
                    result = element;
                    break;
                }
            }

            Trace.WriteLine("Exit FindInputByName", "AutomateBrowser");
            return result;
        }
    }
}
