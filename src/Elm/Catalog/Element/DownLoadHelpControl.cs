using System;
using System.Windows.Forms;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// The strip at the top of a catalog panel: a link to the shop where more items can be
    /// downloaded and a link to the panel's help topic.
    /// </summary>
    public class DownLoadHelpControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private LinkLabel lnkDownload;
        private LinkLabel lnkHelp;
        private string _helpTopic;
        private bool _downloadAudio = false;

        public DownLoadHelpControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The help page of the panel, such as "Scraps.htm".
        /// </summary>
        public string HelpTopic
        {
            get { return _helpTopic; }
            set { _helpTopic = value; }
        }

        /// <summary>
        /// The text of the download link; an empty text hides the link.
        /// </summary>
        public string DownloadText
        {
            get { return this.lnkDownload.Text; }
            set
            {
                this.lnkDownload.Text = value;
                this.lnkDownload.Visible = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// True when the download link leads to the audio shop rather than the scraps shop.
        /// </summary>
        public bool DownloadAudio
        {
            get { return _downloadAudio; }
            set { _downloadAudio = value; }
        }

        private void lnkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_downloadAudio)
            {
                CatalogManager.GetInstance().DownLoadAudio();
            }
            else
            {
                CatalogManager.GetInstance().DownLoadScraps();
            }
        }

        /// <summary>
        /// Opens the program's help beside the window that holds this panel.
        /// </summary>
        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            global::BraneDor.HelpSystem.GetInstance().DisplayTableContents(this.FindForm());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lnkDownload = new System.Windows.Forms.LinkLabel();
            this.lnkHelp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lnkDownload
            // 
            this.lnkDownload.AutoSize = true;
            this.lnkDownload.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkDownload.Location = new System.Drawing.Point(0, 0);
            this.lnkDownload.Name = "lnkDownload";
            this.lnkDownload.Padding = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.lnkDownload.TabIndex = 0;
            this.lnkDownload.TabStop = true;
            this.lnkDownload.Text = "Download Scraps";
            this.lnkDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDownload_LinkClicked);
            // 
            // lnkHelp
            // 
            this.lnkHelp.AutoSize = true;
            this.lnkHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Padding = new System.Windows.Forms.Padding(0, 5, 3, 0);
            this.lnkHelp.TabIndex = 1;
            this.lnkHelp.TabStop = true;
            this.lnkHelp.Text = "Help";
            this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
            // 
            // DownLoadHelpControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkHelp);
            this.Controls.Add(this.lnkDownload);
            this.Name = "DownLoadHelpControl";
            this.Size = new System.Drawing.Size(197, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
