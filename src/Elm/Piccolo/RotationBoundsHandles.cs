/*
 * Supplies a bounds handle that rotates its node around the node's centre as the user drags it,
 * and raises a Rotation event with Start, Rotating and End states. A drag records the centre when
 * it starts. On each move it turns the pointer position into an angle about that centre and
 * rotates the node by the difference from its current rotation. Painting adds a centre dot, a line
 * to the handle and an outline around the node, and the handle itself is shaped as a curved arrow.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using UMD.HCIL.Piccolo;
using UMD.HCIL.PiccoloX.Util;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Event;
using System.Windows.Forms;
using UMD.HCIL.PiccoloX.Handles;

namespace Elm.Piccolo
{
    /// <summary>
    /// Provides handles that allow rotation of the current node
    /// to be manually specified based on user interaction.
    /// </summary>
 
    public class RotationBoundsHandles : PBoundsHandle
    {
        public delegate void RotationHandler(Object sender, RotationHandlerArgs args);

        /// <summary>
        /// Event handler for rotation changes.
        /// </summary>
        public event RotationHandler Rotation;

        private PNode _node;
        private PointF _centerPointLocal;
        private PBoundsLocator _locator;
        private bool _drag;
        private PNode _outlineNode;
        private Brush _brush;
        private Pen _pen;

        /// <summary>
        /// Keeps the located node and the locator for dragging and painting. The handle is filled
        /// transparent with a 2-pixel black outline, so only the outline of the arrow path shows.
        /// </summary>
        public RotationBoundsHandles(PBoundsLocator locator, EPCanvas canvas) : base(locator)
        {
            _node = locator.Node;
            _locator = locator;
            _brush = Brushes.Black;
            _pen = new Pen(_brush);

            // Builds the arrow path once up front and releases it; the handle's shape comes from
            // CreatePath.
            NewCurvedArrow().Dispose();

            this.Brush = Brushes.Transparent;
            this.Pen = new Pen(Brushes.Black, 2);
        }


        #region Class Overrides
    
        #region Virtual Methods as Event Handlers

        public override Cursor GetCursorFor(Direction side)
        {
            return Cursors.NoMove2D;
        }

        #endregion

        #region Property Overrides

        public override GraphicsPath CreatePath
        {
            get { return NewCurvedArrow(); }
        }
       
        #endregion

        #region Handle Overrides

        public override void OnStartHandleDrag(Object sender, PointF point, PInputEventArgs e)
        {
            // Stored in the node's local coordinates and reused by every drag step until the next
            // drag starts.
            _centerPointLocal = PUtil.CenterOfRectangle(_node.Bounds);

            if (Rotation != null)
            {
                Rotation(this, new RotationHandlerArgs(_node, RotationState.Start, _node.Rotation));
            }

            NewCurvedArrow().Dispose();
            _drag = true;
        }

        /// <summary>
        /// Sets the rotation to the pointer's angle instead of adding the drag delta, so the node
        /// follows the pointer however fast it moves.
        /// </summary>
        public override void OnHandleDrag(Object sender, SizeF size, PInputEventArgs e)
        {
            PointF end = e.Canvas.Camera.LocalToView(e.CanvasPosition);
            PointF center = this.LocalToGlobal(_centerPointLocal);

            float angle = CalculateAngle(center, end);

            // Rotating by the angle minus the current rotation leaves the node's rotation equal to
            // the computed angle, turning about the stored centre.
            _node.RotateBy(angle-_node.Rotation, _centerPointLocal.X, _centerPointLocal.Y);

            if (Rotation != null)
            {
                Rotation(this, new RotationHandlerArgs(_node, RotationState.Rotating, _node.Rotation));
            }

            NewCurvedArrow().Dispose();
        }

        public override void OnEndHandleDrag(Object sender, PointF point, PInputEventArgs e)
        {
            base.OnEndHandleDrag(sender, point, e);

            if (Rotation != null)
            {
                Rotation(this, new RotationHandlerArgs(_node, RotationState.End, _node.Rotation));
            }

            _drag = false;

            NewCurvedArrow().Dispose();
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Finds the pointer's angle about the centre with screen Y flipped, adds 180 when the
        /// pointer is left of the centre, and returns 360 minus that. Examples: directly right
        /// gives 360, up-right at 45 degrees gives 315, directly left gives 180, so results fall
        /// between 90 and 450 rather than 0 and 360. When deltaX is zero, the float division gives
        /// an infinity and the arctangent returns plus or minus 90.
        /// </summary>
        private float CalculateAngle(PointF center, PointF end)
        {
            float deltaY = center.Y - end.Y;
            float deltaX = end.X - center.X;

            // tangent = y / x
            double radians = Math.Atan(deltaY / deltaX);

            // Angle = arctan(opposite/adjacent)
            float angle = (float)ToDegrees(radians);

            if (deltaX < 0)
            {
                if (deltaY < 0)
                {
                    angle = 180 + angle;
                }
                else
                {
                    angle = 180 + angle;
                }
            }

            return 360 - angle;
        }

        double ToDegrees(double radians)
        {
            return radians * (180 / Math.PI);
        }

        double ToRadians(double degrees)
        {
            return degrees * (Math.PI / 180);
        }

        #endregion

        #region Drawing Methods

        protected override void Paint(PPaintContext paintContext)
        {
            PointF center = PUtil.CenterOfRectangle(_node.Bounds);

            DrawCenterIcon(paintContext.Graphics, center);
            DrawLineFromCenterToHandle(paintContext.Graphics, center);
            DrawOuterRectangle(paintContext.Graphics, center);

            base.Paint(paintContext);
        }

        void DrawCenterIcon(Graphics g, PointF c)
        {
            RectangleF rect = new RectangleF(c.X - 5, c.Y - 5, 10, 10);
            g.FillEllipse(_brush, rect);
        }

        void DrawLineFromCenterToHandle(Graphics g, PointF c)
        {
            // Ends half a handle width to the left of the locator's X, at the locator's Y.
            PointF end = new PointF(_locator.LocateX - Width/2, _locator.LocateY);
            g.DrawLine(_pen, c, end);
        }

        void DrawOuterRectangle(Graphics g, PointF c)
        {
            RectangleF rect = _node.Bounds;
            // Inflating by 1 on each side keeps the outline just outside the node's bounds.
            rect.Inflate(1, 1);
            g.DrawRectangle(_pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Returns a new path on each call. It holds a 280 degree arc on a 20 by 20 circle around
        /// the origin, starting at the positive X axis, plus a triangle at x 10 whose tip points 6
        /// units toward negative Y.
        /// </summary>
        GraphicsPath NewCurvedArrow()
        {
            // Create the path of the arc
            GraphicsPath path = new GraphicsPath();
            PointF center = new PointF(0, 0);
            RectangleF rect = new RectangleF(center.X - 10, center.Y - 10, 20, 20);            
            float startAngle = 0.0f;
            float sweepAngle = 280.0f;
            path.AddArc(rect, startAngle, sweepAngle);

            // Add an arrow pointing up in the next quadrant
            Size arrow = new Size(4, 6);
            PointF[] points = new PointF[3];
            points[0] = new PointF(center.X + 10, center.Y - arrow.Height);
            points[1] = new PointF(center.X + 10 - arrow.Width, center.Y);
            points[2] = new PointF(center.X + 10 + arrow.Width, center.Y);
            path.AddPolygon(points);

            return path;

        }

  
        #endregion
    
        #endregion

    }
}
