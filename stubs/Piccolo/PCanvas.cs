// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo): the Windows Forms control that shows a
// camera and turns mouse input into Piccolo input events. Written from the calls this program makes.
using System;
using System.Drawing;
using System.Windows.Forms;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Util;

namespace UMD.HCIL.Piccolo
{
	/// <summary>
	/// Paints its camera with GDI+; the camera's bounds follow the control's size, with or without
	/// a window. Mouse input is picked through the camera and given to the nodes on the pick path
	/// (the picked node first, the camera last) and their listeners; while a button is down, the
	/// events go to the path picked at the press.
	/// </summary>
	public class PCanvas : UserControl
	{
		readonly PCamera camera;
		readonly PLayer layer;
		readonly PRoot root;
		readonly PPanEventHandler panEventHandler;
		readonly PZoomEventHandler zoomEventHandler;

		PPickPath pressPath;
		PNode hoverNode;
		PointF lastPosition;

		public PCanvas()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			InteractingRenderQuality = RenderQuality.LowQuality;
			AnimatingRenderQuality = RenderQuality.LowQuality;

			camera = CreateBasicScenegraph();
			camera.Canvas = this;
			if (camera.LayerCount > 0)
				layer = camera.LayersReference[0];
			PNode top = camera;
			while (top.Parent != null)
				top = top.Parent;
			root = top as PRoot;
			camera.Bounds = new RectangleF(0, 0, Width, Height);

			panEventHandler = new PPanEventHandler();
			zoomEventHandler = new PZoomEventHandler();
			AddInputEventListener(panEventHandler);
			AddInputEventListener(zoomEventHandler);
		}

		/// <summary>Builds root → {camera, layer} with the camera viewing the layer.</summary>
		protected virtual PCamera CreateBasicScenegraph()
		{
			PRoot newRoot = new PRoot();
			PLayer newLayer = new PLayer();
			PCamera newCamera = new PCamera();
			newRoot.AddChild(newCamera);
			newRoot.AddChild(newLayer);
			newCamera.AddLayer(newLayer);
			return newCamera;
		}

		public PCamera Camera
		{
			get { return camera; }
		}

		public PLayer Layer
		{
			get { return layer; }
		}

		public PRoot Root
		{
			get { return root; }
		}

		/// <summary>Drag on the background pans the view (installed by default).</summary>
		public PPanEventHandler PanEventHandler
		{
			get { return panEventHandler; }
		}

		/// <summary>Right-button drag zooms the view (installed by default).</summary>
		public PZoomEventHandler ZoomEventHandler
		{
			get { return zoomEventHandler; }
		}

		/// <summary>The listener receives the input events that reach the camera.</summary>
		public void AddInputEventListener(PInputEventListener listener)
		{
			camera.AddInputEventListener(listener);
		}

		public void RemoveInputEventListener(PInputEventListener listener)
		{
			camera.RemoveInputEventListener(listener);
		}

		/// <summary>Quality used while a mouse button is held down on the canvas.</summary>
		public RenderQuality InteractingRenderQuality { get; set; }

		/// <summary>Quality used while animating; this canvas runs no animations.</summary>
		public RenderQuality AnimatingRenderQuality { get; set; }

		internal RenderQuality CurrentRenderQuality
		{
			get { return pressPath != null ? InteractingRenderQuality : RenderQuality.HighQuality; }
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (camera != null)
				camera.Bounds = new RectangleF(0, 0, Width, Height);
		}

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaintView(e.Graphics);
		}

		/// <summary>Paints the camera onto the control's surface.</summary>
		internal virtual void PaintView(Graphics g)
		{
			RenderScene(g, false);
		}

		internal void RenderScene(Graphics g, bool gridFitText)
		{
			PPaintContext.ApplyQuality(g, CurrentRenderQuality);
			if (gridFitText)
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			camera.FullPaint(new PPaintContext(g, this));
		}

		/// <summary>Called when part of the scene (in canvas pixels; null: all) must be redrawn.</summary>
		internal virtual void InvalidateScene(RectangleF? canvasArea)
		{
			if (canvasArea.HasValue)
				Invalidate(Rectangle.Inflate(Rectangle.Round(canvasArea.Value), 2, 2));
			else
				Invalidate();
		}

		#endregion

		#region Input

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			PointF position = new PointF(e.X, e.Y);
			lastPosition = position;
			pressPath = camera.Pick(position);
			Dispatch(pressPath, PInputType.MouseDown, e.Button, position, SizeF.Empty);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			PointF position = new PointF(e.X, e.Y);
			SizeF delta = new SizeF(position.X - lastPosition.X, position.Y - lastPosition.Y);
			lastPosition = position;
			if (pressPath != null)
			{
				Dispatch(pressPath, PInputType.MouseDrag, e.Button, position, delta);
			}
			else
			{
				PPickPath path = camera.Pick(position);
				UpdateHover(path, e.Button, position);
				Dispatch(path, PInputType.MouseMove, e.Button, position, delta);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (pressPath == null)
				return;
			PointF position = new PointF(e.X, e.Y);
			SizeF delta = new SizeF(position.X - lastPosition.X, position.Y - lastPosition.Y);
			lastPosition = position;
			PPickPath path = pressPath;
			pressPath = null;
			Dispatch(path, PInputType.MouseUp, e.Button, position, delta);
			Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			PointF position = new PointF(e.X, e.Y);
			Dispatch(camera.Pick(position), PInputType.DoubleClick, e.Button, position, SizeF.Empty);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (pressPath == null)
				UpdateHover(null, MouseButtons.None, lastPosition);
		}

		/// <summary>Tells the node that was under the mouse that it left, and the new one that it entered.</summary>
		void UpdateHover(PPickPath path, MouseButtons button, PointF position)
		{
			PNode now = path == null ? null : path.PickedNode;
			if (now == hoverNode)
				return;
			if (hoverNode != null)
				hoverNode.DispatchEvent(new PInputEventArgs(this, new PPickPath(camera, new System.Collections.Generic.List<PNode> { hoverNode }),
					PInputType.MouseLeave, button, position, SizeF.Empty, ModifierKeys));
			hoverNode = now;
			if (now != null)
				now.DispatchEvent(new PInputEventArgs(this, path, PInputType.MouseEnter, button, position, SizeF.Empty, ModifierKeys));
		}

		/// <summary>Gives the event to each node on the path, the picked node first and the camera last, until it is handled.</summary>
		void Dispatch(PPickPath path, PInputType type, MouseButtons button, PointF position, SizeF delta)
		{
			PInputEventArgs args = new PInputEventArgs(this, path, type, button, position, delta, ModifierKeys);
			for (int i = path.Nodes.Count - 1; i >= 0 && !args.Handled; i--)
				path.Nodes[i].DispatchEvent(args);
			if (!args.Handled)
				path.TopCamera.DispatchEvent(args);
		}

		#endregion
	}
}
