/*
 * Shows a web catalog in a modal dialog and lets that page drive file downloads through a hosted
 * browser. A static launcher builds ScrapsDialog, gives the URL and an IDownloader to the embedded
 * ScrapsControl, starts navigation, and then blocks in ShowDialog. ScrapsControl is the page's
 * scripting object, so page script calls ReadyFromBrowser to start a download and
 * ButtonFromBrowser to cancel or leave. Downloader progress is pushed back into the page by
 * calling its script functions. When the work ends, ScrapsControl raises Done and the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SHDocVw;
using mshtml;
using Utility;

namespace Payment
{
    /// <summary>
    /// Modal host window whose only outward action is closing, either from the Exit link or when
    /// the embedded control raises Done.
    /// </summary>
    public class ScrapsDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private static IDownloader _downloader  = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.LinkLabel btnExit;
        private ScrapsControl _scrapsControl;

        private ScrapsDialog()
        {
            InitializeComponent();
        }

        public static void LaunchCatalog( IDownloader downloader, System.Drawing.Rectangle rect, Form owner)
        {
            ScrapsDialog.Launch( downloader, NetConf.Instance.CatalogURL, rect, owner);
        }

        public static void LaunchScrapsCatalog(IDownloader downloader, System.Drawing.Rectangle rect, Form owner)
        {
            ScrapsDialog.Launch(downloader, NetConf.Instance.ScrapsCatalogURL, rect, owner);
        }

        public static void LaunchAudioCatalog(IDownloader downloader, System.Drawing.Rectangle rect, Form owner)
        {
            ScrapsDialog.Launch(downloader, NetConf.Instance.AudioCatalogURL, rect, owner);
        }
    
        /// <summary>
        /// Navigation starts before ShowDialog because ShowDialog blocks until the dialog closes.
        /// The URL must be set before Launch reads it, and the downloader must be set before page
        /// script calls ReadyFromBrowser.
        /// </summary>
        public static void Launch( IDownloader downloader, String url, System.Drawing.Rectangle rect, Form owner)
        {
            ScrapsDialog dialog = new ScrapsDialog();
            dialog._scrapsControl.URL = url;
            dialog._scrapsControl.Downloader = downloader;

			dialog.InitializeDialogAndLaunchBrowser(rect, owner);

            dialog.ShowDialog(owner);
        }

        private void InitializeDialogAndLaunchBrowser(System.Drawing.Rectangle rect, Form owner)
        {
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Bounds = rect;

            // Done is how the control ends the dialog: it fires on download completion, on an
            // empty file list, on a failure to start, and on an exit after cancel.
            _scrapsControl.Done += new EventHandler(OnDoneFromBrowser);
            _scrapsControl.Launch();		
        }

        private void OnDoneFromBrowser(object sender, EventArgs e)
        {
            Close();
        }

        private void OnExitButtonClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null ) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnExit = new System.Windows.Forms.LinkLabel();
            this._scrapsControl = new Payment.ScrapsControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnExit);
            this.splitContainer1.Panel1.UseWaitCursor = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._scrapsControl);
            this.splitContainer1.Panel2.UseWaitCursor = true;
            this.splitContainer1.Size = new System.Drawing.Size(684, 603);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.UseWaitCursor = true;
            // 
            // btnExit
            // 
            this.btnExit.AutoSize = true;
            this.btnExit.Location = new System.Drawing.Point(3, 9);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(24, 13);
            this.btnExit.TabIndex = 0;
            this.btnExit.TabStop = true;
            this.btnExit.Text = "Exit";
            this.btnExit.UseWaitCursor = true;
            this.btnExit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnExitButtonClick);
            // 
            // _scrapsControl
            // 
            this._scrapsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrapsControl.Location = new System.Drawing.Point(0, 0);
            this._scrapsControl.Name = "_scrapsControl";
            this._scrapsControl.Size = new System.Drawing.Size(684, 577);
            this._scrapsControl.TabIndex = 0;
            this._scrapsControl.URL = "http://catalog.example/catalog/catalog.htm";
            this._scrapsControl.UseWaitCursor = true;
            // 
            // ScrapsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 603);
            this.Controls.Add(this.splitContainer1);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScrapsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Easy Made Memories - Scraps Download";
            this.UseWaitCursor = true;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// ComVisible is needed because the control is set as the browser's ObjectForScripting, so page
    /// script can call its public methods such as ReadyFromBrowser and ButtonFromBrowser.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class ScrapsControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser _webBrowser;

        private string _URL;

        private string[]    _downloadFiles;
        /// <summary>
        /// Set both on real completion and on cancel. Once true, progress events are ignored and
        /// the page's button exits instead of cancelling.
        /// </summary>
        private bool        _downloadComplete = false;

        private bool _connected = true;

        /// <summary>
        /// Resolved against the program's base directory rather than fetched from the web.
        /// </summary>
        private const string NOT_CONNECTED_PAGE = "NotConnected.htm";

        private IDownloader _downloader = null;
        private BrowseMan _browseMan;

        public event System.EventHandler Done = null;
        
        public ScrapsControl()
        {
            InitializeComponent();
            InitializeBrowser();
        }

        #region public properties

        public IDownloader Downloader
        {
            set
            {
                _downloader = value;
            }
        }

        public String URL
        {
            get
            {
                return _URL;
            }
            set
            {
                _URL = value;
            }
        }

        #endregion

        /// <summary>
        /// Resets the completion flag so a relaunch starts fresh, then navigates to URL when
        /// NetConf reports a connection. A throwing or skipped navigation shows the local
        /// not-connected page instead.
        /// </summary>
        public void Launch()
        {
            Trace.WriteLine("Enter Launch", "ScrapsControl");

            _downloadComplete = false;
            _webBrowser.Visible = true;

            _connected = true;

            if (NetConf.IsConnectionActive())
            {
                try
                {
                    Trace.WriteLine("Connected/Navigate");
                    _webBrowser.Navigate(URL);
                }
                catch
                {
                    Trace.WriteLine("Failed to navigate.");
                    LaunchNotConnectedPage();
                }
            }
            else
            {
                Trace.WriteLine("Connection not active.");
                LaunchNotConnectedPage();
            }

            Trace.WriteLine("Exit Launch", "ScrapsControl");
        }

        /// <summary>
        /// Called from page script once the page is ready. The shipper text is found in the loaded
        /// page through BrowseMan, and a missing shipper gives an empty list, which LaunchDownload
        /// treats as nothing to do. Any exception in this chain is reported and ends the dialog.
        /// </summary>
        public void ReadyFromBrowser()
        {
            try
            {
                Trace.WriteLine("Enter: ReadyFromBrowser(1)", "ScrapsControl");
                string shipper = DataFinder.FindShipper(_browseMan);
                Trace.WriteLine("Past ReadyFromBrowser", "ScrapsControl");
                if (string.IsNullOrEmpty(shipper))
                {
                    Trace.WriteLine("No shipper found");
                    _downloadFiles = new string[0];
                }
                else
                {
                    ShipperReader reader = new ShipperReader(shipper);
                    _downloadFiles = reader.GetDownloadFiles();
                    Trace.WriteLine("Found shipper w/" + _downloadFiles.Length + " files to download.");
                }

                Trace.WriteLine("Launching download");
                LaunchDownload();
                Trace.WriteLine("Exit: ReadyFromBrowser", "ScrapsControl");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                // Nothing is downloading, so the user is told and the dialog ends.
                StockDialog.ShowError("The download could not be started:\n" + ex.Message);
                OnExitRequest();
            }
        }

        /// <summary>
        /// Handler for the page's single button: before completion it cancels, and after completion
        /// or cancel it exits. So a second press after a cancel closes the dialog.
        /// </summary>
        public void ButtonFromBrowser()
        {
            Trace.WriteLine("Enter ButtonFromBrowser", "ScrapsControl");
            if (_downloadComplete)
            {
                Trace.WriteLine("Download complete, Request Exit");
                this.OnExitRequest();
            }
            else
            {
                Trace.WriteLine("Download NOT complete, Request cancel");
                this.OnCancelRequest();
            }
            Trace.WriteLine("Exit ButtonFromBrowser", "ScrapsControl");
        }

        // Inner methods
        private void LaunchNotConnectedPage()
        {
            // The page ships beside the program, as the web services can't be reached.
            _webBrowser.Navigate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NOT_CONNECTED_PAGE));
        }

        /// <summary>
        /// Runs from the constructor, so the scripting object and a default catalog URL exist
        /// before any Launch. The static launchers then overwrite URL.
        /// </summary>
        private void InitializeBrowser()
        {
            // DataFinder later reads the shipper from the page through this wrapper.
            _browseMan = new BrowseMan(_webBrowser);
            _browseMan.DocumentCompleted +=new EventHandler(OnDocumentCompleted);
            _webBrowser.ObjectForScripting = this;

            _URL = NetConf.Instance.ScrapsCatalogURL;
        }

        private bool ConnectionFailed()
        {
            return false;
        }

        /// <summary>
        /// Expects _downloadFiles from ReadyFromBrowser and _downloader from the Downloader
        /// property. The page is switched to its download state before subscribing and starting, so
        /// it is ready when the first progress event arrives.
        /// </summary>
        private void LaunchDownload()
        {
            if (_downloadFiles.Length == 0)
            {
                OnExitRequest();
            }
            else
            {
                SetDownloadStart();
                _downloader.DownloadProgress += new EventHandler(OnDownloadProgress);
                _downloader.StartDownLoad(_downloadFiles);
            }
        }

        void  OnDocumentCompleted(object sender, EventArgs e)
        {
            Trace.WriteLine("Enter OnDocumentCompleted", "Scraps Control");

            if ( ConnectionFailed())
            {
                _connected = false;
            }
            else
            {
                _connected = true;
            }

            Trace.WriteLine("Connection = " + _connected);

            Trace.WriteLine("Exit OnDocumentCompleted", "Scraps Control");
        }

        /// <summary>
        /// Returns at once after completion or cancel, so late events from the downloader neither
        /// update the page nor raise Done a second time.
        /// </summary>
        public void OnDownloadProgress(object sender, EventArgs progressArgs)
        {
            if (_downloadComplete)
            {
                return;
            }

            ProgressArgs pa = progressArgs as ProgressArgs;

            // A Done report takes priority over the state. Otherwise only Downloading and
            // Installing update the page, and other states do nothing.
            if (pa.Done)
            {
                OnDownloadComplete(sender, pa);
            }
            else
            {
				switch (pa.State)
				{
					case ProgressArgs.CurrentState.Downloading:
						string total = FormatByteSize(pa.TotalBytes);
						string transfered = FormatByteSize(pa.TransferedBytes);

						SetDownloadProgress(pa.Percent.ToString(), total, transfered);
						break;

					case ProgressArgs.CurrentState.Installing:
						SetInstallProgress(pa.Percent.ToString());
						break;
				}
            }
        }

        /// <summary>
        /// Uses the largest unit the size strictly exceeds. For example, 1,572,864 gives 1.50 MB
        /// and 2,048 gives 2.00 KB. Exactly 1,024 is not above kilo, so it prints 1024 with no
        /// unit, and exactly 1,048,576 prints 1024.00 KB.
        /// </summary>
        private String FormatByteSize(int size)
        {
            String message = "";

            float mega = 1048576.0f;

            float kilo = 1024;

            if (size > mega)
            {
                message = String.Format("{0:F2} MB", size / mega);
            }
            else if (size > kilo)
            {
                message = String.Format("{0:F2} KB", size / kilo);
            }
            else
            {
                message = "" + size;
            }
            return message;
        }

        /// <summary>
        /// Marks completion first so progress events arriving afterwards are dropped, then ends the
        /// dialog through OnExitRequest.
        /// </summary>
        public void OnDownloadComplete(Object sender, EventArgs args)
        {
            _downloadComplete = true;
            OnExitRequest();
            Trace.WriteLine("OnDownloadComplete: Download complete", "ScrapsControl");            
        }

        public void OnCancelFromBrowser()
        {
        }

        /// <summary>
        /// Keeps the dialog open: the page shows the cancel text and its button reads Done. Because
        /// _downloadComplete is now true, the next ButtonFromBrowser call exits.
        /// </summary>
        public void OnCancelRequest()
        {
            Trace.WriteLine("Enter OnCancelRequest", "ScrapsControl");            

            _downloader.Cancel();

            SetProgressText("Download Canceled");
            this._downloadComplete = true;
            SetButtonText("Done");

            Trace.WriteLine("Exit OnCancelRequest", "ScrapsControl");
        }

        /// <summary>
        /// Hides and stops the browser before raising Done, so page activity halts before
        /// ScrapsDialog closes in response.
        /// </summary>
        public void OnExitRequest()
        {
            _webBrowser.Visible = false;
            _webBrowser.Stop();
            
            if ( Done != null )
            {
                Done(this, new System.EventArgs());
            }        
        }
        
        // Call this method to show a message in the browser control
        private void SetProgressText( String message )
        {
            // InvokeScript passes the array items to the named page function as its arguments, in
            // order.
            Object[] argArray = new Object[1];
            argArray[0] = message;

            _webBrowser.Document.InvokeScript("SetProgressText", argArray);            
        }
        
        /// <summary>
        /// These helpers call page functions by name, so they need a loaded Document that defines
        /// those functions.
        /// </summary>
        private void SetDownloadStart()
        {
            _webBrowser.Document.InvokeScript("SetDownloadStart");
        }

        private void SetButtonText(String message)
        {
            Object[] argArray = new Object[1];
            argArray[0] = message;

            _webBrowser.Document.InvokeScript("SetButtonText", argArray);
        }

        private void DownloadComplete()
        {
            _webBrowser.Document.InvokeScript("DownloadComplete");
        }

        /// <summary>
        /// The page function receives percent, total and transferred in that order, with the sizes
        /// already formatted by FormatByteSize.
        /// </summary>
        private void SetDownloadProgress(String percent, String total, String transfered)
        {
            Object[] argArray = new Object[3];
            argArray[0] = percent;
            argArray[1] = total;
            argArray[2] = transfered;

            _webBrowser.Document.InvokeScript("SetDownloadProgress", argArray);
        }

        private void SetInstallProgress(String percent)
        {
            Object[] argArray = new Object[1];
            argArray[0] = percent;

            _webBrowser.Document.InvokeScript("SetInstallProgress", argArray);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.Size = new System.Drawing.Size(150, 150);
            this._webBrowser.TabIndex = 0;
            // 
            // ScrapsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._webBrowser);
            this.Name = "ScrapsControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
