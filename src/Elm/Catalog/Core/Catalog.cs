/*
 * Keeps a named list of catalog items of one type T in insertion order. Add appends and accepts
 * duplicates, and Items hands out that same list, so enumerating it while Add, Remove or Clear
 * runs throws InvalidOperationException.
 */
using System.Collections.Generic;

namespace Elm.Catalog.Core
{
    public class Catalog<T>
    {
        private List<ICatalogItem<T>> _items = new List<ICatalogItem<T>>();

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public IEnumerable<ICatalogItem<T>> Items
        {
            get { return _items; }
        }

        public void Add(ICatalogItem<T> catalogItem)
        {
            _items.Add(catalogItem);
        }

        /// <summary>
        /// RemoveAt throws ArgumentOutOfRangeException for an index below zero or not less than the
        /// item count.
        /// </summary>
        public void Remove(int index)
        {
            _items.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first equal item; an item that is not in the list is ignored.
        /// </summary>
        public void Remove(ICatalogItem<T> catalogItem)
        {
            _items.Remove(catalogItem);
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
