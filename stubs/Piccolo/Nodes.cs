// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo.Nodes): image, text and path nodes.
// Written from the calls this program makes.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using UMD.HCIL.Piccolo.Util;

namespace UMD.HCIL.Piccolo.Nodes
{
	/// <summary>Paints an image stretched over its bounds.</summary>
	public class PImage : PNode
	{
		public static object PROPERTY_KEY_IMAGE = new object();
		const int PROPERTY_CODE_IMAGE = 1 << 14;

		protected Image image;

		public PImage()
		{
		}

		/// <summary>The bounds start at the image's size (empty for no image).</summary>
		public PImage(Image newImage)
		{
			image = newImage;
			if (image != null)
				SetBounds(0, 0, image.Width, image.Height);
		}

		/// <summary>
		/// No image empties the bounds; the first image after none takes its own size, a
		/// replacement image keeps the current bounds.
		/// </summary>
		public virtual Image Image
		{
			get { return image; }
			set
			{
				Image old = image;
				image = value;
				if (image == null)
					SetBounds(0, 0, 0, 0);
				else if (old == null)
					SetBounds(0, 0, image.Width, image.Height);
				InvalidatePaint();
				FirePropertyChangedEvent(PROPERTY_KEY_IMAGE, PROPERTY_CODE_IMAGE, old, image);
			}
		}

		protected override void Paint(PPaintContext paintContext)
		{
			base.Paint(paintContext);
			RectangleF b = Bounds;
			if (image != null && b.Width > 0 && b.Height > 0)
				paintContext.Graphics.DrawImage(image, b);
		}
	}

	/// <summary>
	/// Paints a text in its bounds. While constrained, the width and/or height of the bounds
	/// follow the text and font (an empty text is one line high and has no width).
	/// </summary>
	public class PText : PNode
	{
		string text;
		Font font = new Font("Arial", 12);
		Brush textBrush = Brushes.Black;
		StringAlignment textAlignment = StringAlignment.Near;
		bool constrainHeightToTextHeight = true;
		bool constrainWidthToTextWidth = true;

