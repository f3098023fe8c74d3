// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo.Event): input events and the basic input
// handlers (drag sequence, node drag, pan, zoom). Written from the calls this program makes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UMD.HCIL.Piccolo.Event
{
	internal enum PInputType
	{
		MouseDown,
		MouseDrag,
		MouseUp,
		MouseMove,
		MouseEnter,
		MouseLeave,
		DoubleClick
	}

	/// <summary>Receives the input events that reach the node it is registered on.</summary>
	public interface PInputEventListener
	{
		void HandleEvent(object sender, PInputEventArgs e);
	}

	/// <summary>No details of a property change are read by this program.</summary>
	public class PPropertyEventArgs : EventArgs
	{
		internal PPropertyEventArgs()
		{
		}
	}

	/// <summary>
	/// A mouse event on a canvas with the path picked for it. Positions and deltas come in canvas
	/// pixels and are converted into the coordinates of a node through the camera's view transform
	/// and the node's transforms.
	/// </summary>
	public class PInputEventArgs : EventArgs
	{
		readonly PCanvas canvas;
		readonly PPickPath path;
		readonly PointF canvasPosition;
		readonly SizeF canvasDelta;

		internal PInputEventArgs(PCanvas canvas, PPickPath path, PInputType type, MouseButtons button,
			PointF canvasPosition, SizeF canvasDelta, Keys modifiers)
		{
			this.canvas = canvas;
			this.path = path;
			Type = type;
			Button = button;
			this.canvasPosition = canvasPosition;
			this.canvasDelta = canvasDelta;
			Modifiers = modifiers;
		}

		internal PInputType Type { get; private set; }

		internal Keys Modifiers { get; private set; }

		public MouseButtons Button { get; private set; }

		/// <summary>Set by a listener that used the event, so the nodes and listeners after it do not see it.</summary>
		public bool Handled { get; set; }

		public PCanvas Canvas
		{
			get { return canvas; }
		}

		public PCamera Camera
		{
			get { return path.TopCamera; }
		}

		public PCamera TopCamera
		{
			get { return path.TopCamera; }
		}

		/// <summary>The top-most pickable node under the mouse (at the press, while a button is down); the camera when none.</summary>
		public PNode PickedNode
		{
			get { return path.PickedNode; }
		}

		public PointF CanvasPosition
		{
			get { return canvasPosition; }
		}

		/// <summary>The mouse movement since the previous event, in canvas pixels.</summary>
		public SizeF CanvasDelta
		{
			get { return canvasDelta; }
		}

		/// <summary>The mouse movement in the coordinates of the picked node's parent.</summary>
		public SizeF Delta
		{
			get
			{
				PNode picked = PickedNode;
				if (picked == TopCamera)
					return canvasDelta;
				return GetDeltaRelativeTo(picked.Parent);
			}
		}

		/// <summary>The data of a drag-and-drop event; mouse events carry none.</summary>
		public IDataObject DragDropData { get; internal set; }

		/// <summary>The mouse position in the local coordinates of a node (view coordinates for null).</summary>
		internal PointF GetPositionRelativeTo(PNode node)
		{
			PointF view = TopCamera.LocalToView(canvasPosition);
			return node == null ? view : node.GlobalToLocal(view);
		}

		/// <summary>The mouse movement in the local coordinates of a node (view coordinates for null).</summary>
		internal SizeF GetDeltaRelativeTo(PNode node)
		{
			SizeF view = TopCamera.LocalToView(canvasDelta);
			return node == null ? view : node.GlobalToLocal(view);
		}
	}

	/// <summary>Sorts input events into virtual methods, one per kind of event.</summary>
	public class PBasicInputEventHandler : PInputEventListener
	{
		public void HandleEvent(object sender, PInputEventArgs e)
		{
			switch (e.Type)
			{
				case PInputType.MouseDown: OnMouseDown(sender, e); break;
				case PInputType.MouseDrag: OnMouseDrag(sender, e); break;
				case PInputType.MouseUp: OnMouseUp(sender, e); break;
				case PInputType.MouseEnter: OnMouseEnter(sender, e); break;
				case PInputType.MouseLeave: OnMouseLeave(sender, e); break;
			}
		}

		public virtual void OnMouseDown(object sender, PInputEventArgs e)
		{
		}

		public virtual void OnMouseDrag(object sender, PInputEventArgs e)
		{
		}

		public virtual void OnMouseUp(object sender, PInputEventArgs e)
		{
		}

		public virtual void OnMouseEnter(object sender, PInputEventArgs e)
		{
		}

		public virtual void OnMouseLeave(object sender, PInputEventArgs e)
		{
		}
	}

	/// <summary>
	/// Turns press, moves and release into a drag: a press that ShouldStartDragInteraction accepts
	/// arms it, the first move starts it (OnStartDrag), every move continues it (OnDrag) and the
	/// release ends it (OnEndDrag). A press without a move starts no drag.
	/// </summary>
	public class PDragSequenceEventHandler : PBasicInputEventHandler
	{
		bool armed;
		bool dragging;

		public override void OnMouseDown(object sender, PInputEventArgs e)
		{
			base.OnMouseDown(sender, e);
			if (!dragging)
				armed = ShouldStartDragInteraction(e);
		}

		public override void OnMouseDrag(object sender, PInputEventArgs e)
		{
			base.OnMouseDrag(sender, e);
			if (armed && !dragging)
			{
				dragging = true;
				OnStartDrag(sender, e);
			}
			if (dragging)
				OnDrag(sender, e);
		}

		public override void OnMouseUp(object sender, PInputEventArgs e)
		{
			base.OnMouseUp(sender, e);
			bool wasDragging = dragging;
			armed = false;
			dragging = false;
			if (wasDragging)
				OnEndDrag(sender, e);
		}

		/// <summary>Drags are made with the left button.</summary>
		protected virtual bool ShouldStartDragInteraction(PInputEventArgs e)
		{
			return e.Button == MouseButtons.Left;
		}

		protected virtual void OnStartDrag(object sender, PInputEventArgs e)
		{
		}

		protected virtual void OnDrag(object sender, PInputEventArgs e)
		{
		}

		protected virtual void OnEndDrag(object sender, PInputEventArgs e)
		{
		}
	}

	/// <summary>Drags the picked node around in its parent.</summary>
	public class PDragEventHandler : PDragSequenceEventHandler
	{
		PNode draggedNode;

		protected override bool ShouldStartDragInteraction(PInputEventArgs e)
		{
			return base.ShouldStartDragInteraction(e) && e.PickedNode != e.TopCamera;
		}

		protected override void OnStartDrag(object sender, PInputEventArgs e)
		{
			base.OnStartDrag(sender, e);
			draggedNode = e.PickedNode;
		}

		protected override void OnDrag(object sender, PInputEventArgs e)
		{
			base.OnDrag(sender, e);
			SizeF delta = e.GetDeltaRelativeTo(draggedNode.Parent);
			draggedNode.OffsetBy(delta.Width, delta.Height);
		}

		protected override void OnEndDrag(object sender, PInputEventArgs e)
		{
			base.OnEndDrag(sender, e);
			draggedNode = null;
		}
	}

	/// <summary>Dragging on the background (nothing picked) moves the camera's view.</summary>
	public class PPanEventHandler : PDragSequenceEventHandler
	{
		protected override bool ShouldStartDragInteraction(PInputEventArgs e)
		{
			return base.ShouldStartDragInteraction(e) && e.PickedNode == e.TopCamera;
		}

		protected override void OnDrag(object sender, PInputEventArgs e)
		{
			base.OnDrag(sender, e);
			e.TopCamera.TranslateViewBy(e.CanvasDelta.Width, e.CanvasDelta.Height);
		}
	}

	/// <summary>Dragging with the right button zooms the view about the press point: right zooms in, left out.</summary>
	public class PZoomEventHandler : PDragSequenceEventHandler
	{
		PointF viewPoint;

		protected override bool ShouldStartDragInteraction(PInputEventArgs e)
		{
			return e.Button == MouseButtons.Right;
		}

		protected override void OnStartDrag(object sender, PInputEventArgs e)
		{
			base.OnStartDrag(sender, e);
			viewPoint = e.GetPositionRelativeTo(null);
		}

		protected override void OnDrag(object sender, PInputEventArgs e)
		{
			base.OnDrag(sender, e);
			float factor = Math.Max(0.1f, 1 + e.CanvasDelta.Width * 0.01f);
			e.TopCamera.ScaleViewBy(factor, viewPoint);
		}
	}
}
