/*
 * Records a rectangle's four corners and centre in global coordinates, taken either from a Piccolo
 * node or from a plain rectangle, and answers overlap questions between such records. Collision
 * tests go through the nodes' full bounds, while the corner snapshot serves the check against an
 * outer rectangle. Corners are captured once, when an instance is built, so a node that moves
 * later needs a new instance.
 */
using System;
using UMD.HCIL.Piccolo;
using System.Drawing;

using UMD.HCIL.Piccolo.Util;
using System.Diagnostics;

namespace Elm.Piccolo
{
    public class CrashBounds
    {
        private const int NUM_CONERS_IN_RECTANGLE = 4;

        public PointF[] Corners
        {
            get { return _corners; }
        }

        /// <summary>
        /// Builds a new array of four edges on each call, walking corners 0 to 3 and back to 0; for
        /// an unrotated box that is top, right, bottom, left.
        /// </summary>
        public Line[] Lines
        {
            get
            {
                Line[] lines = new Line[4];

                lines[0] = new Line(_corners[0], _corners[1]);
                lines[1] = new Line(_corners[1], _corners[2]);
                lines[2] = new Line(_corners[2], _corners[3]);
                lines[3] = new Line(_corners[3], _corners[0]);

                return lines;
            }
        }

        public PointF Center
        {
            get { return _center; }
        }
        
        public PNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public TimeSpan ProcessTime
        {
            get { return _processTime; }
            set { _processTime = value; }
        }

        public CrashBounds(PNode node)
        {
            _node = node;
            UpdatePoints();
        }

        /// <summary>
        /// Corners go clockwise from top-left, the same order UpdatePoints produces. No node is
        /// attached, so these instances suit IsOutOfBounds but not IsCrash.
        /// </summary>
        private CrashBounds(RectangleF rect)
        {
            _node = null;
            _corners[0] = new PointF(rect.Left, rect.Top);
            _corners[1] = new PointF(rect.Left + rect.Width, rect.Top);
            _corners[2] = new PointF(rect.Left + rect.Width, rect.Top + rect.Height);
            _corners[3] = new PointF(rect.Left, rect.Top + rect.Height);
        }

        private CrashBounds(Rectangle rect)
        {
            _node = null;
            _corners[0] = new PointF(rect.Left, rect.Top);
            _corners[1] = new PointF(rect.Left + rect.Width, rect.Top);
            _corners[2] = new PointF(rect.Left + rect.Width, rect.Top + rect.Height);
            _corners[3] = new PointF(rect.Left, rect.Top + rect.Height);
        }

        /// <summary>
        /// Times a single IsCrash call and stores the elapsed time in ProcessTime, replacing the
        /// previous value.
        /// </summary>
        public bool IsCrashWithTimer(CrashBounds otherbounds)
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            bool isCrash = IsCrash(otherbounds);
            sw.Stop();
            _processTime = sw.Elapsed;

            return isCrash;
        }

        /// <summary>
        /// Both this instance and the other one need a node, since the test reads Node on each.
        /// </summary>
        public bool IsCrash(CrashBounds otherbounds)
        {
            if (CheapCrashDetect(otherbounds))
            {
                return true;
            }

            return false;
        }

        public static bool PointIntersectsNode(PNode node1, PointF point, PNode node2)
        {
            PointF point1 = node1.LocalToGlobal(point);

            return PointIntersectNode(point1, node2);
        }

        /// <summary>
        /// The point is widened into a small rectangle around it, mapped through the inverse of the
        /// node's own transform into the node's local space, and tested there.
        /// </summary>
        public static bool PointIntersectNode(PointF point, PNode node)
        {
            RectangleF rect = PUtil.InflatedRectangle(point, 1, 1);

            RectangleF rect2 = node.Matrix.InverseTransform(rect);

            return node.Intersects(rect2);
        }

