using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Payment;
using PaymentService;

namespace PaymentControl
{
    /// <summary>
    /// Takes an order through IOrderTransaction: its transaction info, Verify, the payment,
    /// packing the album (progress shown), the upload, then Complete. An album that fails Verify
    /// or an order that is not paid is cancelled before anything is packed or sent, as is one the
    /// user quits; a packing or sending failure ends in Failed. Where the album is at fault its
    /// errors are shown.
    /// </summary>
    public class PayControlDialog : Form
    {
        private PleaseWaitControl _statusControl;
        private Timer _packTimer;

        private IOrderTransaction _order;
        private Dvd.IOrderResults _results;
        private UpTransactionInfo _info;
        private IAlbumPacker _packer;
        private bool _ended = false;

        public static void ShowOrderDvd(IOrderTransaction order, Rectangle bounds, Form owner)
        {
            using (PayControlDialog dialog = new PayControlDialog(order))
            {
                dialog.Location = new Point(bounds.X + (bounds.Width - dialog.Width) / 2,
                    bounds.Y + (bounds.Height - dialog.Height) / 2);
                dialog.ShowDialog(owner);
            }
        }

        private PayControlDialog(IOrderTransaction order)
        {
            _order = order;
            _results = order as Dvd.IOrderResults;
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            _statusControl.SetVerificationMessage();
            _statusControl.Refresh();

            _info = _order.GetTransactionInfo()[0];
            if (!_order.Verify(_info))
            {
                EndWithAlbumErrors(_order.Cancel);
                return;
            }

            _statusControl.SetWaitMessage();
            BillingAnswer answer = BillingService.RequestPayment(_info.Name);
            if (!answer.Paid)
            {
                Trace.WriteLine("Order not paid: cancelled", "PayControlDialog");
                End(_order.Cancel);
                return;
            }
            _info.TransactionId = answer.TransactionId;
            _info.Message = answer.ReturnData;

            _statusControl.SetVerificationMessage();
            _packer = _order.PackAlbum(_info);
            _packer.Start(_info);
            _packTimer.Start();
        }

        /// <summary>
        /// The packer only signals, so its state is polled; once it is done the archive is sent.
        /// </summary>
        private void OnPackTimerTick(object sender, EventArgs e)
        {
            _statusControl.Progress(100, _packer.PercentComplete());
            if (!_packer.IsComplete() || _ended)
            {
                return;
            }
            _packTimer.Stop();
            if (_results != null && _results.AlbumFailed)
            {
                EndWithAlbumErrors(_order.Failed);
                return;
            }

            _statusControl.Message = "Sending Album";
            _statusControl.Refresh();
            try
            {
                _order.UpLoad(_info);
                End(_order.Complete);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Order upload failed: " + ex.Message, "PayControlDialog");
                End(_order.Failed);
            }
        }

        private void OnQuit(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closed by the user before the order ended: it is cancelled.
            if (!_ended)
            {
                _packTimer.Stop();
                _ended = true;
                _order.Cancel();
            }
            base.OnFormClosing(e);
        }

        private void End(MethodInvoker outcome)
        {
            _ended = true;
            outcome();
            Close();
        }

        /// <summary>
        /// Ends the order and shows what is wrong with the album until the user closes.
        /// </summary>
        private void EndWithAlbumErrors(MethodInvoker outcome)
        {
            _ended = true;
            outcome();
            _statusControl.Message = "The album is not ready to order:\n" +
                (_results == null ? "" : _results.AlbumErrors.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _packTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._statusControl = new Payment.PleaseWaitControl();
            this._packTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // _statusControl
            // 
            this._statusControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._statusControl.Name = "_statusControl";
            this._statusControl.Quit += new System.EventHandler(this.OnQuit);
            // 
            // _packTimer
            // 
            this._packTimer.Interval = 250;
            this._packTimer.Tick += new System.EventHandler(this.OnPackTimerTick);
            // 
            // PayControlDialog
            // 
            this.ClientSize = new System.Drawing.Size(247, 207);
            this.Controls.Add(this._statusControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PayControlDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Order DVD";
            this.ResumeLayout(false);
        }
    }
}
