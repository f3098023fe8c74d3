using System.Windows.Forms;
using System.Drawing;

namespace Elm.Catalog.Core
{
	/// <summary>
	/// A list view of a catalog's thumbnails. Double click or Enter on an item raises
	/// Trigger.Activate; dragging an item out offers the catalog item itself as the drag data.
	/// </summary>
	public class ListViewCatalogControl<T> : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ListView listView;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(150, 147);
			this.listView.TabIndex = 0;
			this.listView.View = System.Windows.Forms.View.LargeIcon;
			// 
			// ListViewCatalogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Name = "ListViewCatalogControl";
			this.ResumeLayout(false);

		}

		ListViewAdapter<T> _adapter;
		DragDropTypeAdapter<ICatalogItem<T>> _dragDrop;
		public ListViewCatalogControl()
		{
			InitializeComponent();
			_adapter = new ListViewAdapter<T>(listView);
			// A drag source only: items are added to catalogs by the data layer, not by drops.
			_dragDrop = new DragDropTypeAdapter<ICatalogItem<T>>(listView);
			_dragDrop.SetDragHandler(new DragDropTypeAdapter<ICatalogItem<T>>.DragHandler(OnDrag));
		}
		/// <summary>
		/// Supplies the item under the given point as the drag payload when a drag begins; no item
		/// there means no drag.
		/// </summary>
		public void OnDrag(Point p, out ICatalogItem<T> data)
		{
			data = _adapter.GetItemAt(p);
		}
		public Catalog<T> Catalog
		{
			get
			{
				return _adapter.Catalog;
			}
			set
			{
				_adapter.Catalog = value;
			}
		}
		public CatalogTrigger<T> Trigger
		{
			get
			{
				return _adapter.Trigger;
			}
		}
		/// <summary>
		/// Drops the catalog and its thumbnails from the list to free their memory.
		/// </summary>
		public void FlushControl()
		{
			_adapter.Flush();
		}
	}
}
