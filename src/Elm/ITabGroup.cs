/*
 * Selects a tab page by name and reports the selected page's name.
 */
using System.Windows.Forms;

namespace Elm
{
	public interface ITabGroup
	{
		void SelectTabPage( string name );

		string GetSelectedTabPageName();
	}
}
