// Stand-in for DevComponents DotNetBar: PanelEx and DockSite, plain Windows Forms containers that
// accept the style values the designer code sets.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A container panel with a style.</summary>
	public class PanelEx : Panel
	{
		private readonly ItemStyle _style = new ItemStyle();
		private Color _canvasColor = SystemColors.Control;

		public PanelEx()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>The colour behind the panel, used as its background.</summary>
		public Color CanvasColor
		{
			get { return _canvasColor; }
			set
			{
				_canvasColor = value;
				BackColor = value;
			}
		}

		public ItemStyle Style
		{
			get { return _style; }
		}
	}

	/// <summary>A site at one edge of a form where bars could dock; it holds no bars here and
	/// takes no room unless given a size.</summary>
	public class DockSite : Panel
	{
		public DockSite()
		{
			TabStop = false;
		}
	}
}