        /// <summary>
        /// Uses the centre of node1's local bounds, which PointIntersectsNode converts to global
        /// coordinates.
        /// </summary>
        public static bool CenterIntersectNode(PNode node1, PNode node2)
        {
            PointF point = PUtil.CenterOfRectangle(node1.Bounds);

            return PointIntersectsNode(node1, point, node2);
        }

        /// <summary>
        /// Compares only corners 0 and 2 against the outer rectangle's top-left and bottom-right
        /// corners, with a margin of 4 taken from the corner count. Touching an edge or coming
        /// within 4 units of it counts as outside. Example: with outer 0,0,100,100 and corner 0 at
        /// x 3, 3 - 4 = -1 &lt;= 0, so the result is true.
        /// </summary>
        public bool IsOutOfBounds(RectangleF outer)
        {
            CrashBounds outerBounds = new CrashBounds(outer);

            float offset = NUM_CONERS_IN_RECTANGLE;

            bool outside =
                (this.Corners[0].X - offset <= outerBounds.Corners[0].X) || // left
                (this.Corners[0].Y - offset <= outerBounds.Corners[0].Y) || // top
                (this.Corners[2].Y + offset >= outerBounds.Corners[2].Y) || // bottom
                (this.Corners[2].X + offset >= outerBounds.Corners[2].X);   // right

            return outside;
        }

        /// <summary>
        /// Tests this node against the other node's full bounds, which include its children.
        /// </summary>
        public bool CheapCrashDetect(CrashBounds otherbounds)
        {
            return _node.FullIntersects(otherbounds.Node.FullBounds);
        }

        /// <summary>
        /// The break leaves only the inner loop, but the result stays true once set, so any edge
        /// crossing between the two outlines gives true.
        /// </summary>
        private bool DoBoundsIntersect(CrashBounds otherbounds)
        {
            bool result = false;

            foreach (Line line1 in Lines)
            {
                foreach (Line line2 in otherbounds.Lines)
                {
                    if (DoLinesIntersect(line1, line2))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The reverse check runs only when node1's centre missed node2.
        /// </summary>
        private bool DoCentersOverlap(CrashBounds otherbounds)
        {
            bool result1 = CenterIntersectNode(_node, otherbounds.Node);
            bool result2 = (!result1) ? CenterIntersectNode(otherbounds.Node, _node) : false;

            return result1 || result2;
        }

        private void UpdatePoints()
        {
            float x, y, w, h;
            x = _node.Bounds.X;
            y = _node.Bounds.Y;
            w = _node.Bounds.Width;
            h = _node.Bounds.Height;

            _corners[0] = _node.LocalToGlobal(new PointF(x, y));
            _corners[1] = _node.LocalToGlobal(new PointF(x + w, y));
            _corners[2] = _node.LocalToGlobal(new PointF(x + w, y + h));
            _corners[3] = _node.LocalToGlobal(new PointF(x, y + h));

            _center = _node.LocalToGlobal(new PointF(x + w / 2, y + h / 2));
        }

        /// <summary>
        /// An empty point from Intersection is read as no crossing; any other point must lie on
        /// both segments.
        /// </summary>
        private bool DoLinesIntersect(Line line1, Line line2)
        {
            PointF point = IntersectionPoint(line1, line2);
            return (!point.IsEmpty) ? IsPointOnLine(point, line1, line2) : false;
        }

        private PointF IntersectionPoint(Line line1, Line line2)
        {
            return line1.Intersection(line2);
        }

        private bool IsPointOnLine(PointF point, Line line1, Line line2)
        {
            bool result1 = line1.IsPointOnLine(point);
            bool result2 = line2.IsPointOnLine(point);
            if (result1 == true)
            {
                return result2;
            }
            return false;
        }

        private PointF _center;
        private PointF[] _corners = new PointF[NUM_CONERS_IN_RECTANGLE];
        private PNode _node;
        private TimeSpan _processTime;
    }
}
