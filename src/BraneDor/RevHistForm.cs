/*
 * Shows the product name and version in a fixed read-only text box, filled in after
 * InitializeComponent creates it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// Revision history: the version of the program that runs.
	/// </summary>
	public class RevHistForm : Form
	{
		private TextBox txtHistory;

		public RevHistForm()
		{
			InitializeComponent();
			this.txtHistory.Text = Application.ProductName + " " + Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.txtHistory = new TextBox();
			this.SuspendLayout();
			// 
			// txtHistory
			// 
			this.txtHistory.Dock = DockStyle.Fill;
			this.txtHistory.Multiline = true;
			this.txtHistory.ReadOnly = true;
			this.txtHistory.ScrollBars = ScrollBars.Vertical;
			// 
			// RevHistForm
			// 
			this.ClientSize = new Size(400, 300);
			this.Controls.Add(this.txtHistory);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Revision History";
			this.ResumeLayout(false);
		}
	}
}
