/*
 * Switches between a Preview page and a Page Mgr page inside pnlPage and turns remote control
 * presses into actions on the shared view model. The page buttons pass their Tag names to the tab
 * group instead of swapping panels here; DisplayControl does the swap. AddDefaultControls must run
 * before any button or remote press, since both handlers read the configuration it stores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalnoLio;
using Elm;
using Elm.Draw;

namespace BraneDor
{
	/// <summary>
	/// The View tab. Its page "Preview" holds the remote control that moves through the album
	/// preview; its page "Page Mgr" goes with the page manager shown in the designer.
	/// </summary>
	public class ViewPanelControl : UserControl
	{
		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private FlowLayoutPanel pnlButtons;
		private Button btnPreview;
		private Button btnPageMgr;
		private Panel pnlPage;
		private Panel pnlPreview;
		private RemoteControl remoteControl;
		private Label lblPreview;
		private Panel pnlPageMgr;
		private Label lblPageMgr;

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
			this.btnPreview = new Button();
			this.btnPageMgr = new Button();
			this.pnlPage = new Panel();
			this.pnlPreview = new Panel();
			this.remoteControl = new RemoteControl();
			this.lblPreview = new Label();
			this.pnlPageMgr = new Panel();
			this.lblPageMgr = new Label();
			this.pnlButtons.SuspendLayout();
			this.pnlPage.SuspendLayout();
			this.pnlPreview.SuspendLayout();
			this.pnlPageMgr.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.AutoSize = true;
			this.pnlButtons.Controls.Add(this.btnPreview);
			this.pnlButtons.Controls.Add(this.btnPageMgr);
			this.pnlButtons.Dock = DockStyle.Top;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.TabIndex = 0;
			// 
			// btnPreview
			// 
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new Size(90, 24);
			this.btnPreview.TabIndex = 0;
			this.btnPreview.Tag = "Preview";
			this.btnPreview.Text = "Preview";
			this.btnPreview.Click += new EventHandler(this.PageButtonClick);
			// 
			// btnPageMgr
			// 
			this.btnPageMgr.Name = "btnPageMgr";
			this.btnPageMgr.Size = new Size(90, 24);
			this.btnPageMgr.TabIndex = 1;
			this.btnPageMgr.Tag = "Page Mgr";
			this.btnPageMgr.Text = "Organize";
			this.btnPageMgr.Click += new EventHandler(this.PageButtonClick);
			// 
			// pnlPage
			// 
			this.pnlPage.Controls.Add(this.pnlPreview);
			this.pnlPage.Dock = DockStyle.Fill;
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.TabIndex = 1;
			// 
			// pnlPreview
			// 
			this.pnlPreview.Controls.Add(this.lblPreview);
			this.pnlPreview.Controls.Add(this.remoteControl);
			this.pnlPreview.Dock = DockStyle.Fill;
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Tag = "Preview";
			// 
			// remoteControl
			// 
			this.remoteControl.Location = new Point(25, 10);
			this.remoteControl.Name = "remoteControl";
			this.remoteControl.Size = new Size(150, 150);
			this.remoteControl.TabIndex = 0;
			this.remoteControl.Action += new RemoteControl.ActionHandler(this.remoteControl_Action);
			// 
			// lblPreview
			// 
			this.lblPreview.Location = new Point(5, 170);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new Size(195, 60);
			this.lblPreview.Text = "The arrows move between the page's buttons and videos; the center selects: a button turns the page, a video plays.";
			// 
			// pnlPageMgr
			// 
			this.pnlPageMgr.Controls.Add(this.lblPageMgr);
			this.pnlPageMgr.Dock = DockStyle.Fill;
			this.pnlPageMgr.Name = "pnlPageMgr";
			this.pnlPageMgr.Tag = "Page Mgr";
			// 
			// lblPageMgr
			// 
			this.lblPageMgr.Location = new Point(5, 10);
			this.lblPageMgr.Name = "lblPageMgr";
			this.lblPageMgr.Size = new Size(195, 80);
			this.lblPageMgr.Text = "Select a page in the list to move, copy, paste or delete it; double-click a page to edit it.";
			// 
			// ViewPanelControl
			// 
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.pnlButtons);
			this.Name = "ViewPanelControl";
			this.Size = new Size(206, 371);
			this.pnlButtons.ResumeLayout(false);
			this.pnlPreview.ResumeLayout(false);
			this.pnlPageMgr.ResumeLayout(false);
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private BraneDorConfig _config;
		/// <summary>
		/// The page shown; its Tag is its name.
		/// </summary>
		private Control _activeControl;

		public ViewPanelControl()
		{
			InitializeComponent();
			// InitializeComponent put only pnlPreview into pnlPage, so the Page Mgr panel stays
			// out of view until DisplayControl swaps it in.
			_activeControl = pnlPreview;
		}

		public void AddDefaultControls()
		{
			_config = BraneDorConfig.GetInstance();
		}

		public RemoteControl GetRemoteControl()
		{
			return remoteControl;
		}

		public string GetActiveControlName()
		{
			return _activeControl.Tag.ToString();
		}

		/// <summary>
		/// Shows the page "Preview" or "Page Mgr"; any other name is not on this tab.
		/// </summary>
		public bool DisplayControl(string name)
		{
			Control page = null;
			if (name == "Preview")
			{
				page = pnlPreview;
			}
			else if (name == "Page Mgr")
			{
				page = pnlPageMgr;
			}

			if (page == null)
			{
				return false;
			}

			// Asking for the page already shown changes nothing but still returns true.
			if (page != _activeControl)
			{
				pnlPage.Controls.Remove(_activeControl);
				pnlPage.Controls.Add(page);
				_activeControl = page;
			}
			return true;
		}

		private void PageButtonClick(object sender, EventArgs e)
		{
			_config.TabGroup.SelectTabPage(((Control)sender).Tag.ToString());
		}

		/// <summary>
		/// The arrows move the highlight through the page's buttons and videos in their order;
		/// the center follows the highlighted button to the previous or next page, or plays the
		/// highlighted video.
		/// </summary>
		private void remoteControl_Action(object sender, RemoteControl.ActionArgs args)
		{
			ViewModel model = _config.ViewModel;
			switch (args.ControlId)
			{
				// The picks are one ordered list, so left and up both step back, and right and
				// down both step forward.
				case RemoteControl.ControlId.ControlLeft:
				case RemoteControl.ControlId.ControlUp:
					MoveHighlight(model.Picks, -1);
					break;

				case RemoteControl.ControlId.ControlRight:
				case RemoteControl.ControlId.ControlDown:
					MoveHighlight(model.Picks, 1);
					break;

				case RemoteControl.ControlId.ControlCenter:
					SelectHighlighted(model);
					break;
			}
		}

		/// <summary>
		/// Steps round: past the last element the first is highlighted again.
		/// </summary>
		private void MoveHighlight(ViewPickCollection picks, int step)
		{
			if (picks.Count > 0)
			{
				// Adding Count keeps the value from going negative: with 4 picks, stepping back
				// from 0 gives (0 - 1 + 4) % 4 = 3, and forward from 3 gives 0.
				picks.PickIndex = (picks.PickIndex + step + picks.Count) % picks.Count;
			}
		}

		private void SelectHighlighted(ViewModel model)
		{
			// Any pick that is not an ElmButton is played as a video; a button with another
			// command does nothing.
			ElmButton button = model.Picks.Pick as ElmButton;
			if (button == null)
			{
				model.OnPlayVideo();
			}
			else if (button.Command == NavCommand.Next)
			{
				model.Pages.Next();
			}
			else if (button.Command == NavCommand.Prev)
			{
				model.Pages.Previous();
			}
		}
	}
}
