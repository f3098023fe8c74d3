/*
 * Shows the running application's product name and version in a fixed dialog closed by OK or
 * Escape.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// Help > About: the program's name and version.
	/// </summary>
	public class AboutBox : Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Button btnOk;

		public AboutBox()
		{
			// The labels exist only after this call, so their texts are set after it.
			InitializeComponent();
			this.lblProduct.Text = Application.ProductName;
			this.lblVersion.Text = "Version " + Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.btnOk = new Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new Font("Arial", 14F, FontStyle.Bold);
			this.lblProduct.Location = new Point(12, 12);
			this.lblProduct.Size = new Size(300, 30);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new Point(12, 50);
			this.lblVersion.Size = new Size(300, 20);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(237, 85);
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.ClientSize = new Size(324, 120);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
