/*
 * Builds a title bar from an upper and a lower flanker panel. BaseTitlePanel creates each panel
 * the first time it is read and adds it to its own Controls. TitlePanel's constructor fills the
 * lower panel with two labels; only when navigation is asked for does it fill the upper panel with
 * an icon tray and a NavigateControl. SetPage picks the navigation state from a page number and a
 * page count, and the two text setters change the labels.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Elm
{
	public class BaseTitlePanel : Utility.TopBottomPanel
	{
		private Utility.FlankerPanel _upperPanel;
		private Utility.FlankerPanel _lowerPanel;
		
		public BaseTitlePanel()
		{			
		}
		protected Utility.FlankerPanel UpperPanel
		{
			get
			{
				if (_upperPanel == null)
				{
					_upperPanel = CreateUpperPanel();
				}
				return _upperPanel;
			}
			set
			{
				// A null value is ignored, and an assigned panel is only stored, not added to
				// Controls as created panels are.
				if (value != null)
				{
					_upperPanel = value;
				}
			}
		}
		protected Utility.FlankerPanel LowerPanel
		{
			get
			{
				if (_lowerPanel == null)
				{
					_lowerPanel = CreateLowerPanel();
				}
				return _lowerPanel;
			}
			set
			{
				if (value != null)
				{
					_lowerPanel = value;
				}
			}
		}

		#region initializeCode		
		//================= Lower Panel ========================
		Utility.FlankerPanel CreateLowerPanel()
		{			
			Utility.FlankerPanel lowerPanel = new Utility.FlankerPanel();
			lowerPanel.Name = "LowerPanel";
			Controls.Add(lowerPanel);
			return lowerPanel;
		}
		//================= Upper Panel ========================
		Utility.FlankerPanel CreateUpperPanel()
		{
			Utility.FlankerPanel panel = new Utility.FlankerPanel();			
			panel.Name = "UpperPanel";			
			Controls.Add(panel);
			return panel;
		}
		#endregion
	}
	public class TitlePanel : BaseTitlePanel
	{
		NavigateControl _navigate;
		IconTray _iconTray;
		public TitlePanel() : this(false)
		{			
		}
		public TitlePanel(bool hasNavigate)
		{
			// Without navigation UpperPanel is never read, so no upper panel is created and
			// NavigateControl and IconTray stay null.
			if (hasNavigate)
			{
				_navigate = new NavigateControl();
				InitializeUpperPanel();
			}
			InitializeLowerPanel();
		}
		public NavigateControl NavigateControl
		{
			get
			{
				return _navigate;
			}
		}
		public IconTray IconTray
		{
			get
			{
				return _iconTray;
			}
		}

		public void SetPage(int page, int range)
		{
			if (NavigateControl != null)
			{
				// With a range of 5, page 1 gives the first-page state, page 5 the last and page 3
				// the middle; page 1 of 1 gives the one-page state.
				if (page == 1 && range == 1)
				{
					NavigateControl.SetOnePage();
				}
				else if (page == 1)
				{
					NavigateControl.SetFirstPage();
				}
				else if (page == range)
				{
					NavigateControl.SetLastPage();
				}
				else
				{
					NavigateControl.SetMiddlePage();
				}
			}			
		}
		/// <summary>
		/// Created with the object, so both labels exist before the constructor body lays them out
		/// in InitializeLowerPanel.
		/// </summary>
		Label _centerLabel = new Label();
		Label _leftLabel = new Label();
		public void SetMessageText(string text)
		{
			_centerLabel.Text = text;
		}
		public void SetLeftMessageText(string text)
		{
			_leftLabel.Text = text;
		}

		#region initializeCode
		//================= Upper Panel ========================
		void InitializeUpperPanel()
		{
			//icon tray
			_iconTray = new IconTray();
			UpperPanel.Controls.Add(_iconTray);
			//navigate
			_navigate.Name = "UpperPanel-NavigateControl";
			UpperPanel.Controls.Add(_navigate);
		}
		//================= Lower Panel ========================
		void InitializeLowerPanel()
		{
			//left label			
			_leftLabel.Name = "LowerPanel-Label";
			_leftLabel.Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
			_leftLabel.Margin = new Padding(10, 3, 3, 3);
			LowerPanel.Controls.Add(_leftLabel);
			//label
			_centerLabel.Name = "LowerPanel-Label";
			_centerLabel.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
			_centerLabel.AutoSize = true;
			LowerPanel.Controls.Add(_centerLabel);			
		}
		#endregion
	}	
}
