using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Elm.Utility
{
    /// <summary>
    /// Modal progress window for a BackgroundWorker that the caller has already started. It shows
    /// the worker's progress, offers Cancel when the worker supports it, and closes itself when
    /// the worker finishes.
    /// </summary>
    public class StatusFrm : Form
    {
        private Label _lblDescription;
        private ProgressBar _progressBar;
        private Button _btnCancel;

        private BackgroundWorker _worker;
        private bool _finished;
        private bool _completed;
        private Exception _error;

        public StatusFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window until the worker finishes. Returns true when the work ran to the end,
        /// false when it was cancelled. An exception thrown by the work is thrown again here.
        /// </summary>
        public bool PerformWork(BackgroundWorker worker, string description)
        {
            _worker = worker;
            this.Text = description;
            _lblDescription.Text = description;
            _btnCancel.Enabled = worker.WorkerSupportsCancellation;

            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            try
            {
                this.ShowDialog();
            }
            finally
            {
                worker.ProgressChanged -= Worker_ProgressChanged;
                worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
            }

            if (_error != null)
            {
                ExceptionDispatchInfo.Capture(_error).Throw();
            }
            return _completed;
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, e.ProgressPercentage));
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _error = e.Error;
            _completed = e.Error == null && !e.Cancelled;
            _finished = true;
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The worker may have finished before the window was shown.
            if (_finished)
            {
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
        }

        /// <summary>
        /// Closing the window while the work runs asks the worker to stop instead; the window
        /// closes when it has.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_finished)
            {
                e.Cancel = true;
                CancelWork();
            }
            base.OnFormClosing(e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CancelWork();
        }

        private void CancelWork()
        {
            if (_worker != null && _worker.WorkerSupportsCancellation)
            {
                _worker.CancelAsync();
                _btnCancel.Enabled = false;
                _lblDescription.Text = "Cancelling ...";
            }
        }

        private void InitializeComponent()
        {
            this._lblDescription = new Label();
            this._progressBar = new ProgressBar();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblDescription
            // 
            this._lblDescription.Location = new Point(12, 12);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new Size(316, 20);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new Point(12, 38);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new Size(316, 20);
            this._progressBar.Minimum = 0;
            this._progressBar.Maximum = 100;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new Point(253, 68);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // StatusFrm
            // 
            this.ClientSize = new Size(340, 103);
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StatusFrm";
            this.ResumeLayout(false);
        }
    }
}
