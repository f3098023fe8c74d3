/*
 * Shows a fixed top strip of nine category buttons above a lower area that holds one catalog panel
 * at a time. AddCategory builds a panel for each category store and registers it by name in the
 * list from CreateControlList.GetInstance. "My Photos", "Video" and "Audio" get a PhotoControl
 * each; any other category gets an ElementCatalogPanelControl. DisplayControl swaps the named
 * panel into the lower area, and activating a catalog item sends an "AddNewElement" command.
 * AddDefaultControls must run before any button click, text insertion, item activation or Load
 * call, because only it sets _config.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Elm.Catalog.Core;
using Elm.Catalog.Element;
using Elm;
using Draw = Elm.Draw;

namespace BraneDor
{
	public class CreatePanelControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private PanelEx panelEx1;
		private TableLayoutPanel tableLayoutPanel1;
	    private ButtonX btnPhoto;
	    private ButtonX btnVideo;
	    private ButtonX btnAudio;
	    private ButtonX btnScraps;
	    private ButtonX btnBorders;
	    private ButtonX btnText;
	    private ButtonX btnDieCut;
	    private ButtonX btnArrows;
	    private ButtonX btnBackground;

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPhoto = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo = new DevComponents.DotNetBar.ButtonX();
            this.btnAudio = new DevComponents.DotNetBar.ButtonX();
            this.btnScraps = new DevComponents.DotNetBar.ButtonX();
            this.btnBorders = new DevComponents.DotNetBar.ButtonX();
            this.btnText = new DevComponents.DotNetBar.ButtonX();
            this.btnDieCut = new DevComponents.DotNetBar.ButtonX();
            this.btnArrows = new DevComponents.DotNetBar.ButtonX();
            this.btnBackground = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();            
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelEx1);
            this.splitContainer1.Panel1MinSize = 80;
            this.splitContainer1.Size = new System.Drawing.Size(202, 875);
            this.splitContainer1.SplitterDistance = 80;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.tableLayoutPanel1);
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(202, 80);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;            
            this.panelEx1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnPhoto, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnVideo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAudio, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnScraps, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBorders, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnText, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnDieCut, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnArrows, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnBackground, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());            
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 81);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnPhoto
            // 
            this.btnPhoto.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPhoto.Location = new System.Drawing.Point(3, 3);
            this.btnPhoto.Name = "btnPhoto";
            this.btnPhoto.Size = new System.Drawing.Size(62, 16);
            this.btnPhoto.TabIndex = 0;
            this.btnPhoto.Tag = "Photo";
            this.btnPhoto.Text = "Photo";
            this.btnPhoto.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnVideo
            // 
            this.btnVideo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo.Location = new System.Drawing.Point(71, 3);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(62, 16);
            this.btnVideo.TabIndex = 1;
            this.btnVideo.Tag = "Video";
            this.btnVideo.Text = "Video";
            this.btnVideo.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnAudio
            // 
            this.btnAudio.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAudio.Location = new System.Drawing.Point(139, 3);
            this.btnAudio.Name = "btnAudio";
            this.btnAudio.Size = new System.Drawing.Size(62, 16);
            this.btnAudio.TabIndex = 2;
            this.btnAudio.Tag = "Audio";
            this.btnAudio.Text = "Audio";
            this.btnAudio.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnScraps
            // 
            this.btnScraps.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnScraps.Location = new System.Drawing.Point(3, 25);
            this.btnScraps.Name = "btnScraps";
            this.btnScraps.Size = new System.Drawing.Size(62, 16);
            this.btnScraps.TabIndex = 3;
            this.btnScraps.Tag = "Scraps";
            this.btnScraps.Text = "Scraps";
            this.btnScraps.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnBorders
            // 
            this.btnBorders.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBorders.Location = new System.Drawing.Point(71, 25);
            this.btnBorders.Name = "btnBorders";
            this.btnBorders.Size = new System.Drawing.Size(62, 16);
            this.btnBorders.TabIndex = 4;
            this.btnBorders.Tag = "Borders";
            this.btnBorders.Text = "Borders";
            this.btnBorders.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnText
            // 
            this.btnText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnText.Location = new System.Drawing.Point(3, 47);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(62, 16);
            this.btnText.TabIndex = 6;
            this.btnText.Tag = "Text";
            this.btnText.Text = "Text";
            this.btnText.Click += new System.EventHandler(this.TextButtonClick);
            // 
            // btnDieCut
            // 
            this.btnDieCut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDieCut.BackColor = System.Drawing.Color.Transparent;
            this.btnDieCut.Location = new System.Drawing.Point(71, 47);
            this.btnDieCut.Name = "btnDieCut";
            this.btnDieCut.Size = new System.Drawing.Size(62, 16);
            this.btnDieCut.TabIndex = 7;
            this.btnDieCut.Tag = "Die Cuts";
            this.btnDieCut.Text = "Die Cuts";
            this.btnDieCut.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnArrows
            // 
            this.btnArrows.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnArrows.BackColor = System.Drawing.Color.Transparent;
            this.btnArrows.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnArrows.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnArrows.Location = new System.Drawing.Point(139, 47);
            this.btnArrows.Name = "btnArrows";
            this.btnArrows.Size = new System.Drawing.Size(62, 16);
            this.btnArrows.TabIndex = 8;
            this.btnArrows.Tag = "Arrows";
            this.btnArrows.Text = "Arrows";
            this.btnArrows.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // btnBackground
            // 
            this.btnBackground.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBackground.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackground.Location = new System.Drawing.Point(139, 25);
            this.btnBackground.Name = "btnBackground";
            this.btnBackground.Size = new System.Drawing.Size(62, 16);
            this.btnBackground.TabIndex = 9;
            this.btnBackground.Tag = "Backgrounds";
            this.btnBackground.Text = "Background";
            this.btnBackground.Click += new System.EventHandler(this.ControlButtonClick);
            // 
            // CreatePanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CreatePanelControl";
            this.Size = new System.Drawing.Size(202, 875);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Keyed by each button's Tag in MapButtons. DisplayControl passes its map name to
        /// SetButtonState, so Tags must match the registered names, such as "Backgrounds" and "Die
        /// Cuts", not the button Text.
        /// </summary>
        private ButtonXMap _buttonMap = new ButtonXMap();

        public CreatePanelControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because MapButtons reads the buttons and their Tags
            // from tableLayoutPanel1.
            MapButtons();
            _createControls = CreateControlList.GetInstance();
        }

        public void AddControl(string mapName, System.Windows.Forms.Control control)
        {
            _createControls.AddControl(mapName, control);
        }

        /// <summary>
        /// Returns true when a registered panel is shown. If nothing is registered under "Text", it
        /// inserts a text box instead and also returns true, leaving the active panel as it was.
        /// Any other unknown name returns false and changes nothing.
        /// </summary>
        public bool DisplayControl(string mapName)
        {
            bool result = false;
            System.Windows.Forms.Control control = _createControls.GetControl(mapName);
            if (control != null)
            {
                if (_activeControl != null)
                {
                    // Removing the previous panel first keeps Panel2 holding a single fill-docked
                    // panel rather than stacking them.
                    splitContainer1.Panel2.Controls.Remove(_activeControl);
                }
                splitContainer1.Panel2.Controls.Add(control);
                _activeControl = control;
                CatalogManager.GetInstance().RefreshControl(control);
                _buttonMap.SetButtonState(mapName);
                result = true;
            }
            else if (mapName == "Text")
            {
                DisplayTextBox();
                result = true;
            }

            return result;
        }

        public string GetActiveControlName()
        {
            // Before the first successful DisplayControl, _activeControl is null, so calling this
            // earlier throws NullReferenceException rather than this ArgumentException.
            if (_activeControl.Tag == null)
            {
                throw new ArgumentException("tag is null " + _activeControl.ToString());
            }
            return _activeControl.Tag.ToString();
        }

        /// <summary>
        /// Dispatches on the exact CategoryName. "My Photos" is registered under "Photo", while
        /// every unmatched name becomes a catalog panel keyed by that name.
        /// </summary>
        public void AddCategory(IElmCategory store)
        {
            if (store.CategoryName == "My Photos")
            {
                CreatePhotoControl(store);
            }
            else if (store.CategoryName == "Video")
            {
                CreateVideoControl(store);
            }
            else if (store.CategoryName == "Audio")
            {
                CreateAudioControl(store);
            }
            else
            {
                CreateScrapControl(store);   
            }
        }

        public void LoadPictures()
        {
            // Needs CreatePhotoControl to have run through AddCategory. The tab named by the Tag
            // "Photo" is selected only when loading reports true.
            if (_photoControl.LoadPictures())
            {
                _config.TabGroup.SelectTabPage(_photoControl.Tag.ToString());
            }
        }

        public void LoadVideos()
        {
            // Video and audio reuse LoadPictures; the LoadType given at construction tells the
            // PhotoControls apart.
            if (_videoControl.LoadPictures())
            {
                _config.TabGroup.SelectTabPage(_videoControl.Tag.ToString());
            }
        }

        public void LoadAudio()
        {
            if (_audioControl.LoadPictures())
            {
                _config.TabGroup.SelectTabPage(_audioControl.Tag.ToString());
            }
        }

        #endregion

        #region Private Methods

        private void MapButtons()
        {
            foreach (System.Windows.Forms.Control c in tableLayoutPanel1.Controls)
            {
                if (c is ButtonX)
                {
                    // A ButtonX with a null Tag would throw here.
                    _buttonMap.AddButton(c.Tag.ToString(), (ButtonX)c);
                }
            }
        }

        private void CreateScrapControl(IElmCategory store)
        {
            ElementCatalogPanelControl panel = new ElementCatalogPanelControl();
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Instruction1 = "Select one of the categories below.";
            panel.Instruction2 = "Double click or drag item to page.";
            // Only the "Die Cuts" category gets the extra recolouring hint.
            if(store.CategoryName == "Die Cuts")
            {
                panel.Instruction2 += "\nRight click Die Cut to change color.";
            }
            foreach (Catalog<Draw.IElm> cat in store.SubCategories)
            {
                panel.AddCatalog(cat);
            }
            // Index 0 is the first subcategory added by the loop above.
            panel.SelectedCatalogIndex = 0;
            AddControl(store.CategoryName, panel);
            // The Tag is what GetActiveControlName returns once this panel is shown.
            panel.Tag = store.CategoryName;
            panel.InitComplete(store.CategoryName);
            panel.HelpTopic = store.CategoryName + ".htm";
            CatalogManager catalogManager = CatalogManager.GetInstance();
            // Registering here lets DisplayControl later call RefreshControl on this panel.
            catalogManager.Add(panel);
            // Double-click or drag activation of an item reaches Trigger_Activate.
            panel.Trigger.Activate += new CatalogTrigger<Draw.IElm>.HandleActivate(Trigger_Activate);
        }

        private void CreateAudioControl(IElmCategory store)
        {
            BraneDorConfig config = BraneDorConfig.GetInstance();
            _audioControl = new PhotoControl(PhotoControl.LoadType.Audio, config.Commander);
            _audioControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _audioControl.Tag = "Audio";
            _audioControl.HelpTopic = "Audio.htm";
            AddControl("Audio", _audioControl);
            _audioControl.DownloadText = "Download Audio Clips";
            foreach (Catalog<Draw.IElm> cat in store.SubCategories)
            {
                _audioControl.Catalog = cat;
            }
        }

        private void CreatePhotoControl(IElmCategory store)
        {
            _photoControl = new PhotoControl(PhotoControl.LoadType.Photo, BraneDorConfig.GetInstance().Commander);
            _photoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _photoControl.Tag = "Photo";
            _photoControl.HelpTopic = "Photo.htm";
            AddControl("Photo", _photoControl);
            foreach (Catalog<Draw.IElm> cat in store.SubCategories)
            {
                _photoControl.Catalog = cat;
            }
        }

        private void CreateVideoControl(IElmCategory store)
        {
            _videoControl = new PhotoControl(PhotoControl.LoadType.Video, BraneDorConfig.GetInstance().Commander);
            _videoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _videoControl.Tag = "Video";
            _videoControl.HelpTopic = "Video.htm";
            AddControl("Video", _videoControl);
            foreach (Catalog<Draw.IElm> cat in store.SubCategories)
            {
                _videoControl.Catalog = cat;
            }
        }

        private void Trigger_Activate(object sender, CatalogTriggerArgs<Draw.IElm> args)
        {
            Draw.IElm element = args.CatalogItem.Element;
            // The item's element is handed to the shared commander, which needs _config from
            // AddDefaultControls.
            _config.Commander.Execute("AddNewElement", element);
        }

        #endregion

        #region Private_Members

        private CreateControlList _createControls;
        private System.Windows.Forms.Control _activeControl;
        private BraneDorConfig _config;
        /// <summary>
        /// The three PhotoControl fields stay null until AddCategory receives the matching
        /// category, so the Load methods depend on that order.
        /// </summary>
        private PhotoControl _photoControl;
        private PhotoControl _videoControl;
        private PhotoControl _audioControl;

        #endregion

        #region Event Handlers

        public void AddDefaultControls()
        {
            // Only caches the shared configuration, which holds the tab group, commander and edit
            // canvas used by the handlers.
            _config = BraneDorConfig.GetInstance();
        }

        private void ControlButtonClick(object sender, EventArgs e)
        {
            ButtonX b = (ButtonX)sender;
            // The Tag names the tab page. For example, btnBackground selects "Backgrounds"
            // although its text reads "Background".
            _config.TabGroup.SelectTabPage(b.Tag.ToString());
        }

        private void DisplayTextBox()
        {
            // Shared by the Text button and DisplayControl("Text"). It always inserts text in
            // Arial at 20 points.
            System.Drawing.Font f = new System.Drawing.Font("Arial", 20);
            _config.EditCanvas.AddText(f);
        }

        private void TextButtonClick(object sender, EventArgs e)
        {
            DisplayTextBox();
        }
        #endregion       

	}
}
