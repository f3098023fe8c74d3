/*
 * Hosts a catalog browser: a header with a help-download control, two instruction labels and a
 * sub-category drop-down, above a list view that shows the chosen catalog. Callers add catalogs
 * with AddCatalog and then call InitComplete. Until InitComplete runs, drop-down selection changes
 * are ignored. After that, picking an entry in the drop-down runs RefreshControl, which reloads
 * that sub-category through the CatalogManager singleton and puts the result in the list view.
 * With exactly one catalog, InitComplete hides the drop-down and resizes the header instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Elm.Utility;
using Elm.Draw;
using Elm.Catalog.Element;

namespace Elm.Catalog.Core
{
    public class ElementCatalogPanelControl : UserControl
    {

        # region private variables
        /// <summary>
        /// Catalogs are kept in the order they were added; the drop-down is bound to an array copy
        /// of this list, so a drop-down index is also an index here.
        /// </summary>
        private System.Collections.Generic.List<Catalog<IElm>> _list = new List<Catalog<IElm>>();
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private string _title;
        private ElementListViewCatalogControl lstCatalog;
        private FlowLayoutPanel flowLayoutPanel1;
        private Spacer spacer2;
        private Label lblInstruction1;
        private ComboBox lstSubCategory;
        /// <summary>
        /// -1 means no catalog is selected, and Catalog then returns null.
        /// </summary>
        private int _selectedCatalogIndex = -1;
        private Label lblInstruction2;
        private DownLoadHelpControl downLoadHelpControl1;
        private bool _initComplete = false;
        #endregion

        public ElementCatalogPanelControl()
        {
            InitializeComponent();
            this.lstSubCategory.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #region Properties

        public string HelpTopic
        {
            set
            {
                this.downLoadHelpControl1.HelpTopic = value;
            } 
        }

        /// <summary>
        /// Rebinds the drop-down to a fresh array on every add so that it lists every catalog added
        /// so far; any SelectedIndexChanged raised by the rebinding is ignored while _initComplete
        /// is still false.
        /// </summary>
        public void AddCatalog(Catalog<IElm> catalog)
        {
            _list.Add(catalog);
            this.lstSubCategory.DataSource = _list.ToArray();
            this.lstSubCategory.DisplayMember = "Name";
        }

        /// <summary>
        /// For a single catalog, the second instruction moves into the first label and the header
        /// height follows its length: a 75-character text gives a splitter distance of 100, and a
        /// 40-character one gives 80.
        /// </summary>
        public void InitComplete(string catName)
        {
            if (this._list.Count == 1)
            {
                this.lstSubCategory.Visible = false;
                this.Title = catName;

                this.Instruction1 = this.Instruction2;
                this.Instruction2 = "";

                if (this.lblInstruction1.Text.Length > 60)
                {
                    this.splitContainer1.SplitterDistance = 100;
                }
                else
                {
                    this.splitContainer1.SplitterDistance = 80;
                }
            }
           _initComplete = true;
            
        }

        public int SelectedCatalogIndex
        {
            get
            {
                return _selectedCatalogIndex;
            }
            set
            {
                // Only -1 or an index into _list is accepted; with three catalogs, 3 is silently
                // ignored, while -1 clears the list view and sets Title to null.
                if (value == -1 |(value >=0 && value < this._list.Count))
                {
                    _selectedCatalogIndex = value;
                    this.lstCatalog.Catalog = this.Catalog;
                    this.Title = this.Catalog == null ? null : this.Catalog.Name;
                }
            }
        }
        public Catalog<IElm> Catalog
        {
            get
            {
                return this.SelectedCatalogIndex == -1 ? null : this._list[this.SelectedCatalogIndex];
            }
        }
        /// <summary>
        /// The value is only stored here; nothing in this class draws it.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
               
            }
        }
        public string Instruction1
        {
            get
            {
                return this.lblInstruction1.Text;
            }
            set
            {
                lblInstruction1.Text = value;
            }
        }
        public string Instruction2
        {
            get
            {
                return this.lblInstruction2.Text;
            }
            set
            {
                this.lblInstruction2.Text = value;
            }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Copies the drop-down index straight into the field, skipping the range check in
        /// SelectedCatalogIndex; after InitComplete it casts the selected catalog to
        /// ElmSubCategory, passes it to LoadSubCat, and shows the returned catalog rather than the
        /// stored one.
        /// </summary>
        public void RefreshControl()
        {
            this._selectedCatalogIndex = this.lstSubCategory.SelectedIndex;
            Title = this.Catalog.Name;
            if (_initComplete)
            {
                ElmSubCategory sub = this.Catalog as ElmSubCategory;
                CatalogManager cm = CatalogManager.GetInstance();
                Catalog<IElm> newLoadedCat = cm.LoadSubCat(sub);
                this.lstCatalog.Catalog = newLoadedCat;
                this.Title = this.Catalog.Name;
            }
        }
        public void FlushControl()
        {
            this.lstCatalog.FlushControl();
        }
        #endregion
        #region event handlers

        private void lstSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initComplete)
            {
                this.RefreshControl();
            }
        }
        #endregion

        /// <summary>
        /// Passes the list view's trigger through unchanged.
        /// </summary>
        public CatalogTrigger<IElm> Trigger
        {
            get { return lstCatalog.Trigger; }
        }



        private void downLoadHelpControl1_Load(object sender, EventArgs e)
        {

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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblInstruction1 = new System.Windows.Forms.Label();
            this.lstSubCategory = new System.Windows.Forms.ComboBox();
            this.lblInstruction2 = new System.Windows.Forms.Label();
            this.downLoadHelpControl1 = new Elm.Catalog.Element.DownLoadHelpControl();
            this.spacer2 = new Elm.Utility.Spacer();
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
            this.splitContainer1.SplitterDistance = 115;
            this.splitContainer1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.downLoadHelpControl1);
            this.flowLayoutPanel1.Controls.Add(this.spacer2);
            this.flowLayoutPanel1.Controls.Add(this.lblInstruction1);
            this.flowLayoutPanel1.Controls.Add(this.lstSubCategory);
            this.flowLayoutPanel1.Controls.Add(this.lblInstruction2);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(208, 115);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // lblInstruction1
            // 
            this.lblInstruction1.AutoSize = true;
            this.lblInstruction1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInstruction1.Location = new System.Drawing.Point(6, 37);
            this.lblInstruction1.Margin = new System.Windows.Forms.Padding(6, 0, 3, 1);
            this.lblInstruction1.Name = "lblInstruction1";
            this.lblInstruction1.Size = new System.Drawing.Size(194, 13);
            this.lblInstruction1.TabIndex = 2;
            this.lblInstruction1.Text = "label2";
            this.lblInstruction1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lstSubCategory
            // 
            this.lstSubCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSubCategory.FormattingEnabled = true;
            this.lstSubCategory.Location = new System.Drawing.Point(6, 54);
            this.lstSubCategory.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.lstSubCategory.Name = "lstSubCategory";
            this.lstSubCategory.Size = new System.Drawing.Size(194, 21);
            this.lstSubCategory.TabIndex = 3;
            this.lstSubCategory.SelectedIndexChanged += new System.EventHandler(this.lstSubCategory_SelectedIndexChanged);
            // 
            // lblInstruction2
            // 
            this.lblInstruction2.AutoSize = true;
            this.lblInstruction2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInstruction2.Location = new System.Drawing.Point(6, 79);
            this.lblInstruction2.Margin = new System.Windows.Forms.Padding(6, 1, 3, 0);
            this.lblInstruction2.Name = "lblInstruction2";
            this.lblInstruction2.Size = new System.Drawing.Size(194, 26);
            this.lblInstruction2.TabIndex = 6;
            this.lblInstruction2.Text = "hhhhhhhhhhhhhhhhh\r\nInstruction2\r\n";
            this.lblInstruction2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // downLoadHelpControl1
            // 
            this.downLoadHelpControl1.HelpTopic = null;
            this.downLoadHelpControl1.Location = new System.Drawing.Point(3, 3);
            this.downLoadHelpControl1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.downLoadHelpControl1.Name = "downLoadHelpControl1";
            this.downLoadHelpControl1.Size = new System.Drawing.Size(197, 23);
            this.downLoadHelpControl1.TabIndex = 7;
            this.downLoadHelpControl1.Load += new System.EventHandler(this.downLoadHelpControl1_Load);
            // 
            // spacer2
            // 
            this.spacer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spacer2.Location = new System.Drawing.Point(3, 29);
            this.spacer2.Name = "spacer2";
            this.spacer2.Size = new System.Drawing.Size(197, 5);
            this.spacer2.TabIndex = 1;
            // 
            // lstCatalog
            // 
            this.lstCatalog.Catalog = null;
            this.lstCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstCatalog.Location = new System.Drawing.Point(0, 0);
            this.lstCatalog.Margin = new System.Windows.Forms.Padding(0);
            this.lstCatalog.Name = "lstCatalog";
            this.lstCatalog.Padding = new System.Windows.Forms.Padding(4);
            this.lstCatalog.Size = new System.Drawing.Size(208, 681);
            this.lstCatalog.TabIndex = 0;
            // 
            // ElementCatalogPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ElementCatalogPanelControl";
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
