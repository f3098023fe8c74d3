// Stand-in for Piccolo.NET (namespace UMD.HCIL.Piccolo): the node of the scene graph.
// Written from the calls this program makes; only those members exist.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Util;

namespace UMD.HCIL.Piccolo
{
	public delegate void PPropertyEventHandler(object sender, PPropertyEventArgs e);
	public delegate void PInputEventHandler(object sender, PInputEventArgs e);

	/// <summary>
	/// A node has local bounds, a transform to its parent (offset, rotation, scale) and an ordered
	/// list of children: child 0 is painted first (at the back), the last child on top.
	/// </summary>
	public class PNode
	{
		static readonly object PROPERTY_KEY_BOUNDS = new object();
		const int PROPERTY_CODE_BOUNDS = 1 << 3;

		PNode parent;
		readonly List<PNode> children = new List<PNode>();
		RectangleF bounds;
		PMatrix matrix = new PMatrix();
		bool visible = true;
		bool pickable = true;
		bool layoutInvalid;
		List<PInputEventListener> listeners;
		Dictionary<object, PPropertyEventHandler> propertyHandlers;

		public PNode()
		{
		}

		#region Bounds

		/// <summary>The node's own rectangle, in its local coordinates.</summary>
		public RectangleF Bounds
		{
			get { return bounds; }
			set { SetBounds(value.X, value.Y, value.Width, value.Height); }
		}

		public float X
		{
			get { return bounds.X; }
			set { SetBounds(value, bounds.Y, bounds.Width, bounds.Height); }
		}

		public float Y
		{
			get { return bounds.Y; }
			set { SetBounds(bounds.X, value, bounds.Width, bounds.Height); }
		}

		public float Width
		{
			get { return bounds.Width; }
		}

		public float Height
		{
			get { return bounds.Height; }
		}

		/// <summary>
		/// Sets the local bounds; returns false when nothing changed. Children (handles) are told so
		/// they can follow, and the BoundsChanged listeners of this node only are called.
		/// </summary>
		public bool SetBounds(float x, float y, float width, float height)
		{
			RectangleF newBounds = ConstrainBounds(new RectangleF(x, y, width, height));
			if (newBounds == bounds)
				return false;

			RectangleF oldBounds = bounds;
			InvalidatePaint();
			bounds = newBounds;
			InternalUpdateBounds(oldBounds, newBounds);
			InvalidateLayout();
			foreach (PNode child in children.ToArray())
				child.ParentBoundsChanged();
			FirePropertyChangedEvent(PROPERTY_KEY_BOUNDS, PROPERTY_CODE_BOUNDS, oldBounds, newBounds);
			InvalidatePaint();
			return true;
		}

		/// <summary>Lets a node kind adjust requested bounds (text sizes itself to its text).</summary>
		internal virtual RectangleF ConstrainBounds(RectangleF requested)
		{
			return requested;
		}

		/// <summary>Called after the bounds changed (a path is fitted to its new bounds).</summary>
		internal virtual void InternalUpdateBounds(RectangleF oldBounds, RectangleF newBounds)
		{
		}

		/// <summary>Called on each child after its parent's bounds changed (handles relocate).</summary>
		internal virtual void ParentBoundsChanged()
		{
		}

		/// <summary>The union of the children's full bounds, in this node's local coordinates.</summary>
		public RectangleF UnionOfChildrenBounds
		{
			get
			{
				RectangleF result = RectangleF.Empty;
				bool any = false;
				foreach (PNode child in children)
				{
					if (!child.visible)
						continue;
					any = Union(ref result, any, child.FullBounds);
				}
				return result;
			}
		}

		/// <summary>This node and its visible descendants, in the parent's coordinates.</summary>
		public RectangleF FullBounds
		{
			get { return matrix.Transform(LocalFullBounds); }
		}

		internal RectangleF LocalFullBounds
		{
			get
			{
				RectangleF result = RectangleF.Empty;
				bool any = Union(ref result, false, bounds);
				foreach (PNode child in children)
				{
					if (!child.visible)
						continue;
					any = Union(ref result, any, child.FullBounds);
				}
				return result;
			}
		}

