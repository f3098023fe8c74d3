using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DalnoLio
{
	/// <summary>
	/// Shows an image with named regions on it. Pressing the left mouse button over a region
	/// raises RegionMouseDown with the region's index and key; releasing it raises RegionMouseUp.
	/// </summary>
	public class ImageMap : UserControl
	{
		public delegate void RegionMouseDownDelegate(int index, string key);
		public delegate void RegionMouseUpDelegate();

		public event RegionMouseDownDelegate RegionMouseDown;
		public event RegionMouseUpDelegate RegionMouseUp;

		private Image _image;
		private List<string> _keys = new List<string>();
		private List<GraphicsPath> _regions = new List<GraphicsPath>();
		private bool _regionPressed;

		public ImageMap()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Drawn at its own size from the top left corner, so region points are image pixels.
		/// </summary>
		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				Invalidate();
			}
		}

		public void AddPolygon(string key, params Point[] points)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(points);
			AddRegion(key, path);
		}

		/// <summary>
		/// The rectangle runs from corner (x0,y0) to corner (x1,y1).
		/// </summary>
		public void AddRectangle(string key, int x0, int y0, int x1, int y1)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(Rectangle.FromLTRB(x0, y0, x1, y1));
			AddRegion(key, path);
		}

		private void AddRegion(string key, GraphicsPath path)
		{
			_keys.Add(key);
			_regions.Add(path);
		}

		/// <summary>
		/// Index of the first region holding the point, or -1.
		/// </summary>
		private int FindRegion(Point pt)
		{
			for (int i = 0; i < _regions.Count; i++)
			{
				if (_regions[i].IsVisible(pt))
				{
					return i;
				}
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_image != null)
			{
				e.Graphics.DrawImage(_image, 0, 0, _image.Width, _image.Height);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Cursor = (FindRegion(e.Location) >= 0) ? Cursors.Hand : Cursors.Default;
			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				int index = FindRegion(e.Location);
				if (index >= 0)
				{
					_regionPressed = true;
					if (RegionMouseDown != null)
					{
						RegionMouseDown(index, _keys[index]);
					}
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (_regionPressed)
			{
				_regionPressed = false;
				if (RegionMouseUp != null)
				{
					RegionMouseUp();
				}
			}
		}
	}
}
