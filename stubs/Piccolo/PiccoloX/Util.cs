// Stand-in for Piccolo.NET (namespace UMD.HCIL.PiccoloX.Util): locators that place handles on a
// node's bounds. Written from the calls this program makes.
using System.Drawing;
using UMD.HCIL.Piccolo;

namespace UMD.HCIL.PiccoloX.Util
{
	/// <summary>
	/// The sides of a node's bounds, as this program's resize code uses them (y grows downward):
	/// South is the top edge, North the bottom edge, West the left and East the right edge;
	/// SouthWest is the top-left corner, NorthEast the bottom-right one.
	/// </summary>
	public enum Direction
	{
		North,
		South,
		East,
		West,
		NorthEast,
		NorthWest,
		SouthEast,
		SouthWest
	}

	/// <summary>Gives a point, in the local coordinates of the located node.</summary>
	public abstract class PLocator
	{
		public abstract float LocateX { get; }
		public abstract float LocateY { get; }
	}

	/// <summary>A point on a side or corner of a node's bounds; a side's point is in the middle of its edge.</summary>
	public class PBoundsLocator : PLocator
	{
		readonly PNode node;
		readonly Direction side;

		public PBoundsLocator(PNode node, Direction side)
		{
			this.node = node;
			this.side = side;
		}

		public PNode Node
		{
			get { return node; }
		}

		public Direction Side
		{
			get { return side; }
		}

		public override float LocateX
		{
			get
			{
				RectangleF b = node.Bounds;
				switch (side)
				{
					case Direction.West:
					case Direction.NorthWest:
					case Direction.SouthWest:
						return b.X;
					case Direction.East:
					case Direction.NorthEast:
					case Direction.SouthEast:
						return b.X + b.Width;
					default:
						return b.X + b.Width / 2;
				}
			}
		}

		public override float LocateY
		{
			get
			{
				RectangleF b = node.Bounds;
				switch (side)
				{
					case Direction.South:
					case Direction.SouthWest:
					case Direction.SouthEast:
						return b.Y;
					case Direction.North:
					case Direction.NorthWest:
					case Direction.NorthEast:
						return b.Y + b.Height;
					default:
						return b.Y + b.Height / 2;
				}
			}
		}

		public static PBoundsLocator CreateEastLocator(PNode node) { return new PBoundsLocator(node, Direction.East); }
		public static PBoundsLocator CreateWestLocator(PNode node) { return new PBoundsLocator(node, Direction.West); }
		public static PBoundsLocator CreateNorthLocator(PNode node) { return new PBoundsLocator(node, Direction.North); }
		public static PBoundsLocator CreateSouthLocator(PNode node) { return new PBoundsLocator(node, Direction.South); }
		public static PBoundsLocator CreateNorthEastLocator(PNode node) { return new PBoundsLocator(node, Direction.NorthEast); }
		public static PBoundsLocator CreateNorthWestLocator(PNode node) { return new PBoundsLocator(node, Direction.NorthWest); }
		public static PBoundsLocator CreateSouthEastLocator(PNode node) { return new PBoundsLocator(node, Direction.SouthEast); }
		public static PBoundsLocator CreateSouthWestLocator(PNode node) { return new PBoundsLocator(node, Direction.SouthWest); }
	}
}
