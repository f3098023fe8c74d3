/*
 * Lays out three 90-by-28 buttons at x = 0, 96 and 192 on a transparent 282-by-36 strip. Each
 * button's Click is forwarded to one public event, passing the click's EventArgs through
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
	/// <summary>
	/// The cover title's bar of Edit Cover, Edit Disk and Order DVD buttons, raising EditCover,
	/// EditDisk or OrderDvd when one is clicked.
	/// </summary>
	public class CoverNavigateControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private Button btnEditCover;
		private Button btnEditDisk;
		private Button btnOrderDvd;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.btnEditCover = new Button();
			this.btnEditDisk = new Button();
			this.btnOrderDvd = new Button();
			this.SuspendLayout();
			// 
			// btnEditCover
			// 
			this.btnEditCover.Location = new Point(0, 4);
			this.btnEditCover.Name = "btnEditCover";
			this.btnEditCover.Size = new Size(90, 28);
			this.btnEditCover.TabIndex = 0;
			this.btnEditCover.Text = "Edit Cover";
			this.btnEditCover.Click += new EventHandler(this.btnEditCover_Click);
			// 
			// btnEditDisk
			// 
			this.btnEditDisk.Location = new Point(96, 4);
			this.btnEditDisk.Name = "btnEditDisk";
			this.btnEditDisk.Size = new Size(90, 28);
			this.btnEditDisk.TabIndex = 1;
			this.btnEditDisk.Text = "Edit Disk";
			this.btnEditDisk.Click += new EventHandler(this.btnEditDisk_Click);
			// 
			// btnOrderDvd
			// 
			this.btnOrderDvd.Location = new Point(192, 4);
			this.btnOrderDvd.Name = "btnOrderDvd";
			this.btnOrderDvd.Size = new Size(90, 28);
			this.btnOrderDvd.TabIndex = 2;
			this.btnOrderDvd.Text = "Order DVD";
			this.btnOrderDvd.Click += new EventHandler(this.btnOrderDvd_Click);
			// 
			// CoverNavigateControl
			// 
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.btnEditCover);
			this.Controls.Add(this.btnEditDisk);
			this.Controls.Add(this.btnOrderDvd);
			this.Name = "CoverNavigateControl";
			this.Size = new Size(282, 36);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The buttons and their Click wiring exist only after InitializeComponent runs, so it has
		/// to come first.
		/// </summary>
		public CoverNavigateControl()
		{
			InitializeComponent();
		}

		public event EventHandler EditCover;
		public event EventHandler EditDisk;
		public event EventHandler OrderDvd;

		/// <summary>
		/// The events are raised with this control as sender.
		/// </summary>
		private void btnEditCover_Click(object sender, EventArgs e)
		{
			// With no subscriber a click is simply dropped, and the null check keeps it from
			// throwing.
			if (EditCover != null)
				EditCover(this, e);
		}

		private void btnEditDisk_Click(object sender, EventArgs e)
		{
			if (EditDisk != null)
				EditDisk(this, e);
		}

		private void btnOrderDvd_Click(object sender, EventArgs e)
		{
			if (OrderDvd != null)
				OrderDvd(this, e);
		}
	}
}
