using System;
using System.Drawing;
using System.Windows.Forms;
using Elm;
using mshtml;
using SHDocVw;
using WebBrowser = System.Windows.Forms.WebBrowser;

namespace Payment
{
    public class BrowseMan
    {
        private WebBrowser _webBrowser;
        private SHDocVw.WebBrowser _webBrowserX;
        private IBrowseControls _browserControls;
        /// <summary>
        /// This stays false until the first DocumentCompleted.
        /// </summary>
        private bool _navigateFailed = false;
        public BrowseMan(WebBrowser webBrowser)
            : this(webBrowser, null)
        {
            
        }
        public BrowseMan(WebBrowser webBrowser, object objectForScripting)
        {
            System.Diagnostics.Trace.WriteLine("Create BrowseMan");
            _webBrowser = webBrowser;
            InitializeBrowser(objectForScripting);
        }
        /// <summary>
        /// This is the only constructor that sets _browserControls. With the other constructors,
        /// ShowBrowser and HideBrowser return at once and no blocker is used.
        /// </summary>
        public BrowseMan(IBrowseControls browserControls)
        {
            System.Diagnostics.Trace.WriteLine("Create BrowseMan");

            _browserControls = browserControls;
            _webBrowser = _browserControls.WebBrowser;
            InitializeBrowser(_browserControls.ObjectForScripting);

            

        }
        private void InitializeBrowser( object objectForScripting)
        {
            
            _webBrowser.DocumentCompleted += OnDocumentCompleted;
            _webBrowser.Navigated += OnNavigated;
            _webBrowser.Navigating += OnNavigating;
            _webBrowser.AllowWebBrowserDrop = false;
            _webBrowser.WebBrowserShortcutsEnabled = false;
            _webBrowser.ObjectForScripting = objectForScripting;

            // Development builds keep the context menu and script error dialogs for debugging.
            // Other builds hide both from users.
            if (ApplicationX.IsDevelopment())
            {
                _webBrowser.IsWebBrowserContextMenuEnabled = true;
                _webBrowser.ScriptErrorsSuppressed = false;
            }
            else
            {
                _webBrowser.IsWebBrowserContextMenuEnabled = false;
                _webBrowser.ScriptErrorsSuppressed = true;
            }
        }
        public object ObjectForScripting
        {
            get { return _webBrowser.ObjectForScripting; }
            set { _webBrowser.ObjectForScripting = value; }
        }
        public bool NavigateFailed
        {
            get { return _navigateFailed; }
        }
        public void Navigate(string url)
        {
            System.Diagnostics.Trace.WriteLine("Enter Navigate:  " + url, "BrowseMan");
            _webBrowser.Navigate(url);
        }
        /// <summary>
        /// Navigates to a resource identified by a URI. 
        /// </summary>
        /// <param name="url">Required. A URI of the resource to view. </param>
        /// <param name="targetFrameName">Optional. The target frame in which to display the resource that is associated with the url parameter. </param>
        /// <param name="postData">Optional. The data to send to the server if the HTTP POST transaction mechanism is used. 
        /// When this parameter is NULL, the HTTP GET transaction mechanism is used and any query string in the pszUrl parameter is used to pass information to the host server. 
        /// When postData is not NULL and refers to a byte array where the first  value is not 0, the HTTP POST transaction mechanism is used and the byte array is sent with the HTTP request. 
        /// When postData is not NULL and refers to a byte array where the first  value is 0, the HTTP GET transaction mechanism is used and the byte array is appended to the URL in the Uniform Resource Locator (URL). 
        /// Containers of the WebBrowser Control can implement a handler for the BeforeNavigate event to manage the HTTP transaction if the caller of Navigate provides postData containing a byte array where the first byte is not 0. 
        /// If that is not handled and the byte array begins with the "<form" tag, the HTTP POST mechanism will be used. If a byte array does not begin with "<form", the HTTP GET mechanism is used. </param>
        /// <param name="additionalHeaders">Optional. The headers to be sent to the server. </param>
        public void Navigate(string url, string targetFrameName, byte[] postData, string additionalHeaders)
        {
            System.Diagnostics.Trace.WriteLine("Enter Navigate+:  " + url, "BrowseMan");
            _webBrowser.Navigate(url, targetFrameName, postData, additionalHeaders);
        }