		public PText(string text)
		{
			this.text = text;
			RecomputeBounds();
		}

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				RecomputeBounds();
				InvalidatePaint();
			}
		}

		public Font Font
		{
			get { return font; }
			set
			{
				font = value;
				RecomputeBounds();
				InvalidatePaint();
			}
		}

		public Brush TextBrush
		{
			get { return textBrush; }
			set
			{
				textBrush = value;
				InvalidatePaint();
			}
		}

		public StringAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				InvalidatePaint();
			}
		}

		public bool ConstrainHeightToTextHeight
		{
			get { return constrainHeightToTextHeight; }
			set
			{
				constrainHeightToTextHeight = value;
				RecomputeBounds();
			}
		}

		public bool ConstrainWidthToTextWidth
		{
			get { return constrainWidthToTextWidth; }
			set
			{
				constrainWidthToTextWidth = value;
				RecomputeBounds();
			}
		}

		void RecomputeBounds()
		{
			RectangleF b = Bounds;
			SetBounds(b.X, b.Y, b.Width, b.Height);
		}

		internal override RectangleF ConstrainBounds(RectangleF requested)
		{
			if (!constrainWidthToTextWidth && !constrainHeightToTextHeight)
				return requested;
			SizeF size = MeasureText(constrainWidthToTextWidth ? 0 : requested.Width);
			return new RectangleF(requested.X, requested.Y,
				constrainWidthToTextWidth ? size.Width : requested.Width,
				constrainHeightToTextHeight ? size.Height : requested.Height);
		}

		SizeF MeasureText(float widthLimit)
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (StringFormat format = NewFormat())
			{
				if (string.IsNullOrEmpty(text))
					return new SizeF(0, font.GetHeight(g));
				if (widthLimit > 0)
					return g.MeasureString(text, font, new SizeF(widthLimit, float.MaxValue), format);
				return g.MeasureString(text, font, new PointF(0, 0), format);
			}
		}

		StringFormat NewFormat()
		{
			StringFormat format = new StringFormat();
			format.Alignment = textAlignment;
			return format;
		}

		protected override void Paint(PPaintContext paintContext)
		{
			base.Paint(paintContext);
			if (string.IsNullOrEmpty(text))
				return;
			using (StringFormat format = NewFormat())
			{
				// Bounds measured for the text at one scale may be a little narrow at another.
				if (constrainWidthToTextWidth)
					format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
				paintContext.Graphics.DrawString(text, font, textBrush, Bounds, format);
			}
		}
	}

	/// <summary>
	/// Paints a shape: all figures go into one path (alternate fill, so a figure inside another
	/// makes a hole), filled with the brush and outlined with the pen. The bounds are the path's;
	/// setting other bounds fits the path into them.
	/// </summary>
	public class PPath : PNode
	{
		readonly GraphicsPath path;
		Brush brush;
		Pen pen = new Pen(Color.Black);
		bool followingPath;

		public PPath()
		{
			path = new GraphicsPath();
		}

		public PPath(GraphicsPath path)
		{
			this.path = (GraphicsPath)path.Clone();
			UpdateBoundsFromPath();
		}

		public static PPath CreateRectangle(float x, float y, float width, float height)
		{
			PPath result = new PPath();
			result.AddRectangle(x, y, width, height);
			return result;
		}

		public static PPath CreateEllipse(float x, float y, float width, float height)
		{
			PPath result = new PPath();
			result.AddEllipse(x, y, width, height);
			return result;
		}

		public void AddRectangle(float x, float y, float width, float height)
		{
			path.AddRectangle(new RectangleF(x, y, width, height));
			UpdateBoundsFromPath();
		}

		public void AddEllipse(float x, float y, float width, float height)
		{
			path.AddEllipse(x, y, width, height);
			UpdateBoundsFromPath();
		}

		/// <summary>Replaces the figures with a copy of the given path.</summary>
		internal void SetPathTo(GraphicsPath newPath)
		{
			path.Reset();
			path.AddPath(newPath, false);
			UpdateBoundsFromPath();
		}

		/// <summary>The fill; null paints no fill.</summary>
		public Brush Brush
		{
			get { return brush; }
			set
			{
				brush = value;
				InvalidatePaint();
			}
		}

		/// <summary>The outline; the instance set is the instance returned.</summary>
		public Pen Pen
		{
			get { return pen; }
			set
			{
				pen = value;
				InvalidatePaint();
			}
		}

		void UpdateBoundsFromPath()
		{
			followingPath = true;
			RectangleF b = path.GetBounds();
			SetBounds(b.X, b.Y, b.Width, b.Height);
			followingPath = false;
			InvalidatePaint();
		}

		internal override void InternalUpdateBounds(RectangleF oldBounds, RectangleF newBounds)
		{
			if (followingPath || path.PointCount == 0)
				return;
			RectangleF pathBounds = path.GetBounds();
			float sx = pathBounds.Width > 0 ? newBounds.Width / pathBounds.Width : 1;
			float sy = pathBounds.Height > 0 ? newBounds.Height / pathBounds.Height : 1;
			using (Matrix m = new Matrix())
			{
				m.Translate(newBounds.X, newBounds.Y);
				m.Scale(sx, sy);
				m.Translate(-pathBounds.X, -pathBounds.Y);
				path.Transform(m);
			}
		}

		public override bool Intersects(RectangleF localRect)
		{
			if (!Bounds.IntersectsWith(localRect) && path.PointCount > 0)
			{
				RectangleF grown = Bounds;
				float half = pen == null ? 0 : pen.Width / 2;
				grown.Inflate(half, half);
				if (!grown.IntersectsWith(localRect))
					return false;
			}
			if (path.PointCount == 0)
				return base.Intersects(localRect);
			using (Region region = new Region(path))
			{
				if (region.IsVisible(localRect))
					return true;
			}
			PointF center = PUtil.CenterOfRectangle(localRect);
			return pen != null && path.IsOutlineVisible(center, pen);
		}

		protected override void Paint(PPaintContext paintContext)
		{
			base.Paint(paintContext);
			Graphics g = paintContext.Graphics;
			if (brush != null)
				g.FillPath(brush, path);
			if (pen != null)
				g.DrawPath(pen, path);
		}
	}
}
