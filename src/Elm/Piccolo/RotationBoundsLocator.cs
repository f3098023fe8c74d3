/*
 * Locates a handle off the east side of a node for rotation. It keeps the base bounds locator's
 * behaviour except that it pushes the X coordinate further out.
 */
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo;
using UMD.HCIL.PiccoloX.Util;


namespace Elm.Piccolo
{
    class RotationBoundsLocator : PBoundsLocator
    {
        public RotationBoundsLocator(PNode node, Direction aSide)
            : base(node, aSide)
        { }

        /// <summary>Creates a locator to the east side</summary>
        public static PBoundsLocator CreateEastRotateLocator(PNode node)
        {
            return new RotationBoundsLocator(node, Direction.East);
        }


        public override float LocateX
        {
            // Places the handle 50 units past the right edge: a node at X 10 with width 100 gives
            // 160.
            get { return Node.X + Node.Width + 50; }
        }
    }
}
