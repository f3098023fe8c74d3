/*
 * Shows a list of error lines in a fixed dialog centred on its owner; OK closes it with
 * DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// Lists the files that could not be loaded.
    /// </summary>
    public class FrmError : Form
    {
        private Label _lblTitle;
        private ListBox _lstErrors;
        private Button _btnOk;

        public FrmError()
        {
            InitializeComponent();
        }

        public string[] Errors
        {
            set
            {
                // Clearing first makes each assignment replace the listed lines instead of adding
                // to them.
                _lstErrors.Items.Clear();
                _lstErrors.Items.AddRange(value);
            }
        }

        private void InitializeComponent()
        {
            this._lblTitle = new Label();
            this._lstErrors = new ListBox();
            this._btnOk = new Button();
            this.SuspendLayout();
            // 
            // _lblTitle
            // 
            this._lblTitle.Location = new Point(12, 9);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new Size(460, 20);
            this._lblTitle.Text = "These files could not be loaded:";
            // 
            // _lstErrors
            // 
            this._lstErrors.Location = new Point(12, 32);
            this._lstErrors.Name = "_lstErrors";
            this._lstErrors.Size = new Size(460, 186);
            this._lstErrors.HorizontalScrollbar = true;
            // 
            // _btnOk
            // 
            this._btnOk.DialogResult = DialogResult.OK;
            this._btnOk.Location = new Point(397, 226);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new Size(75, 23);
            this._btnOk.Text = "OK";
            // 
            // FrmError
            // 
            this.AcceptButton = this._btnOk;
            this.ClientSize = new Size(484, 261);
            this.Controls.Add(this._lblTitle);
            this.Controls.Add(this._lstErrors);
            this.Controls.Add(this._btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmError";
            this.Text = "Load Errors";
            this.ResumeLayout(false);
        }
    }
}
