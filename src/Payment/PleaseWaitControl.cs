using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Payment
{
    public partial class PleaseWaitControl : System.Windows.Forms.UserControl
    {
        public event System.EventHandler Quit = null;

        public PleaseWaitControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            InitializePleaseWaitControl();
        }

        #region public property definitions

        public String Message
        {
            get
            {
                return this._statusLabel.Text;
            }
            set
            {
                this._statusLabel.Text = value;
            }
        }
       
        #endregion

        private void InitializePleaseWaitControl()
        {
            SetWaitMessage();
        }

        private Image GetImage()
        {
            return Payment.PaymentResource.Sync;
        }

        #region public set message methods

        public void SetWaitMessage()
        {
            this.Message = "Please Wait";
        }

        public void SetInternetRequiredMessage()
        {
            this.Message = "Internet Required";
        }

        public void SetVerificationMessage()
        {
            this.Message = "Preparing Album";
        }

        #endregion
   
        private void OnQuitClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if ( Quit != null )
            {
                Quit(this, new System.EventArgs());
            }
        }

        public void Progress(int total, int done)
        {
            // Maximum is set first so that a larger done value fits. done must lie between 0 and
            // total, or the bar throws ArgumentOutOfRangeException.
            _progressBar.Maximum = total;
            _progressBar.Value = done;
        }

        public void Display()
        {

            _statusLabel.Text = "Downloading ";

            SetBackImageFromResourceFile();
        }

        public void AlbumComplete()
        {
            _statusLabel.Text = "Installed album ";

            SetBackImageFromResourceFile();
        }

        private void SetBackImageFromResourceFile()
        {
            //// The following line is the ONLY way I could make it work with the resource manager.
            //// all other means resutled in getting a null image at the end of the operation.
            //// Specifically accessing the "please_wait2" variable through the resource manager
            //// would result in a NULL image.

            Bitmap image = new Bitmap(PaymentResource.ResourceManager.GetObject("please_wait2", PaymentResource.Culture) as Bitmap);
            // A missing resource makes the Bitmap copy throw. The result is sized from the picture
            // box's Size.
            Bitmap thumb = ImageTransform.BitmapThumbnail(image, _backgroundPictureBox.Size);
            image.Dispose();

            _backgroundPictureBox.BackColor = Color.White;
            // The picture replaced is one this method made before.
            Image previous = _backgroundPictureBox.Image;
            _backgroundPictureBox.Image = thumb;
            if (previous != null)
            {
                previous.Dispose();
            }
        }

        public void Start() {
            // The text and image are set before Show, so the control appears already filled.
            Display();
            Show();
        }
    }
}
