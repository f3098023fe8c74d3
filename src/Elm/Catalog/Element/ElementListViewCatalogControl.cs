/*
 * Binds the generic list-view catalog control to IElm items, adding only a parameterless
 * constructor.
 */
using Elm.Catalog.Core;
using Elm.DataLayer;
using Elm.Tools;
using Elm.Utility;
using Elm.Draw;

namespace Elm.Catalog.Element
{
    public class ElementListViewCatalogControl : ListViewCatalogControl<IElm>
    {
        public ElementListViewCatalogControl() : base()
        {
        }
    }
}
