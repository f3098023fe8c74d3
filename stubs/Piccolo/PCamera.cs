// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo): layers, the camera that views them and
// the root of the scene graph. Written from the calls this program makes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using UMD.HCIL.Piccolo.Util;

namespace UMD.HCIL.Piccolo
{
	/// <summary>A node that cameras can view; it tells those cameras when something in it must be redrawn.</summary>
	public class PLayer : PNode
	{
		readonly List<PCamera> cameras = new List<PCamera>();

		internal List<PCamera> Cameras
		{
			get { return cameras; }
		}
	}

	/// <summary>
	/// Paints its layers (in the order they were added, later ones on top) through the view
	/// transform, clipped to its own bounds. View coordinates are the coordinates of the layers'
	/// parent (the root), i.e. global coordinates; camera-local coordinates are canvas pixels.
	/// </summary>
	public class PCamera : PNode
	{
		readonly List<PLayer> layers = new List<PLayer>();
		PMatrix viewMatrix = new PMatrix();
		internal PCanvas Canvas;

		public void AddLayer(PLayer layer)
		{
			layers.Add(layer);
			if (!layer.Cameras.Contains(this))
				layer.Cameras.Add(this);
			InvalidatePaint();
		}

		public int LayerCount
		{
			get { return layers.Count; }
		}

		public IList<PLayer> LayersReference
		{
			get { return layers; }
		}

		/// <summary>The scale of the view transform (view units to canvas pixels).</summary>
		public float ViewScale
		{
			get { return (float)viewMatrix.Scale; }
			set
			{
				viewMatrix = new PMatrix(value, 0, 0, value, viewMatrix.dx, viewMatrix.dy);
				InvalidatePaint();
			}
		}

		/// <summary>The part of the view that the camera's bounds show, in view coordinates.</summary>
		public RectangleF ViewBounds
		{
			get { return viewMatrix.InverseTransform(Bounds); }
		}

		public PointF LocalToView(PointF localPoint)
		{
			return viewMatrix.InverseTransform(localPoint);
		}

		public SizeF LocalToView(SizeF localSize)
		{
			return viewMatrix.InverseTransform(localSize);
		}

		internal void TranslateViewBy(float dx, float dy)
		{
			viewMatrix = PMatrix.Multiply(viewMatrix, new PMatrix(1, 0, 0, 1, dx, dy));
			InvalidatePaint();
		}

		/// <summary>Scales the view by a factor about a point given in view coordinates.</summary>
		internal void ScaleViewBy(float factor, PointF viewPoint)
		{
			PMatrix about = PMatrix.Multiply(new PMatrix(1, 0, 0, 1, -viewPoint.X, -viewPoint.Y),
				PMatrix.Multiply(new PMatrix(factor, 0, 0, factor, 0, 0), new PMatrix(1, 0, 0, 1, viewPoint.X, viewPoint.Y)));
			viewMatrix = PMatrix.Multiply(about, viewMatrix);
			InvalidatePaint();
		}

		public PPickPath ToPickPath()
		{
			return new PPickPath(this, new List<PNode>());
		}

		/// <summary>Picks through the layers, top layer first, at a point in canvas pixels.</summary>
		internal PPickPath Pick(PointF canvasPoint)
		{
			List<PNode> nodes = new List<PNode>();
			if (Visible && Bounds.Contains(canvasPoint))
			{
				PointF viewPoint = LocalToView(canvasPoint);
				for (int i = layers.Count - 1; i >= 0; i--)
				{
					if (layers[i].FullPick(viewPoint, nodes))
						break;
				}
			}
			return new PPickPath(this, nodes);
		}

		protected override void Paint(PPaintContext paintContext)
		{
			base.Paint(paintContext);
			Graphics g = paintContext.Graphics;
			Region clip = g.Clip;
			g.IntersectClip(Bounds);
			System.Drawing.Drawing2D.Matrix saved = paintContext.PushTransform(viewMatrix);
			foreach (PLayer layer in layers.ToArray())
				layer.FullPaint(paintContext);
			paintContext.PopTransform(saved);
			g.Clip = clip;
		}

		/// <summary>Renders what the camera shows, fitted into an image of the given size.</summary>
		public Image ToImage(int width, int height, Brush background)
		{
			foreach (PLayer layer in layers)
				layer.ValidateFullLayout();
			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(image))
			{
				if (background != null)
					g.FillRectangle(background, 0, 0, width, height);
				PPaintContext.ApplyQuality(g, RenderQuality.HighQuality);
				ScaleAndDraw(g, new RectangleF(0, 0, width, height));
			}
			return image;
		}

		/// <summary>
		/// Fits the camera's full bounds into the display rectangle with one scale for both axes
		/// and paints the camera.
		/// </summary>
		protected virtual void ScaleAndDraw(Graphics g, RectangleF displayRect)
		{
			RectangleF source = FullBounds;
			if (source.Width <= 0 || source.Height <= 0)
				return;
			float scale = Math.Min(displayRect.Width / source.Width, displayRect.Height / source.Height);
			g.TranslateTransform(displayRect.X, displayRect.Y);
			g.ScaleTransform(scale, scale);
			g.TranslateTransform(-source.X, -source.Y);
			FullPaint(new PPaintContext(g, null));
		}

		/// <summary>Asks the canvas to redraw a view area (null: all of it).</summary>
		internal void InvalidateView(RectangleF viewArea)
		{
			InvalidateCanvas(viewMatrix.Transform(viewArea));
		}

		internal void InvalidateCanvas(RectangleF? canvasArea)
		{
			if (Canvas != null)
				Canvas.InvalidateScene(canvasArea);
		}
	}

	/// <summary>The top of the scene graph; holds the input manager.</summary>
	public class PRoot : PNode
	{
		PInputManager inputManager;

		public PInputManager DefaultInputManager
		{
			get
			{
				if (inputManager == null)
					inputManager = new PInputManager();
				return inputManager;
			}
		}
	}

	/// <summary>Keeps the keyboard focus: the pick path keys are meant for.</summary>
	public class PInputManager
	{
		public PPickPath KeyboardFocus { get; set; }
	}

	/// <summary>The nodes under a point, from the first layer node down to the picked node, seen through one camera.</summary>
	public class PPickPath
	{
		internal readonly PCamera TopCamera;
		internal readonly List<PNode> Nodes;

		internal PPickPath(PCamera camera, List<PNode> nodes)
		{
			TopCamera = camera;
			Nodes = nodes;
		}

		/// <summary>The top-most picked node, or the camera when nothing was hit.</summary>
		internal PNode PickedNode
		{
			get { return Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : TopCamera; }
		}
	}
}