		static bool Union(ref RectangleF result, bool any, RectangleF r)
		{
			if (r.Width <= 0 && r.Height <= 0)
				return any;
			result = any ? RectangleF.Union(result, r) : r;
			return true;
		}

		/// <summary>Tests the node's own geometry against a rectangle in local coordinates.</summary>
		public virtual bool Intersects(RectangleF localRect)
		{
			return bounds.IntersectsWith(localRect);
		}

		/// <summary>Tests this node and its visible descendants against a rectangle in parent coordinates.</summary>
		public bool FullIntersects(RectangleF parentRect)
		{
			if (!visible)
				return false;
			RectangleF local = matrix.InverseTransform(parentRect);
			if (Intersects(local))
				return true;
			foreach (PNode child in children)
			{
				if (child.FullIntersects(local))
					return true;
			}
			return false;
		}

		#endregion

		#region Transform

		/// <summary>A copy of the local-to-parent transform; setting it copies the given one.</summary>
		public PMatrix Matrix
		{
			get { return (PMatrix)matrix.Clone(); }
			set
			{
				InvalidatePaint();
				matrix = (PMatrix)value.Clone();
				InvalidatePaint();
			}
		}

		/// <summary>The live local-to-parent transform.</summary>
		public PMatrix MatrixReference
		{
			get { return matrix; }
		}

		/// <summary>The translation of the transform: where the local origin sits in the parent.</summary>
		public PointF Offset
		{
			get { return new PointF((float)matrix.dx, (float)matrix.dy); }
			set { SetOffset(value.X, value.Y); }
		}

		public void SetOffset(float x, float y)
		{
			InvalidatePaint();
			matrix.dx = x;
			matrix.dy = y;
			InvalidatePaint();
		}

		/// <summary>Moves the node by a distance in its parent's coordinates.</summary>
		public void OffsetBy(float dx, float dy)
		{
			SetOffset((float)matrix.dx + dx, (float)matrix.dy + dy);
		}

		/// <summary>Rotation in degrees, clockwise on screen; setting it turns about the local origin.</summary>
		public float Rotation
		{
			get { return (float)matrix.Rotation; }
			set { RotateBy(value - Rotation, 0, 0); }
		}

		/// <summary>Turns the node by theta degrees about the local point (x, y).</summary>
		public void RotateBy(float theta, float x, float y)
		{
			InvalidatePaint();
			matrix.RotateAt(theta, x, y);
			InvalidatePaint();
		}

		PMatrix LocalToGlobalMatrix
		{
			get
			{
				PMatrix result = (PMatrix)matrix.Clone();
				for (PNode n = parent; n != null; n = n.parent)
					result = PMatrix.Multiply(result, n.matrix);
				return result;
			}
		}

		public PointF LocalToGlobal(PointF localPoint)
		{
			return LocalToGlobalMatrix.Transform(localPoint);
		}

		public SizeF LocalToGlobal(SizeF localSize)
		{
			return LocalToGlobalMatrix.Transform(localSize);
		}

		public RectangleF LocalToGlobal(RectangleF localRect)
		{
			return LocalToGlobalMatrix.Transform(localRect);
		}

		internal PointF GlobalToLocal(PointF globalPoint)
		{
			return LocalToGlobalMatrix.InverseTransform(globalPoint);
		}

		public SizeF GlobalToLocal(SizeF globalSize)
		{
			return LocalToGlobalMatrix.InverseTransform(globalSize);
		}

		#endregion

		#region Children

		public PNode Parent
		{
			get { return parent; }
		}

		public PNode this[int index]
		{
			get { return children[index]; }
		}

		public int ChildrenCount
		{
			get { return children.Count; }
		}

		public void AddChild(PNode child)
		{
			AddChild(children.Count, child);
		}

		/// <summary>Inserts the child at the index; a child of another node is taken from it first.</summary>
		public void AddChild(int index, PNode child)
		{
			if (child.parent == this)
			{
				int old = children.IndexOf(child);
				if (old < index)
					index--;
				children.RemoveAt(old);
			}
			else if (child.parent != null)
			{
				child.parent.RemoveChild(child);
			}
			child.parent = this;
			children.Insert(index, child);
			InvalidateLayout();
			child.InvalidatePaint();
		}

