// Stand-in for DevComponents DotNetBar: ButtonItem (a menu item that pops up its sub items as a
// context menu), ColorPickerDropDown (a menu item offering a choice of colours) and the collection
// of sub items. The popup is a Windows Forms ContextMenuStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A menu item with a name, text and image; its sub items form its popup menu.</summary>
	public class ButtonItem
	{
		private string _name = "";
		private string _text = "";
		private Image _image;
		private bool _beginGroup;
		private bool _visible = true;
		private eDotNetBarStyle _style = eDotNetBarStyle.Office2003;
		private readonly SubItemsCollection _subItems;
		private ContextMenuStrip _popup;
		internal ButtonItem Parent;
		internal DotNetBarManager Manager;

		public event EventHandler Click;

		public ButtonItem()
		{
			_subItems = new SubItemsCollection(this);
		}

		public ButtonItem(string name, string text) : this()
		{
			_name = name;
			_text = text;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public Image Image
		{
			get { return _image; }
			set { _image = value; }
		}

		/// <summary>True puts a separator line before this item.</summary>
		public bool BeginGroup
		{
			get { return _beginGroup; }
			set { _beginGroup = value; }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		public eDotNetBarStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		public SubItemsCollection SubItems
		{
			get { return _subItems; }
		}

		/// <summary>Does what a click on the item does: raises its Click and the ItemClick of the
		/// manager its popup is registered with.</summary>
		public void RaiseClick()
		{
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
			}
			DotNetBarManager manager = FindManager();
			if (manager != null)
			{
				manager.OnItemClick(this);
			}
		}

		private DotNetBarManager FindManager()
		{
			for (ButtonItem item = this; item != null; item = item.Parent)
			{
				if (item.Manager != null)
				{
					return item.Manager;
				}
			}
			return null;
		}

		/// <summary>Shows the sub items as a popup menu at the given screen point.</summary>
		public void PopupMenu(Point screenPoint)
		{
			if (_popup != null)
			{
				_popup.Dispose();
			}
			_popup = new ContextMenuStrip();
			FillItems(_popup.Items, _subItems);
			_popup.Show(screenPoint);
		}

		/// <summary>The menu entries of the visible items, in the order they were added.</summary>
		internal static void FillItems(ToolStripItemCollection target, SubItemsCollection items)
		{
			foreach (ButtonItem item in items)
			{
				if (!item.Visible)
				{
					continue;
				}
				if (item.BeginGroup && target.Count > 0)
				{
					target.Add(new ToolStripSeparator());
				}
				target.Add(item.CreateMenuEntry());
			}
		}

		internal virtual ToolStripItem CreateMenuEntry()
		{
			ToolStripMenuItem entry = new ToolStripMenuItem(_text, _image);
			entry.Name = _name;
			if (_subItems.Count > 0)
			{
				FillItems(entry.DropDownItems, _subItems);
			}
			else
			{
				entry.Click += delegate { RaiseClick(); };
			}
			return entry;
		}
	}

	/// <summary>A menu item whose drop-down offers colours; choosing one sets SelectedColor and
	/// raises SelectedColorChanged.</summary>
	public class ColorPickerDropDown : ButtonItem
	{
		private static readonly Color[] StandardColors =
		{
			Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White,
			Color.DarkRed, Color.Red, Color.Orange, Color.Gold, Color.Yellow,
			Color.DarkGreen, Color.Green, Color.LimeGreen, Color.Olive, Color.Teal,
			Color.Navy, Color.Blue, Color.DodgerBlue, Color.SkyBlue, Color.Cyan,
			Color.Indigo, Color.Purple, Color.Magenta, Color.HotPink, Color.Pink,
			Color.SaddleBrown, Color.Chocolate, Color.Tan, Color.Beige, Color.Ivory
		};

		private Color _selectedColor = Color.Empty;
		private bool _displayThemeColors = true;

		public event EventHandler SelectedColorChanged;

		public ColorPickerDropDown()
		{
		}

		public ColorPickerDropDown(string name, string text) : base(name, text)
		{
		}

		public bool DisplayThemeColors
		{
			get { return _displayThemeColors; }
			set { _displayThemeColors = value; }
		}

		/// <summary>The colour last chosen; setting another one raises SelectedColorChanged.</summary>
		public Color SelectedColor
		{
			get { return _selectedColor; }
			set
			{
				if (_selectedColor != value)
				{
					_selectedColor = value;
					if (SelectedColorChanged != null)
					{
						SelectedColorChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		internal override ToolStripItem CreateMenuEntry()
		{
			ToolStripMenuItem entry = new ToolStripMenuItem(Text, Image);
			entry.Name = Name;
			foreach (Color color in StandardColors)
			{
				Color chosen = color;
				ToolStripMenuItem swatch = new ToolStripMenuItem(color.Name, Swatch(color));
				swatch.Click += delegate { SelectedColor = chosen; };
				entry.DropDownItems.Add(swatch);
			}
			entry.DropDownItems.Add(new ToolStripSeparator());
			ToolStripMenuItem more = new ToolStripMenuItem("More Colors...");
			more.Click += delegate { ChooseOtherColor(); };
			entry.DropDownItems.Add(more);
			return entry;
		}

		private void ChooseOtherColor()
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = _selectedColor.IsEmpty ? Color.Black : _selectedColor;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					SelectedColor = dialog.Color;
				}
			}
		}

		private static Image Swatch(Color color)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Brush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, 1, 1, 14, 14);
				g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
			}
			return bitmap;
		}
	}

	/// <summary>The sub items of a ButtonItem, in the order they were added; a string index
	/// finds an item by its Name.</summary>
	public class SubItemsCollection : IEnumerable
	{
		private readonly List<ButtonItem> _items = new List<ButtonItem>();
		private readonly ButtonItem _owner;

		internal SubItemsCollection(ButtonItem owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public ButtonItem this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>The item with that Name, or null.</summary>
		public ButtonItem this[string name]
		{
			get
			{
				foreach (ButtonItem item in _items)
				{
					if (item.Name == name)
					{
						return item;
					}
				}
				return null;
			}
		}

		public int Add(ButtonItem item)
		{
			item.Parent = _owner;
			_items.Add(item);
			return _items.Count - 1;
		}

		public bool Contains(string name)
		{
			return this[name] != null;
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}
