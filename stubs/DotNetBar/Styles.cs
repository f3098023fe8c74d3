// Stand-in for DevComponents DotNetBar: the style helper types (item style, colour, tab colour
// scheme, colour blend) that the designer code fills. They only hold the values they are given.
using System.Collections.Generic;
using System.Drawing;

namespace DevComponents.DotNetBar
{
	/// <summary>A colour given either directly or as a part of the colour scheme.</summary>
	public class ColorEx
	{
		private Color _color = Color.Empty;
		private eColorSchemePart _colorSchemePart = eColorSchemePart.None;

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		public eColorSchemePart ColorSchemePart
		{
			get { return _colorSchemePart; }
			set { _colorSchemePart = value; }
		}
	}

	/// <summary>The look of a panel: colours, border and text alignment.</summary>
	public class ItemStyle
	{
		private readonly ColorEx _backColor1 = new ColorEx();
		private readonly ColorEx _backColor2 = new ColorEx();
		private readonly ColorEx _borderColor = new ColorEx();
		private readonly ColorEx _foreColor = new ColorEx();
		private eBorderType _border = eBorderType.None;
		private eBorderSide _borderSide = eBorderSide.All;
		private int _gradientAngle;
		private StringAlignment _alignment = StringAlignment.Near;

		public ColorEx BackColor1 { get { return _backColor1; } }
		public ColorEx BackColor2 { get { return _backColor2; } }
		public ColorEx BorderColor { get { return _borderColor; } }
		public ColorEx ForeColor { get { return _foreColor; } }

		public eBorderType Border
		{
			get { return _border; }
			set { _border = value; }
		}

		public eBorderSide BorderSide
		{
			get { return _borderSide; }
			set { _borderSide = value; }
		}

		public int GradientAngle
		{
			get { return _gradientAngle; }
			set { _gradientAngle = value; }
		}

		public StringAlignment Alignment
		{
			get { return _alignment; }
			set { _alignment = value; }
		}
	}

	/// <summary>One stop of a background colour gradient.</summary>
	public class BackgroundColorBlend
	{
		private Color _color;
		private float _position;

		public BackgroundColorBlend(Color color, float position)
		{
			_color = color;
			_position = position;
		}

		public Color Color { get { return _color; } }
		public float Position { get { return _position; } }
	}

	/// <summary>The colours of a tab control's tabs.</summary>
	public class TabColorScheme
	{
		private readonly List<BackgroundColorBlend> _tabItemBackgroundColorBlend = new List<BackgroundColorBlend>();
		private readonly List<BackgroundColorBlend> _tabItemHotBackgroundColorBlend = new List<BackgroundColorBlend>();
		private readonly List<BackgroundColorBlend> _tabItemSelectedBackgroundColorBlend = new List<BackgroundColorBlend>();

		public Color TabBackground { get; set; }
		public Color TabBackground2 { get; set; }
		public Color TabItemBackground { get; set; }
		public Color TabItemBackground2 { get; set; }
		public Color TabItemHotBackground { get; set; }
		public Color TabItemSelectedBackground { get; set; }
		public Color TabItemSelectedBackground2 { get; set; }

		public List<BackgroundColorBlend> TabItemBackgroundColorBlend { get { return _tabItemBackgroundColorBlend; } }
		public List<BackgroundColorBlend> TabItemHotBackgroundColorBlend { get { return _tabItemHotBackgroundColorBlend; } }
		public List<BackgroundColorBlend> TabItemSelectedBackgroundColorBlend { get { return _tabItemSelectedBackgroundColorBlend; } }
	}
}
