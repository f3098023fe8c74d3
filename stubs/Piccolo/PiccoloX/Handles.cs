// Stand-in for Piccolo.NET (namespace UMD.HCIL.PiccoloX.Handles): handles that sit on a node and
// turn mouse drags into handle-drag calls. Written from the calls this program makes.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.PiccoloX.Util;

namespace UMD.HCIL.PiccoloX.Handles
{
	/// <summary>
	/// A small shape (CreatePath) centred on its locator's point. A handle is a child of the
	/// located node, with no transform of its own, so its local coordinates are the node's; it
	/// moves with the node's bounds. Presses, drags and releases on it are its own: they go to
	/// OnStartHandleDrag / OnHandleDrag / OnEndHandleDrag and reach no one else.
	/// </summary>
	public class PHandle : PPath
	{
		public static Color DEFAULT_COLOR = Color.White;

		readonly PLocator locator;

		public PHandle(PLocator locator)
		{
			this.locator = locator;
			SetPathTo(CreatePath);
			Brush = new SolidBrush(DEFAULT_COLOR);
			AddInputEventListener(new HandleDragger(this));
			RelocateHandle();
		}

		public PLocator Locator
		{
			get { return locator; }
		}

		/// <summary>The handle's shape, read once when the handle is made.</summary>
		public virtual GraphicsPath CreatePath
		{
			get
			{
				GraphicsPath shape = new GraphicsPath();
				shape.AddEllipse(0, 0, 8, 8);
				return shape;
			}
		}

		/// <summary>The drag starts; the point is in the handle's local coordinates.</summary>
		public virtual void OnStartHandleDrag(object sender, PointF point, PInputEventArgs e)
		{
		}

		/// <summary>The mouse moved by size, in the handle's local coordinates.</summary>
		public virtual void OnHandleDrag(object sender, SizeF size, PInputEventArgs e)
		{
		}

		/// <summary>The drag ends; the point is in the handle's local coordinates.</summary>
		public virtual void OnEndHandleDrag(object sender, PointF point, PInputEventArgs e)
		{
		}

		internal virtual void OnHandleEnter(PInputEventArgs e)
		{
		}

		internal virtual void OnHandleLeave(PInputEventArgs e)
		{
		}

		internal override void ParentBoundsChanged()
		{
			RelocateHandle();
		}

		void RelocateHandle()
		{
			RectangleF b = Bounds;
			SetBounds(locator.LocateX - b.Width / 2, locator.LocateY - b.Height / 2, b.Width, b.Height);
		}

		class HandleDragger : PDragSequenceEventHandler
		{
			readonly PHandle handle;

			public HandleDragger(PHandle handle)
			{
				this.handle = handle;
			}

			public override void OnMouseDown(object sender, PInputEventArgs e)
			{
				base.OnMouseDown(sender, e);
				e.Handled = true;
			}

			public override void OnMouseDrag(object sender, PInputEventArgs e)
			{
				base.OnMouseDrag(sender, e);
				e.Handled = true;
			}

			public override void OnMouseUp(object sender, PInputEventArgs e)
			{
				base.OnMouseUp(sender, e);
				e.Handled = true;
			}

			public override void OnMouseEnter(object sender, PInputEventArgs e)
			{
				handle.OnHandleEnter(e);
			}

			public override void OnMouseLeave(object sender, PInputEventArgs e)
			{
				handle.OnHandleLeave(e);
			}

			protected override void OnStartDrag(object sender, PInputEventArgs e)
			{
				base.OnStartDrag(sender, e);
				handle.OnStartHandleDrag(handle, e.GetPositionRelativeTo(handle), e);
			}

			protected override void OnDrag(object sender, PInputEventArgs e)
			{
				base.OnDrag(sender, e);
				handle.OnHandleDrag(handle, e.GetDeltaRelativeTo(handle), e);
			}

			protected override void OnEndDrag(object sender, PInputEventArgs e)
			{
				base.OnEndDrag(sender, e);
				handle.OnEndHandleDrag(handle, e.GetPositionRelativeTo(handle), e);
			}
		}
	}

	/// <summary>
	/// A handle on a side or corner of its node's bounds: dragging it moves that side (the sides
	/// as Direction describes them) and the mouse shows the matching resize cursor over it.
	/// </summary>
	public class PBoundsHandle : PHandle
	{
		Cursor cursorBefore;

		public PBoundsHandle(PLocator locator)
			: base(locator)
		{
		}

		/// <summary>Adds a handle for each side and corner as children of the node.</summary>
		internal static void AddBoundsHandlesTo(PNode node)
		{
			foreach (Direction side in new Direction[] { Direction.East, Direction.West, Direction.North, Direction.South,
				Direction.NorthEast, Direction.NorthWest, Direction.SouthEast, Direction.SouthWest })
			{
				node.AddChild(new PBoundsHandle(new PBoundsLocator(node, side)));
			}
		}

		public virtual Cursor GetCursorFor(Direction side)
		{
			switch (side)
			{
				case Direction.North:
				case Direction.South:
					return Cursors.SizeNS;
				case Direction.East:
				case Direction.West:
					return Cursors.SizeWE;
				case Direction.SouthWest:
				case Direction.NorthEast:
					return Cursors.SizeNWSE;
				default:
					return Cursors.SizeNESW;
			}
		}

		Direction Side
		{
			get { return ((PBoundsLocator)Locator).Side; }
		}

		public override void OnHandleDrag(object sender, SizeF size, PInputEventArgs e)
		{
			base.OnHandleDrag(sender, size, e);
			PNode node = ((PBoundsLocator)Locator).Node;
			RectangleF b = node.Bounds;
			float left = b.Left, top = b.Top, right = b.Right, bottom = b.Bottom;
			Direction side = Side;
			if (side == Direction.West || side == Direction.SouthWest || side == Direction.NorthWest)
				left += size.Width;
			if (side == Direction.East || side == Direction.SouthEast || side == Direction.NorthEast)
				right += size.Width;
			if (side == Direction.South || side == Direction.SouthWest || side == Direction.SouthEast)
				top += size.Height;
			if (side == Direction.North || side == Direction.NorthWest || side == Direction.NorthEast)
				bottom += size.Height;
			if (right > left && bottom > top)
				node.Bounds = RectangleF.FromLTRB(left, top, right, bottom);
		}

		internal override void OnHandleEnter(PInputEventArgs e)
		{
			cursorBefore = e.Canvas.Cursor;
			e.Canvas.Cursor = GetCursorFor(Side);
		}

		internal override void OnHandleLeave(PInputEventArgs e)
		{
			if (cursorBefore != null)
				e.Canvas.Cursor = cursorBefore;
			cursorBefore = null;
		}
	}
}