		/// <summary>Removes the child; returns null when the node is not a child of this node.</summary>
		public PNode RemoveChild(PNode child)
		{
			int index = IndexOfChild(child);
			if (index < 0)
				return null;
			child.InvalidatePaint();
			children.RemoveAt(index);
			child.parent = null;
			InvalidateLayout();
			return child;
		}

		public void RemoveAllChildren()
		{
			for (int i = children.Count - 1; i >= 0; i--)
				RemoveChild(children[i]);
		}

		public int IndexOfChild(PNode child)
		{
			return child == null ? -1 : children.IndexOf(child);
		}

		public void MoveToFront()
		{
			if (parent != null)
				MoveTo(parent.children.Count - 1);
		}

		/// <summary>Does nothing while the node has no parent.</summary>
		public void MoveToBack()
		{
			if (parent != null)
				MoveTo(0);
		}

		public void MoveInFrontOf(PNode sibling)
		{
			if (parent != null && sibling != this && sibling != null && sibling.parent == parent)
			{
				parent.children.Remove(this);
				parent.children.Insert(parent.children.IndexOf(sibling) + 1, this);
				InvalidatePaint();
			}
		}

		public void MoveInBackOf(PNode sibling)
		{
			if (parent != null && sibling != this && sibling != null && sibling.parent == parent)
			{
				parent.children.Remove(this);
				parent.children.Insert(parent.children.IndexOf(sibling), this);
				InvalidatePaint();
			}
		}

		void MoveTo(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(index, this);
			InvalidatePaint();
		}

		/// <summary>This node and all its descendants.</summary>
		public PNodeList AllNodes
		{
			get { return GetAllNodes(null, null); }
		}

		/// <summary>
		/// Appends the nodes the filter accepts, descending only into nodes whose children the
		/// filter accepts; a null filter takes every node.
		/// </summary>
		public PNodeList GetAllNodes(PNodeFilter filter, PNodeList results)
		{
			if (results == null)
				results = new PNodeList();
			if (filter == null || filter.Accept(this))
				results.Add(this);
			if (filter == null || filter.AcceptChildrenOf(this))
			{
				foreach (PNode child in children.ToArray())
					child.GetAllNodes(filter, results);
			}
			return results;
		}

		#endregion

		#region Visibility, picking

