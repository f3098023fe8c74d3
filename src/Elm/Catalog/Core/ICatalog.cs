/*
 * Declares the catalog contracts: an adapter that fills a control with items and finds the
 * selected items or the item at a point, items with name, tags, element and thumbnail, and element
 * categories.
 */
using System.Drawing;

namespace Elm.Catalog.Core
{
	internal interface ICatalogControlAdapter<T>
	{
		Catalog<T> Catalog { get; set; }

		void Add( ICatalogItem<T> catalogItem );

		void Clear();

		ICatalogItem<T> GetItemAt( Point p );

		ICatalogItem<T>[] GetAllSelected();
		ICatalogItem<T> GetSelected();
	}

	public interface ICatalogItem<T>
	{
		string Name { get; }
		string[] Tags { get; }
		T Element { get; }

		Image GetThumb();
	}
}

namespace Elm.Catalog.Element
{
	public interface IElmCategory
	{
		string CategoryName { get; }

		System.Collections.Generic.IEnumerable<ElmSubCategory> SubCategories { get; }
	}
}
