using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashScreen
{
	/// <summary>
	/// Shows a splash form while the main window is being built. The form runs on the caller's
	/// thread; each status change repaints it.
	/// </summary>
	public static class Splasher
	{
		private static Form _splash;

		public static void Show(Type formType)
		{
			_splash = (Form)Activator.CreateInstance(formType);
			_splash.Show();
			_splash.Refresh();
		}

		public static string Status
		{
			set
			{
				((frmSplash)_splash).StatusInfo = value;
				_splash.Refresh();
			}
		}

		public static void Close()
		{
			_splash.Close();
			_splash = null;
		}
	}

	/// <summary>
	/// Borderless start-up form: the program's name and a status line.
	/// </summary>
	public class frmSplash : Form
	{
		private Label lblTitle;
		private Label lblStatus;

		public frmSplash()
		{
			InitializeComponent();
		}

		public string StatusInfo
		{
			set { lblStatus.Text = value; }
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblStatus = new Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = DockStyle.Fill;
			this.lblTitle.Font = new Font("Arial", 24F, FontStyle.Bold);
			this.lblTitle.Text = Application.ProductName;
			this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = DockStyle.Bottom;
			this.lblStatus.Height = 24;
			this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// frmSplash
			// 
			this.BackColor = Color.White;
			this.ClientSize = new Size(400, 200);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
