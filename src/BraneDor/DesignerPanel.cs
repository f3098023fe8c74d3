using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Elm;

namespace BraneDor
{
    /// <summary>
    /// Panel that mimics a VS DocumentPanel Interface
    /// </summary>
    public class DesignerPanel : UserControl
    {
        private IContainer components;

        /// <summary>
        /// Both maps hold the same modes: SetPanel fills them together, and UpdatePanel looks up
        /// the title map with the body map's keys.
        /// </summary>
        Dictionary<OperatingMode, Control> _bodyMap = new Dictionary<OperatingMode, Control>();
        Dictionary<OperatingMode, Control> _titleMap = new Dictionary<OperatingMode, Control>();

        private OperatingMode _panelMode;
     
        /// <summary>
        /// Constructor
        /// </summary>
        public DesignerPanel() : base()
        {
            InitializeComponent();
        }

        #region public Properties
        /// <summary>
        /// Current panel mode. Establishes the presented panel when set
        /// </summary>
        public OperatingMode PanelMode
        {
            set 
            {
                // The mode is stored first because UpdatePanel and UpdateSize both read it,
                // UpdateSize through TitleControl and BodyControl.
                _panelMode = value;
                UpdatePanel();
                UpdateSize();
            }
            get { return _panelMode; }
        }

        /// <summary>
        /// Panel title control for the current mode
        /// </summary>
        public Control TitleControl
        {
            get { return GetTitlePanel(PanelMode); }
        }

        /// <summary>
        /// Panel body control for the current mode
        /// </summary>
        public Control BodyControl
        {
            get {return GetBodyPanel(PanelMode); }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Assigns a controls for the given mode
        /// </summary>
        /// <param name="mode">Mode to be associated with this control</param>
        /// <param name="designerControl">Control to be displayed as the body</param>
        /// <param name="title">Control to be displayed as the title</param>
        public void SetPanel(OperatingMode mode, Control designerControl, Control title) 
        {            
            // Each control is added hidden so that only the pair chosen by PanelMode shows.
            // Dictionary.Add throws ArgumentException if the mode is already registered.
            designerControl.Visible = false;
            Controls.Add(designerControl);
            _bodyMap.Add(mode, designerControl);

            title.Visible = false;
            Controls.Add(title);
            _titleMap.Add(mode, title);            
        }

        /// <summary>
        /// Gets the designer Control for the given mode
        /// </summary>
        /// <param name="mode">Mode for which the control is required</param>
        /// <returns>Control or null if one does not exist</returns>
        public Control GetBodyPanel(OperatingMode mode) 
        {
            Control c = null;

            if (_bodyMap != null)
            {
                if (_bodyMap.ContainsKey(mode))
                {
                    c = _bodyMap[mode];
                }
            }

            return c;
        }

        /// <summary>
        /// Gets the title Control for the given mode
        /// </summary>
        /// <param name="mode">Mode for which the control is required</param>
        /// <returns>Control or null if one does not exist</returns>
        public Control GetTitlePanel(OperatingMode mode) 
        {
            Control c = null;

            if (_titleMap != null)
            {
                if (_titleMap.ContainsKey(mode))
                {
                    c = _titleMap[mode];
                }
            }

            return c;
        }
  
        #endregion

        #region Size And Positon Management

        /// <summary>
        /// Dispays the designer and title panels based upon the current operating mode
        /// </summary>
        private void UpdatePanel()
        {
            // At most one body and title pair becomes visible. If the current mode has no
            // controls, every registered control is hidden.
            foreach (OperatingMode mode in _bodyMap.Keys) 
            {
                _bodyMap[mode].Visible = (mode == _panelMode);
                _titleMap[mode].Visible = (mode == _panelMode);
            }
        }

        /// <summary>
        /// Gets the height of the title control based upon its preferred size and margins
        /// </summary>
        /// <returns></returns>
        private int GetCurrentTitleHeight()
        {
            Rectangle dr = DisplayRectangle;
            int titleH = 1;

            // At 10 pixels of display height or less, the title gets a height of 1 and its
            // preferred size is not asked for.
            if (dr.Height > 10)
            {
                // Example: a preferred height of 20 with margins of 3 and 3 gives 26.
                titleH = TitleControl.GetPreferredSize(dr.Size).Height + TitleControl.Margin.Top + TitleControl.Margin.Bottom;
            }

            return titleH;
        }

        /// <summary>
        /// Gets an indictor which determines whether the panel is fully initialized
        /// </summary>
        private bool Initialized
        {
            // This is false until the current mode has both controls registered. Until then
            // UpdateSize does nothing, so load and resize events before the first PanelMode set
            // leave the layout unchanged.
            get { return (TitleControl != null && BodyControl != null); }
        }

        /// <summary>
        /// Sets the size of the subanels and forces a control update
        /// </summary>
        private void UpdateSize()
        {
            if (Initialized) 
            {                
                Rectangle r = DisplayRectangle;
                int titleH = GetCurrentTitleHeight(); 
                // titleH already holds the vertical margins, so the example's 26 is the title
                // control height.
                int titleWidth = r.Width - (TitleControl.Margin.Left + TitleControl.Margin.Right);
                
                TitleControl.Size = new Size(titleWidth, titleH);
                TitleControl.Location= new Point(0, 0);

                // A negative remainder is forced to 1, and zero is kept. With a 400-pixel display and
                // titleH 26, the body is 374 high and starts at y 26.
                int bodyH = r.Height - TitleControl.Height;
                 
                if (bodyH < 0) 
                {
                    bodyH = 1;
                }
                BodyControl.Size = new Size(r.Width, bodyH );
                BodyControl.Location = new Point(0, titleH);

                Invalidate(r);
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// This is the handler for mode changes. Setting PanelMode both swaps the visible controls
        /// and resizes them.
        /// </summary>
        public void HandleModeChange(object sender, ModeChangeArgs args)
        {
            PanelMode = args.OperatingMode;
        }

        /// <summary>
        /// Updates the size of the subpanels
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // Sizing runs before base.OnLoad, so Load subscribers see the subpanels already laid
            // out.
            UpdateSize();
            base.OnLoad(e);
        }

        /// <summary>
        /// Updates the size of the subpanels
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            UpdateSize();
            Invalidate();           
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Dispose of the designer panels and control objects 
        /// </summary>
        /// <param name="disposing">Indicats if objects should be disposed</param>
        protected override void Dispose( bool disposing )
        {
            // The registered controls live in Controls, and the base Control.Dispose disposes
            // child controls, so only components is handled here.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
      
        #region Component Initialization Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DesignerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DesignerPanel";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
