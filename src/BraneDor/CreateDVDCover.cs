/*
 * Hosts a grid of six buttons above a lower panel and shows one shared control there per button.
 * The constructor records every grid button by its Tag. A click passes that Tag to DisplayControl,
 * which fetches the control from the shared control list, swaps it in for the previous one,
 * selects the disk or cover page from the model's cover mode, refreshes it in the catalog and
 * marks the button active. UpdateCoverDisplay repeats this for the active button, and the Text
 * button instead adds a text item to the edit canvas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Elm;

namespace BraneDor
{
    /// <summary>
    /// Control container for DVD scrap management  controlr
    /// </summary>
    public class CreateDVDCover : UserControl
    {
        /// <summary>
        /// Holds each grid button under its Tag so that the button matching the shown control can
        /// be marked active.
        /// </summary>
        private ButtonXMap _buttonMap = new ButtonXMap();
        /// <summary>
        /// Shared source of the controls shown in the lower panel, looked up by the same Tag
        /// strings the buttons carry.
        /// </summary>
        private CreateControlList _createControls;
        /// <summary>
        /// Control now docked in the lower panel, or null before the first display; it is removed
        /// before the next one is added.
        /// </summary>
        private Control _activeControl = null;
        
        /// <summary>
        /// Base constructor
        /// </summary>
        public CreateDVDCover()
        {
            InitializeComponent();
            _createControls = CreateControlList.GetInstance();
            MapButtons();
        }

        /// <summary>
        /// Mapps a reference for each button control in the panel
        /// </summary>
        private void MapButtons()
        {
            // Only direct children of the grid are scanned, and every ButtonX there must have a
            // Tag, since ToString is called on it. All six buttons are mapped, Text included,
            // although Text uses its own click handler.
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is ButtonX)
                {
                    _buttonMap.AddButton(c.Tag.ToString(), (ButtonX)c);
                }
            }
        }

        /// <summary>
        /// Displays a Control associated with the given mapName
        /// </summary>
        /// <param name="mapName">Name of the Control to be displayed</param>
        private void DisplayControl(string mapName)
        {
            // A name with no control leaves the panel, the active button and the page unchanged.
            Control ctrl = _createControls.GetControl(mapName);

            if (ctrl != null)
            {
                if (_activeControl != null)
                {
                    // Removed, not disposed, so the same shared instance can be added again later.
                    splitContainer1.Panel2.Controls.Remove(_activeControl);
                }

                BraneDorConfig config = BraneDorConfig.GetInstance();
                // Disk mode selects the disk page and any other cover mode the cover page, each
                // time a control is shown.
                if (config.Model.CoverMode == EditModel.CoverModeType.Disk)
                {
                    config.Action.SetDiskPage();
                }
                else
                {
                    config.Action.SetCoverPage();
                }

                splitContainer1.Panel2.Controls.Add(ctrl);
                // Docking after the add makes the control fill the lower panel below the fixed
                // button strip.
                ctrl.Dock = DockStyle.Fill;
                _activeControl = ctrl;
                Elm.Catalog.Element.CatalogManager.GetInstance().RefreshControl(ctrl);
                // Button state follows mapName only after its control has been found and shown.
                _buttonMap.SetButtonState(mapName);
            }
        }

        public void UpdateCoverDisplay()
        {
            // Falls back to Scraps when no button is active yet; otherwise it shows the active
            // button's control again so the page matches the current cover mode.
            string mapName = "Scraps";
            ButtonX activeButton = _buttonMap.ActiveButton;

            if (activeButton != null)
            {
                mapName = activeButton.Tag.ToString();
            }

            DisplayControl(mapName);
        }

        /// <summary>
        /// Handles the display of a new scrap control when one of the buttons is clicked
        /// </summary>
        /// <param name="sender">Event Source</param>
        /// <param name="e">Event Arguments</param>
        private void ScrapsControlButtonClick(object sender, EventArgs e)
        {
            ButtonX button = (ButtonX)sender;
            // Every button wired to this handler has a Tag naming a control in the shared list.
            DisplayControl (button.Tag.ToString());   
        }

        private void TextButtonClick(object sender, EventArgs e)
        {
            BraneDorConfig config = BraneDorConfig.GetInstance();

            // Each click adds a 36-point Arial text item to the edit canvas and leaves the lower
            // panel as it is.
            Font fnt = new Font("Arial", 36);
            config.EditCanvas.AddText(fnt);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Grows the control by 20 pixels on each call; no button in this layout is wired to
            // it.
            this.Height += 20;
        }

        /// <summary>
        /// Wired to Paint, but draws nothing.
        /// </summary>
        private void CreateDVDCover_Paint(object sender, PaintEventArgs e)
        {

        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.ButtonX btnText;
        private DevComponents.DotNetBar.ButtonX btnDieCut;
        private DevComponents.DotNetBar.ButtonX btnBackground;
        private DevComponents.DotNetBar.ButtonX btnScraps;
        private DevComponents.DotNetBar.ButtonX btnBorders;
        private DevComponents.DotNetBar.ButtonX btnPhoto;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnBackground = new DevComponents.DotNetBar.ButtonX();
            this.btnScraps = new DevComponents.DotNetBar.ButtonX();
            this.btnBorders = new DevComponents.DotNetBar.ButtonX();
            this.btnDieCut = new DevComponents.DotNetBar.ButtonX();
            this.btnText = new DevComponents.DotNetBar.ButtonX();
            this.btnPhoto = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelEx2.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.panelEx2);
            this.splitContainer1.Size = new System.Drawing.Size(202, 560);
            this.splitContainer1.TabIndex = 0;
            // 
            // panelEx2
            // 
            this.panelEx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.Controls.Add(this.tableLayoutPanel1);
            this.panelEx2.Location = new System.Drawing.Point(0, 0);
            this.panelEx2.Margin = new System.Windows.Forms.Padding(0);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(251, 53);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnBackground, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnScraps, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnBorders, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDieCut, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnText, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnPhoto, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(251, 53);
            this.tableLayoutPanel1.TabIndex = 0;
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
            this.btnBackground.Click += new System.EventHandler(this.ScrapsControlButtonClick);
            // 
            // btnScraps
            // 
            this.btnScraps.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnScraps.Location = new System.Drawing.Point(71, 3);
            this.btnScraps.Name = "btnScraps";
            this.btnScraps.Size = new System.Drawing.Size(62, 16);
            this.btnScraps.TabIndex = 3;
            this.btnScraps.Tag = "Scraps";
            this.btnScraps.Text = "Scraps";
            this.btnScraps.Click += new System.EventHandler(this.ScrapsControlButtonClick);
            // 
            // btnBorders
            // 
            this.btnBorders.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBorders.Location = new System.Drawing.Point(139, 3);
            this.btnBorders.Name = "btnBorders";
            this.btnBorders.Size = new System.Drawing.Size(62, 16);
            this.btnBorders.TabIndex = 4;
            this.btnBorders.Tag = "Borders";
            this.btnBorders.Text = "Borders";
            this.btnBorders.Click += new System.EventHandler(this.ScrapsControlButtonClick);
            // 
            // btnDieCut
            // 
            this.btnDieCut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDieCut.BackColor = System.Drawing.Color.Transparent;
            this.btnDieCut.Location = new System.Drawing.Point(3, 25);
            this.btnDieCut.Name = "btnDieCut";
            this.btnDieCut.Size = new System.Drawing.Size(62, 16);
            this.btnDieCut.TabIndex = 7;
            this.btnDieCut.Tag = "Die Cuts";
            this.btnDieCut.Text = "Die Cuts";
            this.btnDieCut.Click += new System.EventHandler(this.ScrapsControlButtonClick);
            // 
            // btnText
            // 
            this.btnText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnText.Location = new System.Drawing.Point(71, 25);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(62, 16);
            this.btnText.TabIndex = 6;
            this.btnText.Tag = "Text";
            this.btnText.Text = "Text";
            this.btnText.Click += new System.EventHandler(this.TextButtonClick);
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
            this.btnPhoto.Click += new System.EventHandler(this.ScrapsControlButtonClick);
            // 
            // CreateDVDCover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CreateDVDCover";
            this.Size = new System.Drawing.Size(202, 560);
            this.Tag = "CreateCover";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateDVDCover_Paint);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