		/// <summary>A hidden node is neither painted nor picked, with all its descendants.</summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value)
					return;
				InvalidatePaint();
				visible = value;
				InvalidatePaint();
			}
		}

		/// <summary>Whether picking may return this node itself (its children are tested on their own).</summary>
		public bool Pickable
		{
			get { return pickable; }
			set { pickable = value; }
		}

		/// <summary>
		/// Picks the top-most pickable node under a point given in the parent's coordinates,
		/// children before the node itself; the nodes from here down to the picked one are
		/// appended to the path.
		/// </summary>
		internal bool FullPick(PointF parentPoint, List<PNode> path)
		{
			if (!visible)
				return false;
			PointF local = matrix.InverseTransform(parentPoint);
			path.Add(this);
			for (int i = children.Count - 1; i >= 0; i--)
			{
				if (children[i].FullPick(local, path))
					return true;
			}
			if (pickable && Intersects(new RectangleF(local.X - 0.5f, local.Y - 0.5f, 1, 1)))
				return true;
			path.RemoveAt(path.Count - 1);
			return false;
		}

		#endregion

		#region Painting

		/// <summary>Paints the node itself in local coordinates; a plain node has nothing to paint.</summary>
		protected virtual void Paint(PPaintContext paintContext)
		{
		}

		/// <summary>Paints the node and its children through the node's transform.</summary>
		public void FullPaint(PPaintContext paintContext)
		{
			if (!visible)
				return;
			ValidateLayout();
			System.Drawing.Drawing2D.Matrix saved = paintContext.PushTransform(matrix);
			Paint(paintContext);
			foreach (PNode child in children.ToArray())
				child.FullPaint(paintContext);
			paintContext.PopTransform(saved);
		}

		/// <summary>Renders the node with its descendants at 1:1 to an image of its full bounds.</summary>
		public Image ToImage()
		{
			ValidateFullLayout();
			RectangleF full = FullBounds;
			int width = Math.Max(1, (int)Math.Ceiling(full.Width));
			int height = Math.Max(1, (int)Math.Ceiling(full.Height));
			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(image))
			{
				PPaintContext.ApplyQuality(g, RenderQuality.HighQuality);
				g.TranslateTransform(-full.X, -full.Y);
				FullPaint(new PPaintContext(g, null));
			}
			return image;
		}

		/// <summary>Asks the canvases showing this node to redraw the area it covers.</summary>
		public void Repaint()
		{
			InvalidatePaint();
		}

		public void InvalidatePaint()
		{
			PNode top = this;
			while (top.parent != null)
				top = top.parent;
			if (!(top is PLayer) && !(top is PCamera) && !(top is PRoot))
				return;

			RectangleF area = parent == null ? FullBounds : parent.LocalToGlobal(FullBounds);
			for (PNode n = this; n != null; n = n.parent)
			{
				PLayer layer = n as PLayer;
				if (layer != null)
				{
					foreach (PCamera camera in layer.Cameras)
						camera.InvalidateView(area);
				}
				PCamera cam = n as PCamera;
				if (cam != null)
					cam.InvalidateCanvas(null);
			}
		}

		#endregion

		#region Layout

		/// <summary>Called before painting when the bounds or the children changed since the last layout.</summary>
		public virtual void LayoutChildren()
		{
		}

		void InvalidateLayout()
		{
			layoutInvalid = true;
		}

		void ValidateLayout()
		{
			if (layoutInvalid)
			{
				layoutInvalid = false;
				LayoutChildren();
			}
		}

		internal void ValidateFullLayout()
		{
			ValidateLayout();
			foreach (PNode child in children.ToArray())
				child.ValidateFullLayout();
		}

		#endregion

		#region Events

		public event PPropertyEventHandler BoundsChanged
		{
			add { AddPropertyHandler(PROPERTY_KEY_BOUNDS, value); }
			remove { RemovePropertyHandler(PROPERTY_KEY_BOUNDS, value); }
		}

		/// <summary>Raised when the mouse moves over the node (or one of its descendants) with no button down.</summary>
		public event PInputEventHandler MouseMove;

		void AddPropertyHandler(object key, PPropertyEventHandler handler)
		{
			if (propertyHandlers == null)
				propertyHandlers = new Dictionary<object, PPropertyEventHandler>();
			PPropertyEventHandler current;
			propertyHandlers.TryGetValue(key, out current);
			propertyHandlers[key] = current + handler;
		}

		void RemovePropertyHandler(object key, PPropertyEventHandler handler)
		{
			PPropertyEventHandler current;
			if (propertyHandlers != null && propertyHandlers.TryGetValue(key, out current))
				propertyHandlers[key] = current - handler;
		}

		/// <summary>Calls this node's listeners of the property named by the key.</summary>
		protected void FirePropertyChangedEvent(object propertyKey, int propertyCode, object oldValue, object newValue)
		{
			PPropertyEventHandler handler;
			if (propertyHandlers != null && propertyHandlers.TryGetValue(propertyKey, out handler) && handler != null)
				handler(this, new PPropertyEventArgs());
		}

		/// <summary>Called when the node (or one of its descendants) is double-clicked.</summary>
		public virtual void OnDoubleClick(PInputEventArgs e)
		{
		}

		internal void AddInputEventListener(PInputEventListener listener)
		{
			if (listeners == null)
				listeners = new List<PInputEventListener>();
			listeners.Add(listener);
		}

		/// <summary>Removes a listener; one that is not registered here is ignored.</summary>
		public void RemoveInputEventListener(PInputEventListener listener)
		{
			if (listeners != null)
				listeners.Remove(listener);
		}

		/// <summary>Gives an input event to this node's own hooks, then to its listeners, until one handles it.</summary>
		internal void DispatchEvent(PInputEventArgs e)
		{
			if (e.Type == PInputType.MouseMove && MouseMove != null)
				MouseMove(this, e);
			else if (e.Type == PInputType.DoubleClick)
				OnDoubleClick(e);

			if (listeners == null)
				return;
			foreach (PInputEventListener listener in listeners.ToArray())
			{
				if (e.Handled)
					break;
				listener.HandleEvent(this, e);
			}
		}

		#endregion
	}
}
