using System;
using System.Drawing;
using System.Windows.Forms;
using Elm;

namespace BraneDor
{
	/// <summary>
	/// The Make DVD tab. Its page "CreateCover" is the catalog panel of the case and disc
	/// designer; its page "Order" orders the album as a DVD.
	/// </summary>
	public class makeDVDPanel : UserControl
	{
		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private FlowLayoutPanel pnlButtons;
		private Button btnCover;
		private Button btnOrder;
		private Panel pnlPage;
		private CreateDVDCover createDVDCover;
		private Panel pnlOrder;
		private Label lblOrder;
		private Button btnOrderDvd;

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
			this.pnlButtons = new FlowLayoutPanel();
			this.btnCover = new Button();
			this.btnOrder = new Button();
			this.pnlPage = new Panel();
			this.createDVDCover = new CreateDVDCover();
			this.pnlOrder = new Panel();
			this.lblOrder = new Label();
			this.btnOrderDvd = new Button();
			this.pnlButtons.SuspendLayout();
			this.pnlPage.SuspendLayout();
			this.pnlOrder.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.AutoSize = true;
			this.pnlButtons.Controls.Add(this.btnCover);
			this.pnlButtons.Controls.Add(this.btnOrder);
			this.pnlButtons.Dock = DockStyle.Top;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.TabIndex = 0;
			// 
			// btnCover
			// 
			this.btnCover.Name = "btnCover";
			this.btnCover.Size = new Size(90, 24);
			this.btnCover.TabIndex = 0;
			this.btnCover.Tag = "CreateCover";
			this.btnCover.Text = "DVD Cover";
			this.btnCover.Click += new EventHandler(this.PageButtonClick);
			// 
			// btnOrder
			// 
			this.btnOrder.Name = "btnOrder";
			this.btnOrder.Size = new Size(90, 24);
			this.btnOrder.TabIndex = 1;
			this.btnOrder.Tag = "Order";
			this.btnOrder.Text = "Order";
			this.btnOrder.Click += new EventHandler(this.PageButtonClick);
			// 
			// pnlPage
			// 
			this.pnlPage.Controls.Add(this.createDVDCover);
			this.pnlPage.Dock = DockStyle.Fill;
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.TabIndex = 1;
			// 
			// createDVDCover
			// 
			this.createDVDCover.Dock = DockStyle.Fill;
			this.createDVDCover.Name = "createDVDCover";
			// 
			// pnlOrder
			// 
			this.pnlOrder.Controls.Add(this.lblOrder);
			this.pnlOrder.Controls.Add(this.btnOrderDvd);
			this.pnlOrder.Dock = DockStyle.Fill;
			this.pnlOrder.Name = "pnlOrder";
			this.pnlOrder.Tag = "Order";
			// 
			// lblOrder
			// 
			this.lblOrder.Location = new Point(5, 10);
			this.lblOrder.Name = "lblOrder";
			this.lblOrder.Size = new Size(195, 60);
			this.lblOrder.Text = "Order this album as a DVD. The album and its case and disc covers are checked first.";
			// 
			// btnOrderDvd
			// 
			this.btnOrderDvd.Location = new Point(5, 75);
			this.btnOrderDvd.Name = "btnOrderDvd";
			this.btnOrderDvd.Size = new Size(100, 28);
			this.btnOrderDvd.TabIndex = 0;
			this.btnOrderDvd.Text = "Order DVD";
			this.btnOrderDvd.Click += new EventHandler(this.btnOrderDvd_Click);
			// 
			// makeDVDPanel
			// 
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.pnlButtons);
			this.Name = "makeDVDPanel";
			this.Size = new Size(206, 371);
			this.pnlButtons.ResumeLayout(false);
			this.pnlOrder.ResumeLayout(false);
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// The page shown; its Tag is its name.
		/// </summary>
		private Control _activeControl;
		private bool _coverCanvasWired;

		public makeDVDPanel()
		{
			InitializeComponent();
			_activeControl = createDVDCover;
		}

		public string GetActiveControlName()
		{
			return _activeControl.Tag.ToString();
		}

		/// <summary>
		/// Shows the page "CreateCover" or "Order"; any other name is not on this tab.
		/// </summary>
		public bool DisplayControl(string name)
		{
			Control page = null;
			if (name == "CreateCover")
			{
				page = createDVDCover;
			}
			else if (name == "Order")
			{
				page = pnlOrder;
			}

			if (page == null)
			{
				return false;
			}

			WireCoverCanvas();
			ShowPage(page);
			return true;
		}

		/// <summary>
		/// Shows the cover catalog panel again, which puts the model on the case or disc page.
		/// </summary>
		public void UpdateCreateCover()
		{
			ShowPage(createDVDCover);
			createDVDCover.UpdateCoverDisplay();
		}

		/// <summary>
		/// Orders the selected album as a DVD: the order manager gets the album, its pages and
		/// the output folder, and Build takes the order through verification, payment, packing
		/// and upload.
		/// </summary>
		public void CreateDVD()
		{
			BraneDorConfig config = BraneDorConfig.GetInstance();
			EditModel model = config.Model;
			model.SavePage();

			Dvd.DvdOrderManager orderManager = new Dvd.DvdOrderManager();
			orderManager.OutPath = config.DvdOutputPath;
			orderManager.SetAlbum(model.SelectedAlbum);
			orderManager.AddPageRange(model.AlbumPages);
			ShowOrderOutcome(orderManager.Build());
		}

		/// <summary>
		/// Tells the user how the order ended; what was wrong with an album that was not ready
		/// has been shown in the order dialog.
		/// </summary>
		private static void ShowOrderOutcome(Dvd.IOrderResults results)
		{
			if (results.OrderComplete)
			{
				MessageBox.Show("Your DVD order has been sent.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (results.OrderFailed)
			{
				MessageBox.Show("The DVD order failed: the album could not be sent. Please try again later.",
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (results.OrderCancel)
			{
				MessageBox.Show("The DVD order was not completed.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void ShowPage(Control page)
		{
			if (page != _activeControl)
			{
				pnlPage.Controls.Remove(_activeControl);
				pnlPage.Controls.Add(page);
				_activeControl = page;
			}
		}

		/// <summary>
		/// The cover canvas exists only once the main window's configuration does, so its Order
		/// DVD button is joined when this tab is first used.
		/// </summary>
		private void WireCoverCanvas()
		{
			if (!_coverCanvasWired)
			{
				CoverCanvas coverCanvas = BraneDorConfig.GetInstance().CoverCanvas;
				coverCanvas.OrderDvd += new EventHandler(CoverCanvas_OrderDvd);
				_coverCanvasWired = true;
			}
		}

		private void CoverCanvas_OrderDvd(object sender, EventArgs e)
		{
			CreateDVD();
		}

		private void btnOrderDvd_Click(object sender, EventArgs e)
		{
			CreateDVD();
		}

		private void PageButtonClick(object sender, EventArgs e)
		{
			BraneDorConfig.GetInstance().TabGroup.SelectTabPage(((Control)sender).Tag.ToString());
		}
	}
}
