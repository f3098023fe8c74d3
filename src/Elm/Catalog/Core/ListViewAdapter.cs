/*
 * Shows a Catalog's items as large-icon thumbnails in a WinForms ListView and maps each list entry
 * back to its catalog item through the ListViewItem's Tag. Items and thumbnails are kept in step:
 * each Add appends one image and one entry pointing at it, and every rebuild clears both together.
 * Double-click or Enter on the list raises the CatalogTrigger's Activate event with the selected
 * item. Assigning Catalog rebuilds the list at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elm.Catalog.Core
{
    public class ListViewAdapter<T> : ICatalogControlAdapter<T>
    {
        ListView _listView;
        Catalog<T> _catalog;
        CatalogTrigger<T> _trigger;

        /// <summary>
        /// Replaces whatever LargeImageList the ListView had with a new 24-bit list sized to
        /// ElementConfig.DefaultThumbSize.
        /// </summary>
        public ListViewAdapter(ListView listView)
        {
            _listView = listView;

            // Add a new image list
            _listView.LargeImageList = new ImageList();
            _listView.LargeImageList.ColorDepth = ColorDepth.Depth24Bit;
            _listView.LargeImageList.ImageSize = ElementConfig.DefaultThumbSize;

            // Single selection by default; SetMultiple can turn multi-selection on.
            _listView.MultiSelect = false;

            _listView.DoubleClick += _listView_DoubleClick;
            _listView.KeyPress += _listView_KeyPress;
            
            _trigger = new CatalogTrigger<T>();
        }

        public CatalogTrigger<T> Trigger
        {
            get { return _trigger; }
        }

        void _listView_DoubleClick(object sender, EventArgs e)
        {
            // Passes the selection even when nothing is selected, so Activate handlers may get a
            // null CatalogItem.
            _trigger.OnHandleActivate(GetSelectedItem());
        }

        private void _listView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key. Unlike double-click, it raises Activate only when an item is
            // selected, and Handled stops the control from processing the key further.
            if (e.KeyChar=='\r' && GetSelectedItem() != null)
            {
                _trigger.OnHandleActivate(GetSelectedItem());
                e.Handled = true;
            }
        }

        public void Add(ICatalogItem<T> catalogItem)
        {
            Image image = catalogItem.GetThumb();

            _listView.LargeImageList.Images.Add(catalogItem.Name, image);
            // The new image is the last one because Images.Add appends. For example, after three
            // items the fourth gets index 3.
            int imageIndex = _listView.LargeImageList.Images.Count - 1;
            ListViewItem lvi = _listView.Items.Add(catalogItem.Name, imageIndex);
            // The Tag back-reference is what GetSelectedItem and GetItemAt read.
            lvi.Tag = catalogItem;
        }

        public void SetMultiple(bool status)
        {
            _listView.MultiSelect = status;
        }

        private ICatalogItem<T> GetSelectedItem()
        {
            ICatalogItem<T> item = null;
            ListView.SelectedListViewItemCollection selected = _listView.SelectedItems;
            if (selected.Count > 0)
            {
                // Only the first selected entry is used, even with MultiSelect on. A Tag that is
                // not an ICatalogItem<T> gives null.
                item = selected[0].Tag as ICatalogItem<T>;
            }
            return item;
        }

        public void UpdateCatalog()
        {
            if (_catalog != null)
            {
                // BeginUpdate/EndUpdate hold off repainting while every item is re-added. Clearing
                // the images along with the items restarts indices at 0, which keeps Add's Count -
                // 1 index correct.
                _listView.BeginUpdate();
                _listView.Items.Clear();
                _listView.LargeImageList.Images.Clear();

                foreach (ICatalogItem<T> catalogItem in _catalog.Items)
                {
                    Add(catalogItem);
                }

                _listView.EndUpdate();
            }
        }

        public void BeginUpdate()
        {
            _listView.BeginUpdate();
        }

        public void EndUpdate()
        {
            _listView.EndUpdate();
        }

        public void Flush()
        {
            // After Flush, UpdateCatalog does nothing until a new Catalog is assigned.
            _catalog = null;

            _listView.Items.Clear();
            _listView.LargeImageList.Images.Clear();
        }

        public Catalog<T> Catalog
        {
            get { return _catalog; }
            set 
            {
                _catalog = value;
                UpdateCatalog();
            }
        }

        #region ICatalogControlAdapter Members
        public ICatalogItem<T> GetItemAt(Point p)
        {
            ICatalogItem<T> item = null;
            // HitTest takes ListView client coordinates. A point over no entry gives null.
            ListViewHitTestInfo hit = _listView.HitTest(p);
            if (hit.Item != null)
            {
                item = hit.Item.Tag as ICatalogItem<T>;
            }
            return item;
        }

        #endregion

        #region ICatalogControlAdapter Members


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

        #endregion
    }
}
