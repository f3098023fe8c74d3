/*
 * Builds the title strip above the cover editor: a navigation control in the upper panel and a
 * bold centre label in the lower panel that reads "album title - mode". The mode comes from the
 * ICoverMode provider given to the constructor and is asked for each time the label text is
 * rebuilt. The text is rebuilt whenever AlbumTitle is set and whenever the navigation control
 * raises EditCover or EditDisk. Those two events, and OrderDvd, are then raised again from this
 * panel with the navigation control's sender and arguments.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Elm
{
    /// <summary>
    /// The CoverTitlePanel contains the cover edit toolbar and also shows the album
    /// title and mode (cover or disk).
    /// </summary>
    public class CoverTitlePanel : BaseTitlePanel
    {
        private CoverNavigateControl _navControl = null;
        private String _albumTitle = "";
        private Label _centerLabel = null;
        private Label _leftLabel = null;

        ICoverMode _modeProvider = null;

        #region Constructors and Finalizers

        public CoverTitlePanel(ICoverMode modeProvider)
        {
            // The provider is stored before any initialisation so that GetModeText can use it as
            // soon as the label text is first built.
            _modeProvider = modeProvider;

            // The order matters: InitializeEventHandlers subscribes to _navControl, so the upper
            // panel must be built first, and the AlbumTitle setter writes to _centerLabel, which
            // InitializeLowerPanel creates.
            this.InitializeUpperPanel();
            this.InitializeLowerPanel();
            this.InitializeEventHandlers();
        }

        #endregion Constructors and Finalizers

        public string AlbumTitle
        {
            get { return _albumTitle; }
            // Setting the title rebuilds the whole label text, so a title of "Trip" in cover mode
            // shows "Trip - Cover".
            set
            {
                _albumTitle = value;
                _centerLabel.Text = this.GetMessageText();
            }
        }

        #region Initialization Methods

        private void InitializeUpperPanel()
        {
            _navControl = new CoverNavigateControl();
            _navControl.Name = "UpperPanel-NavigateControl";
            UpperPanel.Controls.Add(_navControl);
        }

        private void InitializeLowerPanel()
        {
            this.InitializeLabels();
        }

        private void InitializeLabels()
        {
            _leftLabel = new Label();
            _leftLabel.Name = "LowerPanel-Label-Left";
            // The size of 12 is given in pixels (GraphicsUnit.Pixel), not points, so the text does
            // not scale with the screen DPI setting.
            _leftLabel.Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            _leftLabel.AutoSize = true;

            _centerLabel = new Label();
            _centerLabel.Name = "LowerPanel-Label-Center";
            _centerLabel.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            _centerLabel.AutoSize = true;
            // Only the centre label is added to LowerPanel.
            LowerPanel.Controls.Add(_centerLabel);
        }

        private void InitializeEventHandlers()
        {
            _navControl.EditCover += new EventHandler(_navControl_EditCover);
            _navControl.EditDisk += new EventHandler(_navControl_EditDisk);
            _navControl.OrderDvd += new EventHandler(_navControl_OrderDVD);
        }

        #endregion Initialization Methods

        #region Event Handlers

        private void _navControl_EditDisk(Object sender, EventArgs e)
        {
            // The label is rebuilt from whatever mode the provider reports at this moment, before
            // subscribers to EditDisk are called.
            _centerLabel.Text = this.GetMessageText();
            if (EditDisk != null)
                EditDisk(sender, e);
        }

        private void _navControl_EditCover(Object sender, EventArgs e)
        {
            _centerLabel.Text = this.GetMessageText();
            if (EditCover != null)
                EditCover(sender, e);
        }

        /// <summary>
        /// Unlike the other two handlers, this one leaves the label unchanged and only forwards the
        /// event.
        /// </summary>
        private void _navControl_OrderDVD(Object sender, EventArgs e)
        {
            if (OrderDvd != null)
                OrderDvd(sender, e);
        }

        #endregion Event Handlers

        private String GetModeText()
        {
            // Any mode other than Cover, not just a disk value, produces "Disk".
            if (_modeProvider.GetCoverMode() != EditModel.CoverModeType.Cover)
                return "Disk";
            else
                return "Cover";
        }

        private String GetMessageText()
        {
            return this.AlbumTitle + " - " + this.GetModeText();
        }

        #region Events

        public event EventHandler EditDisk;
        public event EventHandler EditCover;
        public event EventHandler OrderDvd;

        #endregion Events
    }
}
