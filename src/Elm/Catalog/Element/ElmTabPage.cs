/*
 * Wraps a tab page around an element catalog panel that AddPanelControl stores and adds to the
 * page's controls. Catalog, PanelControl and RefreshControl all go through that panel, so it must
 * be attached before they are used.
 */
using System.Windows.Forms;
using Elm.Draw;
using Elm.Catalog.Core;

namespace Elm.Catalog.Element
{
	/// <summary>
	/// Summary description for ElmTabPage.
	/// </summary>
	public class ElmTabPage : TabPage
	{
		private ElementCatalogPanelControl _panelControl = null;

		public ElmTabPage( string name ) : base( name )
		{
		}

		public Catalog<IElm> Catalog { get { return _panelControl.Catalog; } }
		public ElementCatalogPanelControl PanelControl { get { return _panelControl; } }

		public void RefreshControl()
		{
			_panelControl.RefreshControl();
		}

		public void AddPanelControl( ElementCatalogPanelControl panelControl )
		{
			_panelControl = panelControl;
			this.Controls.Add( panelControl );
		}
	}
}
