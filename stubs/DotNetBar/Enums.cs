// Stand-in for DevComponents DotNetBar: the enumerations the designer code sets. The values are
// stored by the controls; the look stays plain.
using System;

namespace DevComponents.DotNetBar
{
	public enum eDotNetBarStyle
	{
		Office2003,
		VS2005
	}

	public enum eShortcut
	{
		None,
		F1,
		CtrlA,
		CtrlC,
		CtrlV,
		CtrlX,
		CtrlY,
		CtrlZ,
		Del,
		Ins
	}

	public enum eColorSchemePart
	{
		None,
		PanelBackground,
		PanelBackground2,
		PanelBorder,
		PanelText
	}

	public enum eBorderType
	{
		None,
		SingleLine
	}

	[Flags]
	public enum eBorderSide
	{
		None = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
		All = Left | Right | Top | Bottom
	}

	public enum eTabStripStyle
	{
		RoundHeader
	}

	public enum eTabLayoutType
	{
		MultilineWithNavigationBox
	}
}
