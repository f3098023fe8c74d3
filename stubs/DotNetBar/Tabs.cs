// Stand-in for DevComponents DotNetBar: TabControl with its TabItems and TabControlPanels. The
// tabs are drawn as a plain strip along the top; a click on a tab (or setting SelectedTab) shows
// the panel attached to that tab and raises SelectedTabChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>Holds the delegate type of TabControl.SelectedTabChanged.</summary>
	public class TabStrip
	{
		public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);
	}

	public class TabStripTabChangedEventArgs : EventArgs
	{
		private readonly TabItem _newTab;

		public TabStripTabChangedEventArgs(TabItem newTab)
		{
			_newTab = newTab;
		}

		/// <summary>The tab that is selected now.</summary>
		public TabItem NewTab
		{
			get { return _newTab; }
		}
	}

	/// <summary>A tab of a TabControl; AttachedControl is the panel it shows.</summary>
	public class TabItem : Component
	{
		private string _name = "";
		private string _text = "";
		private Control _attachedControl;
		internal TabControl Owner;

		public TabItem()
		{
		}

		public TabItem(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				if (Owner != null)
				{
					Owner.TabsChanged();
				}
			}
		}

		public Control AttachedControl
		{
			get { return _attachedControl; }
			set
			{
				_attachedControl = value;
				if (Owner != null)
				{
					Owner.ShowSelectedPanel();
				}
			}
		}

		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }

		public override string ToString()
		{
			return _text;
		}
	}

	/// <summary>The panel a tab shows.</summary>
	public class TabControlPanel : Panel
	{
		private readonly ItemStyle _style = new ItemStyle();
		private TabItem _tabItem;

		public ItemStyle Style
		{
			get { return _style; }
		}

		public TabItem TabItem
		{
			get { return _tabItem; }
			set
			{
				_tabItem = value;
				if (value != null && value.AttachedControl == null)
				{
					value.AttachedControl = this;
				}
			}
		}
	}

	/// <summary>The tabs of a TabControl, in the order they were added.</summary>
	public class TabsCollection : IEnumerable
	{
		private readonly List<TabItem> _items = new List<TabItem>();
		private readonly TabControl _owner;

		internal TabsCollection(TabControl owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public TabItem this[int index]
		{
			get { return _items[index]; }
		}

		public int Add(TabItem tab)
		{
			_items.Add(tab);
			tab.Owner = _owner;
			_owner.TabAdded(tab);
			return _items.Count - 1;
		}

		public int IndexOf(TabItem tab)
		{
			return _items.IndexOf(tab);
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}

	/// <summary>A strip of tabs over the panels attached to them; only the selected tab's panel
	/// is visible.</summary>
	public class TabControl : Control, ISupportInitialize
	{
		private const int TabPadding = 8;
		private const int TabGap = 2;

		private readonly TabsCollection _tabs;
		private readonly TabColorScheme _colorScheme = new TabColorScheme();
		private TabItem _selectedTab;
		private int _selectedTabIndex = -1;
		private Font _selectedTabFont;
		private bool _initializing;
		private readonly List<Rectangle> _tabBounds = new List<Rectangle>();
		private int _stripHeight;

		public event TabStrip.SelectedTabChangedEventHandler SelectedTabChanged;

		public TabControl()
		{
			_tabs = new TabsCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			ComputeTabBounds();
		}

		public TabsCollection Tabs
		{
			get { return _tabs; }
		}

		public TabColorScheme ColorScheme
		{
			get { return _colorScheme; }
		}

		public bool CanReorderTabs { get; set; }
		public eTabStripStyle Style { get; set; }
		public eTabLayoutType TabLayoutType { get; set; }

		public Font SelectedTabFont
		{
			get { return _selectedTabFont ?? Font; }
			set
			{
				_selectedTabFont = value;
				TabsChanged();
			}
		}

		/// <summary>May be set before the tabs are added: the tab at that index is then selected
		/// when it is added.</summary>
		public int SelectedTabIndex
		{
			get { return _selectedTab == null ? _selectedTabIndex : _tabs.IndexOf(_selectedTab); }
			set
			{
				_selectedTabIndex = value;
				if (value >= 0 && value < _tabs.Count)
				{
					SelectedTab = _tabs[value];
				}
			}
		}

		/// <summary>Setting another tab shows its panel and raises SelectedTabChanged at once.</summary>
		public TabItem SelectedTab
		{
			get { return _selectedTab; }
			set
			{
				if (value == _selectedTab)
				{
					return;
				}
				_selectedTab = value;
				if (value != null)
				{
					_selectedTabIndex = _tabs.IndexOf(value);
				}
				ShowSelectedPanel();
				Invalidate();
				OnSelectedTabChanged(new TabStripTabChangedEventArgs(value));
			}
		}

		protected virtual void OnSelectedTabChanged(TabStripTabChangedEventArgs e)
		{
			if (SelectedTabChanged != null)
			{
				SelectedTabChanged(this, e);
			}
		}

		/// <summary>The room below the tab strip, which docked panels fill.</summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = ClientRectangle;
				return new Rectangle(r.X, r.Y + _stripHeight, r.Width, Math.Max(0, r.Height - _stripHeight));
			}
		}

		public void BeginInit()
		{
			_initializing = true;
		}

		public void EndInit()
		{
			_initializing = false;
			ShowSelectedPanel();
			TabsChanged();
		}

		internal void TabAdded(TabItem tab)
		{
			if (_selectedTab == null && _tabs.IndexOf(tab) == Math.Max(0, _selectedTabIndex))
			{
				SelectedTab = tab;
			}
			ShowSelectedPanel();
			TabsChanged();
		}

		internal void TabsChanged()
		{
			ComputeTabBounds();
			if (!_initializing)
			{
				PerformLayout();
			}
			Invalidate();
		}

		/// <summary>Shows the selected tab's panel and hides the panels of the other tabs.</summary>
		internal void ShowSelectedPanel()
		{
			foreach (TabItem tab in _tabs)
			{
				if (tab.AttachedControl != null && tab != _selectedTab)
				{
					tab.AttachedControl.Visible = false;
				}
			}
			if (_selectedTab != null && _selectedTab.AttachedControl != null)
			{
				_selectedTab.AttachedControl.Visible = true;
				_selectedTab.AttachedControl.BringToFront();
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			ShowSelectedPanel();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Panels docked while the layout was suspended take their room now.
			PerformLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			TabsChanged();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			TabsChanged();
		}

		/// <summary>Lays the tabs out left to right, starting a new row where one is full.</summary>
		private void ComputeTabBounds()
		{
			_tabBounds.Clear();
			int rowHeight = Math.Max(Font.Height, SelectedTabFont.Height) + TabPadding;
			int width = Math.Max(1, ClientSize.Width);
			int x = 0;
			int y = 0;
			foreach (TabItem tab in _tabs)
			{
				Size text = TextRenderer.MeasureText(tab.Text, SelectedTabFont);
				int w = text.Width + 2 * TabPadding;
				if (x > 0 && x + w > width)
				{
					x = 0;
					y += rowHeight;
				}
				_tabBounds.Add(new Rectangle(x, y, w, rowHeight));
				x += w + TabGap;
			}
			int height = y + rowHeight + 1;
			if (height != _stripHeight)
			{
				_stripHeight = height;
				if (!_initializing)
				{
					PerformLayout();
				}
			}
		}

		/// <summary>Index of the tab under the point, or -1.</summary>
		public int HitTestTab(Point p)
		{
			for (int i = 0; i < _tabBounds.Count; i++)
			{
				if (_tabBounds[i].Contains(p))
				{
					return i;
				}
			}
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				int index = HitTestTab(e.Location);
				if (index >= 0)
				{
					SelectedTab = _tabs[index];
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle strip = new Rectangle(0, 0, ClientSize.Width, _stripHeight);
			using (Brush b = new SolidBrush(BackColor))
			{
				g.FillRectangle(b, strip);
			}
			for (int i = 0; i < _tabBounds.Count && i < _tabs.Count; i++)
			{
				TabItem tab = _tabs[i];
				Rectangle r = _tabBounds[i];
				bool selected = tab == _selectedTab;
				Color back = selected ? SystemColors.Window : SystemColors.Control;
				using (Brush b = new SolidBrush(back))
				{
					g.FillRectangle(b, r);
				}
				g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				TextRenderer.DrawText(g, tab.Text, selected ? SelectedTabFont : Font, r, ForeColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
			g.DrawLine(SystemPens.ControlDark, 0, _stripHeight - 1, ClientSize.Width, _stripHeight - 1);
		}
	}
}
