/*
 * Shows a catalog's items in a WinForms ListBox. Assigning Catalog clears the list and adds every
 * catalog item again through Add, which calls GetThumb on each item before it goes into the list.
 * GetItemAt maps a point in the control to the item drawn there.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elm.Catalog.Core
{
    public class ListBoxAdapter<T> : ICatalogControlAdapter<T>
    {
        private Catalog<T> _catalog;
        private ListBox _listBox;

        public ListBoxAdapter(ListBox listBox)
        {
            _listBox = listBox;
        }

        public Catalog<T> Catalog
        {
            get { return _catalog; }
            set 
            {
                _catalog = value;
                // Assigning null skips the refresh, so the items already in the list stay.
                UpdateCatalog();
            }
        }

        public ICatalogItem<T> GetItemAt(Point p)
        {
            ICatalogItem<T> catalogItem = null;

            int index = _listBox.IndexFromPoint(p);
            // IndexFromPoint returns -1 when no item is under the point; in that case, or when the
            // entry is not an ICatalogItem<T>, the result is null.
            if (index != -1)
            {
                catalogItem = _listBox.Items[index] as ICatalogItem<T>;
            }
            return catalogItem;
        }

        public ICatalogItem<T>[] GetAllSelected()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ICatalogItem<T> GetSelected()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Add(ICatalogItem<T> catalogItem)
        {
            // The value from GetThumb is not kept; the call is made before the item enters the
            // list.
            catalogItem.GetThumb();

            _listBox.Items.Add(catalogItem);
        }

        private void UpdateCatalog()
        {
            if (_catalog != null)
            {
                _listBox.Items.Clear();
                foreach (ICatalogItem<T> item in _catalog.Items)
                {
                    Add(item);
                }
            }
        }
    }

}
