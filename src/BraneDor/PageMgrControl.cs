/*
 * Shows the shared edit model's album pages as large thumbnails and carries out page edits through
 * the model or the commander, rebuilding the list after each. List positions equal page indexes
 * because UpdateList adds items in album order, so every handler passes the selected position
 * straight on. The title panel is not added to this control; the host places it through
 * TitlePanel. Album refreshes reach the list only after WireControl and only while
 * HandleModeChange has marked the page manager active.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elm;

namespace BraneDor
{
	/// <summary>
	/// The designer body of the page manager: the album's pages as thumbnails. The title offers
	/// editing, moving, copying, pasting and deleting the selected page.
	/// </summary>
	public class PageMgrControl : UserControl
	{
		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private ListView lvPages;
		private ImageList imageListPages;
		private FlowLayoutPanel pnlTitle;
		private Label lblTitle;
		private Button btnEdit;
		private Button btnMoveLeft;
		private Button btnMoveRight;
		private Button btnCopy;
		private Button btnPaste;
		private Button btnDelete;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvPages = new ListView();
			this.imageListPages = new ImageList(this.components);
			this.pnlTitle = new FlowLayoutPanel();
			this.lblTitle = new Label();
			this.btnEdit = new Button();
			this.btnMoveLeft = new Button();
			this.btnMoveRight = new Button();
			this.btnCopy = new Button();
			this.btnPaste = new Button();
			this.btnDelete = new Button();
			this.pnlTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListPages
			// 
			this.imageListPages.ColorDepth = ColorDepth.Depth24Bit;
			this.imageListPages.ImageSize = new Size(125, 125);
			// 
			// lvPages
			// 
			this.lvPages.Dock = DockStyle.Fill;
			this.lvPages.HideSelection = false;
			this.lvPages.LargeImageList = this.imageListPages;
			this.lvPages.MultiSelect = false;
			this.lvPages.Name = "lvPages";
			this.lvPages.TabIndex = 0;
			this.lvPages.View = View.LargeIcon;
			this.lvPages.DoubleClick += new EventHandler(this.btnEdit_Click);
			// 
			// pnlTitle
			// 
			this.pnlTitle.AutoSize = true;
			this.pnlTitle.Controls.Add(this.lblTitle);
			this.pnlTitle.Controls.Add(this.btnEdit);
			this.pnlTitle.Controls.Add(this.btnMoveLeft);
			this.pnlTitle.Controls.Add(this.btnMoveRight);
			this.pnlTitle.Controls.Add(this.btnCopy);
			this.pnlTitle.Controls.Add(this.btnPaste);
			this.pnlTitle.Controls.Add(this.btnDelete);
			this.pnlTitle.Name = "pnlTitle";
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
			this.lblTitle.Margin = new Padding(10, 9, 10, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Text = "Organize Pages";
			// 
			// btnEdit
			// 
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new Size(80, 26);
			this.btnEdit.Text = "Edit Page";
			this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
			// 
			// btnMoveLeft
			// 
			this.btnMoveLeft.Name = "btnMoveLeft";
			this.btnMoveLeft.Size = new Size(80, 26);
			this.btnMoveLeft.Text = "Move Left";
			this.btnMoveLeft.Click += new EventHandler(this.btnMoveLeft_Click);
			// 
			// btnMoveRight
			// 
			this.btnMoveRight.Name = "btnMoveRight";
			this.btnMoveRight.Size = new Size(80, 26);
			this.btnMoveRight.Text = "Move Right";
			this.btnMoveRight.Click += new EventHandler(this.btnMoveRight_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new Size(80, 26);
			this.btnCopy.Text = "Copy";
			this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
			// 
			// btnPaste
			// 
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Size = new Size(80, 26);
			this.btnPaste.Text = "Paste";
			this.btnPaste.Click += new EventHandler(this.btnPaste_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(80, 26);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// PageMgrControl
			// 
			this.BackColor = Color.White;
			this.Controls.Add(this.lvPages);
			this.Name = "PageMgrControl";
			this.pnlTitle.ResumeLayout(false);
			this.pnlTitle.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// True while the page manager is the shown mode; only then do album refreshes rebuild the
		/// list.
		/// </summary>
		private bool _active;

		public PageMgrControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The title bar shown above the list in the designer.
		/// </summary>
		public Control TitlePanel
		{
			get { return pnlTitle; }
		}

		/// <summary>
		/// Follows the album's page changes.
		/// </summary>
		public void WireControl(SBPixAlbumTrigger trigger)
		{
			trigger.Refresh += new SBPixAlbumTrigger.RefreshHandler(trigger_Refresh);
		}

		public void HandleModeChange(object sender, ModeChangeArgs args)
		{
			// Any other mode clears the flag, so refreshes are ignored until the page manager
			// shows again.
			_active = (args.OperatingMode == OperatingMode.PageManager);
		}

		/// <summary>
		/// Lists the album's pages in order, each as its thumbnail, with the current page
		/// selected.
		/// </summary>
		public void UpdateList()
		{
			EditModel model = Model;
			lvPages.BeginUpdate();
			lvPages.Items.Clear();
			// Images and items are cleared together so each item's image index stays equal to its
			// position.
			imageListPages.Images.Clear();

			int index = 0;
			foreach (Page page in model.AlbumPages)
			{
				imageListPages.Images.Add(page.ThumbNailImage);
				// Item text counts from 1 and the image index from 0: the third page shows as
				// "Page 3" with image 2.
				lvPages.Items.Add(new ListViewItem("Page " + (index + 1), index));
				index++;
			}

			int selected = model.SelectedAlbumPageIndex;
			// An index of -1 or one past the last page leaves nothing selected.
			if (selected >= 0 && selected < lvPages.Items.Count)
			{
				lvPages.Items[selected].Selected = true;
				lvPages.Items[selected].EnsureVisible();
			}
			lvPages.EndUpdate();
		}

		private EditModel Model
		{
			get { return BraneDorConfig.GetInstance().Model; }
		}

		/// <summary>
		/// The selected page's index, or -1.
		/// </summary>
		private int SelectedIndex
		{
			// MultiSelect is off, so at most one index is selected.
			get { return (lvPages.SelectedIndices.Count > 0) ? lvPages.SelectedIndices[0] : -1; }
		}

		private void trigger_Refresh(SBPixAlbumRefreshArgs args)
		{
			if (_active)
			{
				UpdateList();
			}
		}

		#region Event Handlers

		/// <summary>
		/// Makes the selected page the current one and goes to the editor.
		/// </summary>
		private void btnEdit_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			if (index >= 0)
			{
				Model.SetPageByIndex(index);
				BraneDorConfig.GetInstance().TabGroup.SelectTabPage("Scraps");
			}
		}

		private void btnMoveLeft_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			// The first page has no left neighbor, so index 0 and -1 both do nothing.
			if (index > 0)
			{
				Model.ReorderPages(index, index - 1, 1);
				UpdateList();
			}
		}

		private void btnMoveRight_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			// With five pages, index 4 is the last and cannot move right.
			if (index >= 0 && index < lvPages.Items.Count - 1)
			{
				Model.ReorderPages(index, index + 1, 1);
				UpdateList();
			}
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			if (index >= 0)
			{
				Model.CopyPage(index);
			}
		}

		/// <summary>
		/// The copied page goes after the selected page, or at the end when none is selected.
		/// </summary>
		private void btnPaste_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			// Selecting the second page (index 1) passes 2.
			Model.PastePage((index >= 0) ? index + 1 : -1);
			UpdateList();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			if (index >= 0)
			{
				// Deleting goes through the commander by the command name "PageDelete" with the
				// index, not through the model.
				BraneDorConfig.GetInstance().Commander.Execute("PageDelete", index);
				UpdateList();
			}
		}

		#endregion
	}
}
