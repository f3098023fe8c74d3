/*
 * Shows a popup menu at a floating-point location.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
	public interface IPopupMenu
	{
		void Show( PointF location );
	}
}
