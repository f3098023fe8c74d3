/*
 * Asks modally for one line of text: Show fills the caption, prompt and starting text, then blocks
 * in ShowDialog, and afterwards the caller reads Input. OK and Cancel close it through their
 * DialogResult, and Enter and Escape press them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// Asks for one line of text.
	/// </summary>
	public class InputDialog : Form
	{
		private Label lblPrompt;
		private TextBox txtInput;
		private Button btnOk;
		private Button btnCancel;

		public InputDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the dialog with the given caption, prompt and starting text; Input holds the
		/// text afterwards.
		/// </summary>
		public DialogResult Show(string caption, string prompt, string text)
		{
			this.Text = caption;
			this.lblPrompt.Text = prompt;
			this.txtInput.Text = text;
			return ShowDialog();
		}

		public string Input
		{
			get { return txtInput.Text; }
		}

		private void InitializeComponent()
		{
			this.lblPrompt = new Label();
			this.txtInput = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new Point(12, 12);
			this.lblPrompt.Size = new Size(300, 20);
			// 
			// txtInput
			// 
			this.txtInput.Location = new Point(12, 36);
			this.txtInput.Size = new Size(300, 20);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(156, 68);
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(237, 68);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// InputDialog
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(324, 103);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
