/*
 * Overrides menu creation so the base factory builds DnbElementMenu instances for the given
 * canvas.
 */
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Elm.Draw;

namespace Elm.DotNetBar
{
	public class DnbElementMenuFactory : ElementMenuFactory
	{
		public DnbElementMenuFactory( ECanvas canvas ) : base( canvas )
		{
		}

		protected override ElementMenu NewElementMenu( ECanvas canvas )
		{
			return new DnbElementMenu( canvas );
		}
	}
}