        public bool ClickLinkByName(string name)
        {
            bool success = false;
            System.Diagnostics.Trace.WriteLine("ClickLinkByName", "BrowseMan");

            HTMLAnchorElement link = GetAnchorByName(name);
            System.Diagnostics.Trace.WriteLine("link found = " + (link != null));
            if(link != null )
            {
                link.click();
                success = true;
            }
            return success;
        }
        private bool HasAnchorByInnerText(string text)
        {
            return (GetAnchorByInnerText(text) != null);
        }

        public bool ClickLinkByInnerText(string text)
        {
            bool success = false;
           
            // Unlike ClickLinkByName, any exception here is logged and reported as false, so
            // callers cannot tell a failed click from a missing link.
            try
            {
                System.Diagnostics.Trace.WriteLine("ClickLinkByInnerText", "BrowseMan");

                HTMLAnchorElement link = GetAnchorByInnerText(text);
                System.Diagnostics.Trace.WriteLine("link found = " + (link != null));
                if (link != null)
                {
                    link.click();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Failed trying to click link: " + ex.Message);
                
            }
            return success;
        }
        public string GetAttributeByName(string elementName, string attributeName)
        {
            System.Diagnostics.Trace.WriteLine("Enter GetAttributeByName", "BrowseMan");

            HtmlElement elm = GetHtmlElementByName(elementName);
            System.Diagnostics.Trace.WriteLine("Found element = " + (elm != null));
            if (elm != null)
            {
                return elm.GetAttribute(attributeName);
            }
            // HtmlElement.GetAttribute also returns an empty string for an absent attribute, so an
            // empty result does not show whether the element was found.
            return "";
        }

        public void Stop()
        {
            _webBrowser.Stop();
        }

        public void InvokeScript(string script )
        {
            _webBrowser.Document.InvokeScript(script);
        }
        public void InvokeScript(string script, object[] args)
        {
            _webBrowser.Document.InvokeScript(script, args);
        }

        private HtmlElement GetHtmlElementByName(string name)
        {
            HtmlElementCollection ecol = _webBrowser.Document.All.GetElementsByName(name);
            // Duplicate names only trigger the assert. The first element in the collection is
            // still returned.
            System.Diagnostics.Trace.Assert(ecol.Count <= 1, "More than one element named " + name + " found. Only one expected.");
            if (ecol.Count > 0)
            {
                return ecol[0];
            }
            return null;
        }
        private HTMLAnchorElement GetAnchorByInnerText(string text)
        {
            System.Diagnostics.Trace.WriteLine("Enter GetElementByInnerText: match " + text, "BrowseMan"); 
            HTMLAnchorElement ret = null;
            HTMLDocument doc = GetDocumentX();
            IHTMLElementCollection c  =  doc.getElementsByTagName("A");
            System.Collections.IEnumerator enm =  c.GetEnumerator();
            while (enm.MoveNext())
            {
                HTMLAnchorElement a = enm.Current as HTMLAnchorElement;
                // This is a culture-sensitive whole-string comparison, and the first anchor in
                // document order wins. A null text never matches, because CompareTo(null) on a
                // non-null string returns 1.
                if (a != null && a.innerText != null && a.innerText.CompareTo(text) == 0)
                {
                    ret = a;
                    System.Diagnostics.Trace.WriteLine("Found elements matching: " + text);
                    break;
                }
            }
            System.Diagnostics.Trace.WriteLine("Exit GetElementByInnerText", "BrowseMan");
            return ret;
        }
        private HTMLAnchorElement GetAnchorByName(string name)
        {
            // A missing element passes through as null. An element that is not an anchor makes
            // this cast throw InvalidCastException, which ClickLinkByName does not catch.
            var result = (HTMLAnchorElement)GetElementByName(name);

            System.Diagnostics.Trace.Assert(result != null, "Anchor named " + name + " not found.");

            return result;
        }
        private HTMLButtonElement GetButtonByName(string name)
        {
            var button = (HTMLButtonElement)GetElementByName(name);

            System.Diagnostics.Trace.Assert(button != null, "Button named " + name + " not found.");

            return button;
        }
        /// <summary>
        /// This looks up the element through the ActiveX document rather than the Windows Forms
        /// wrapper, so mshtml element types can be cast from it.
        /// </summary>
        private IHTMLElement GetElementByName(string name)
        {
            // The IE control exists only once the browser is in use, so it is fetched on first need.
            _webBrowserX = _webBrowserX ?? GetActiveXIntance();
            if (_webBrowserX == null)
            {
                var errMsg = "_webBrowserX not initialize";
                System.Diagnostics.Trace.WriteLine(errMsg);
                throw new InvalidOperationException(errMsg);
            }

            var doc = _webBrowserX.Document as HTMLDocument;

            System.Diagnostics.Trace.Assert(doc != null, "Failed to get document from ActiveX browser");

            var elm = doc.all.item(name, null) as IHTMLElement;

            // Trace.Assert only reports and does not throw, so callers still receive null when
            // nothing carries this name.
            System.Diagnostics.Trace.Assert(elm != null, "Element named " + name + " not found.");
            return elm;
        }
        private HTMLDocument GetDocumentX()
        {
            _webBrowserX = _webBrowserX ?? GetActiveXIntance();
            if (_webBrowserX == null)
            {
                var errMsg = "_webBrowserX not initialize";
                System.Diagnostics.Trace.WriteLine(errMsg);
                throw new InvalidOperationException(errMsg);
            }

            var doc = _webBrowserX.Document as HTMLDocument;

            System.Diagnostics.Trace.Assert(doc != null, "Unable to get ActiveX document from browser.");

            return doc;
        }
        private SHDocVw.WebBrowser GetActiveXIntance()
        {
            var ax = _webBrowser.ActiveXInstance as SHDocVw.WebBrowser;

            System.Diagnostics.Trace.Assert(ax != null, "Failed to get ActiveX browser");

            return ax;
        }
        private void ShowBrowser()
        {
            if (_browserControls == null)
            {
                return;
            }
            _browserControls.Blocker.Visible = false;
        }
        private void HideBrowser()
        {
            if (_browserControls == null)
            {
                return;
            }
             // The snapshot is taken only when the blocker is not yet showing. Navigated after
             // Navigating, or a second navigation before completion, keeps the first image rather
             // than recapturing.
             if (_browserControls.Blocker.Visible == false)
             {
                 LoadBlocker();
             }
            _browserControls.Blocker.Visible = true;
        }
        private void LoadBlocker()
        {
            _browserControls.Blocker.Image = ScreenCapture.CaptureDim(_webBrowser );
        }
        public event EventHandler DocumentCompleted;
        public event EventHandler Navigated;
        public event EventHandler Navigating;
        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The flag is set before the DocumentCompleted event is raised, so handlers can read
            // NavigateFailed for this document. It is overwritten on every completion, frames
            // included, so it reflects only the latest one.
            this._navigateFailed = AutomateBrowser.NavigateFailed(_webBrowser, e);
            // The blocker is removed on every completion, including when the navigation failed.
            ShowBrowser();
            if (DocumentCompleted != null)
            {
                DocumentCompleted(this, e);
            }
        }
        private void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Covers the browser as soon as loading starts, so the old page's snapshot hides
            // partial rendering until DocumentCompleted.
            HideBrowser();
            if (Navigating != null)
            {
                Navigating(this, e);
            }
        }
        private void OnNavigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            HideBrowser();
            if (Navigated != null)
            {
                Navigated(this, e);
            }
        }
    }
}
