/*
 * Builds a side panel for one kind of the user's own media, fixed by LoadType at construction: the
 * kind sets the instruction text, whether the download link goes to the audio shop, and which
 * importer LoadPictures runs. The caller sets Catalog to a subcategory. LoadPictures imports into
 * that subcategory, and RefreshControl reloads the list from it through the catalog manager.
 * FlushControl empties the list to free memory. Activating a thumbnail passes its element to the
 * commander as an "AddNewElement" command.
 */
using System;
using System.Windows.Forms;
using Elm.Catalog.Core;
using Elm.Draw;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// The panel of the user's own photos, videos or audio clips: one subcategory shown as
    /// thumbnails. LoadPictures imports files of its kind into that subcategory, and activating
    /// an item adds its element to the page through the commander.
    /// </summary>
    public class PhotoControl : UserControl
    {
        public enum LoadType { Photo, Video, Audio };

        # region private variables
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private FlowLayoutPanel flowLayoutPanel1;
        private DownLoadHelpControl downLoadHelpControl1;
        private Label lblInstruction;
        private ElementListViewCatalogControl lstCatalog;
        private LoadType _loadType;
        private ICommander _commander;
        private Catalog<IElm> _catalog;
        #endregion

        public PhotoControl(LoadType loadType, ICommander commander)
        {
            InitializeComponent();
            _loadType = loadType;
            _commander = commander;

            // Only audio clips can be bought; the user's photos and videos come from the disk.
            this.downLoadHelpControl1.DownloadAudio = (loadType == LoadType.Audio);
            // An empty text hides the download link until the owner sets DownloadText.
            this.downLoadHelpControl1.DownloadText = "";

            if (loadType == LoadType.Photo)
            {
                this.lblInstruction.Text = "Load your photos with File > Load Photos.\nDouble click or drag item to page.";
            }
            else if (loadType == LoadType.Video)
            {
                this.lblInstruction.Text = "Load your videos with File > Load Videos.\nDouble click or drag item to page.";
            }
            else
            {
                this.lblInstruction.Text = "Load your audio with File > Load Audio Clips.\nDouble click or drag item to page.";
            }

            // A double click or Enter on a thumbnail reaches Trigger_Activate through the list's
            // trigger.
            this.lstCatalog.Trigger.Activate += new CatalogTrigger<IElm>.HandleActivate(Trigger_Activate);
        }

        #region Properties

        public string HelpTopic
        {
            set { this.downLoadHelpControl1.HelpTopic = value; }
        }

        public string DownloadText
        {
            set { this.downLoadHelpControl1.DownloadText = value; }
        }

        /// <summary>
        /// The subcategory the files are loaded into and shown from.
        /// </summary>
        public Catalog<IElm> Catalog
        {
            get { return _catalog; }
            // Setting the catalog does not reload the list; only RefreshControl, or a successful
            // LoadPictures on a panel that is showing, does.
            set { _catalog = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Lets the user choose files of this panel's kind and imports them into the catalog and
        /// the database. True when the import ran to its end.
        /// </summary>
        public bool LoadPictures()
        {
            LoadImageFiles.LoadType fileType;
            // Each panel kind maps to the importer kind of the same name.
            if (_loadType == LoadType.Photo)
            {
                fileType = LoadImageFiles.LoadType.Photo;
            }
            else if (_loadType == LoadType.Video)
            {
                fileType = LoadImageFiles.LoadType.Video;
            }
            else
            {
                fileType = LoadImageFiles.LoadType.Audio;
            }

            LoadImageFiles loader = new LoadImageFiles(fileType);
            // The as cast passes null to the loader when Catalog is not an ElmSubCategory.
            bool rc = loader.Execute(_catalog as ElmSubCategory);

            // A panel on show is reloaded at once; one that is not is reloaded when it is shown.
            if (rc && this.lstCatalog.Catalog != null)
            {
                RefreshControl();
            }
            return rc;
        }

        public void RefreshControl()
        {
            // The subcategory is reloaded through the catalog manager on every call, instead of
            // the list reusing _catalog directly.
            ElmSubCategory sub = _catalog as ElmSubCategory;
            CatalogManager cm = CatalogManager.GetInstance();
            this.lstCatalog.Catalog = cm.LoadSubCat(sub);
        }

        public void FlushControl()
        {
            // After a flush the list holds no catalog, so LoadPictures leaves the reload to the
            // next RefreshControl.
            this.lstCatalog.FlushControl();
        }

        #endregion

        #region event handlers

        private void Trigger_Activate(object sender, CatalogTriggerArgs<IElm> args)
        {
            IElm element = args.CatalogItem.Element;
            // The panel never changes the page itself; the commander's "AddNewElement" command
            // places the element.
            _commander.Execute("AddNewElement", element);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The top split panel is fixed at 80 pixels for the link strip and the instruction text,
        /// and the thumbnail list fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.downLoadHelpControl1 = new Elm.Catalog.Element.DownLoadHelpControl();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.lstCatalog = new Elm.Catalog.Element.ElementListViewCatalogControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lstCatalog);
            this.splitContainer1.Size = new System.Drawing.Size(208, 800);
            this.splitContainer1.SplitterDistance = 80;
            this.splitContainer1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.downLoadHelpControl1);
            this.flowLayoutPanel1.Controls.Add(this.lblInstruction);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(208, 80);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // downLoadHelpControl1
            // 
            this.downLoadHelpControl1.HelpTopic = null;
            this.downLoadHelpControl1.Location = new System.Drawing.Point(3, 3);
            this.downLoadHelpControl1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.downLoadHelpControl1.Name = "downLoadHelpControl1";
            this.downLoadHelpControl1.Size = new System.Drawing.Size(197, 23);
            this.downLoadHelpControl1.TabIndex = 0;
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Location = new System.Drawing.Point(6, 32);
            this.lblInstruction.Margin = new System.Windows.Forms.Padding(6, 6, 3, 0);
            this.lblInstruction.MaximumSize = new System.Drawing.Size(194, 0);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(194, 26);
            this.lblInstruction.TabIndex = 1;
            this.lblInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstCatalog
            // 
            this.lstCatalog.Catalog = null;
            this.lstCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstCatalog.Location = new System.Drawing.Point(0, 0);
            this.lstCatalog.Margin = new System.Windows.Forms.Padding(0);
            this.lstCatalog.Name = "lstCatalog";
            this.lstCatalog.Padding = new System.Windows.Forms.Padding(4);
            this.lstCatalog.Size = new System.Drawing.Size(208, 716);
            this.lstCatalog.TabIndex = 0;
            // 
            // PhotoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PhotoControl";
            this.Size = new System.Drawing.Size(208, 800);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
