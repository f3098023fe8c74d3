/*
 * Shows a catalog's items in a docked list box and lets them be dragged out and dropped in. The
 * drag adapter asks OnDrag for the item under the mouse and hands dropped items to OnDrop. The
 * list adapter holds the catalog that both methods and the Catalog property go through.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Elm.Catalog.Core
{
	public class ListBoxCatalogControl<T> : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ListBox listBox;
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
			this.listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox.FormattingEnabled = true;
			this.listBox.Location = new System.Drawing.Point(0, 0);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(150, 147);
			this.listBox.TabIndex = 0;
			// 
			// ListBoxCatalogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listBox);
			this.Name = "ListBoxCatalogControl";
			this.ResumeLayout(false);

		}

		ListBoxAdapter<T> _adapter;
		DragDropTypeAdapter<ICatalogItem<T>> _dragDrop;
		public ListBoxCatalogControl()
		{
			// Must run first, because both adapters are built on listBox, which
			// InitializeComponent creates.
			InitializeComponent();
			_dragDrop = new DragDropTypeAdapter<ICatalogItem<T>>(listBox);
			_dragDrop.SetDragHandler(new DragDropTypeAdapter<ICatalogItem<T>>.DragHandler(OnDrag));
			_dragDrop.SetDropHandler(new DragDropTypeAdapter<ICatalogItem<T>>.DropHandler(OnDrop));
			_adapter = new ListBoxAdapter<T>(listBox);
		}
		public void OnDrag(Point p, out ICatalogItem<T> data)
		{
			data = _adapter.GetItemAt(p);
		}
		/// <summary>
		/// A dropped item is added to the catalog shown in this list, when there is one, and to the
		/// list.
		/// </summary>
		public void OnDrop(Point p, ICatalogItem<T> data)
		{
			if (_adapter.Catalog != null)
			{
				_adapter.Catalog.Add(data);
			}
			_adapter.Add(data);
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
	}
}
