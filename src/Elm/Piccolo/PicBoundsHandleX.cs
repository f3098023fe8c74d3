/*
 * Resize and rotate handles for Piccolo nodes on an EPCanvas. AddBoundsHandlesToX gives every node
 * corner handles, gives all but text nodes edge handles, and adds a rotation handle unless the
 * element is a DalnoLio. During a drag a handle converts the drag vector to the node's local
 * space. A text node's TextDragger then takes the vector; for other nodes NewFixedTransform
 * computes new bounds, a CrashDetector is offered them, and they are applied if it declines and
 * both sides exceed 10. OnStartHandleDrag must run first, since it sets up both helpers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.PiccoloX.Handles;
using UMD.HCIL.PiccoloX.Util;

using Elm.Draw;

namespace Elm.Piccolo
{
    using DalnoLio = Elm.Draw.DalnoLio;
    public class PicBoundsHandleX : PBoundsHandle
    {
        private EPCanvas _canvas;
        private CrashDetector _crashDetector;
        private TextDragger _textDragger;
        /// <summary>
        /// Optional callback, raised only when a drag ends; it may be null.
        /// </summary>
        public PicBoundsHandleX.Resizing _resizingProc;

        public PicBoundsHandleX(PLocator locator, Resizing resizingProc, EPCanvas canvas)
            : base(locator)
        {
            _canvas = canvas;
            _crashDetector = new CrashDetector(_canvas);
            _resizingProc = resizingProc;
            // Each handle owns its own TextDragger, which reads this handle's locator side.
            _textDragger = new TextDragger(_canvas, this);
        }

        public delegate void Resizing(object sender, ResizingArgs args);

        public static RotationBoundsHandles AddBoundsHandlesToX(PNode aNode, Resizing resizingProc, EPCanvas canvas)
        {
            // Static, so it sets the colour for every PHandle created after this call, not only
            // for these handles.
            PHandle.DEFAULT_COLOR = Color.Black;
            // Text nodes get no edge handles, so only their corners can resize them.
            bool addResizeHandles = !(aNode is PText);
            bool addRotateHandles = DoesNodeRotate(aNode, canvas);

            if (addResizeHandles)
            {
                aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateEastLocator(aNode), resizingProc, canvas));
                aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateWestLocator(aNode), resizingProc, canvas));
                aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateNorthLocator(aNode), resizingProc, canvas));
                aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateSouthLocator(aNode), resizingProc, canvas));
            }
            aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateNorthEastLocator(aNode), resizingProc, canvas));
            aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateNorthWestLocator(aNode), resizingProc, canvas));
            aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateSouthEastLocator(aNode), resizingProc, canvas));
            aNode.AddChild(new PicBoundsHandleX(PBoundsLocator.CreateSouthWestLocator(aNode), resizingProc, canvas));

            RotationBoundsHandles rotHandle = null;
            if (addRotateHandles)
            {
                rotHandle = new RotationBoundsHandles(RotationBoundsLocator.CreateEastRotateLocator(aNode), canvas);
                aNode.AddChild(rotHandle);
            }
            // Null when no rotation handle was added.
            return rotHandle;
        }

        public float CalcNewWidth(SizeF size, float height)
        {
            // Keeps the aspect ratio: a 200x100 size at height 30 gives width 60.
            return size.Width * height / size.Height;
        }

        public float CalcNewHeight(SizeF size, float width)
        {
            // Inverse of CalcNewWidth: a 200x100 size at width 40 gives height 20.
            return size.Height * width / size.Width;
        }

        public void CalcNewXY(SizeF size, ref float dx, ref float dy)
        {
            // The larger component leads and the other is recomputed from the ratio. With size
            // 200x100, dx 40 and dy 5, dy becomes 20.
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                dy = CalcNewHeight(size, dx);
            }
            else
            {
                dx = CalcNewWidth(size, dy);
            }
        }

        public void CalcNewXYAlternate(SizeF size, ref float dx, ref float dy)
        {
            // As CalcNewXY, but the recomputed component takes the opposite sign, for corners that
            // grow when one component is positive and the other negative. For a 200x100 size, dx
            // 40 gives dy -20.
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                dy = -CalcNewHeight(size, dx);
            }
            else
            {
                dx = -CalcNewWidth(size, dy);
            }
        }

        private Size CalcNewBounds(PText node)
        {
            Graphics g = _canvas.PCanvas.CreateGraphics();
            SizeF size = TextRenderer.MeasureText(node.Text, node.Font);
            // Measures with TextRenderer, and ToSize truncates the result to whole pixels.
            return size.ToSize();
        }

        private PNode GetTextOutline()
        {
            PPath node = PPath.CreateRectangle(0, 0, 100, 100);
            Brush brush = new SolidBrush(Color.Red);
            node.Pen = new Pen(brush);
            node.Pen.DashStyle = DashStyle.DashDot;
            return node;
        }

        // Yuk, we have to get the node from the locator
        private PNode DraggedNode
        {
            get
            {
                // Every handle built by AddBoundsHandlesToX uses a PBoundsLocator, so the cast
                // holds for them.
                PBoundsLocator locator = (PBoundsLocator)this.Locator;
                return locator.Node;
            }
        }

        private Element DraggedElement
        {
            get
            {
                PNode node = DraggedNode;
                return _canvas.ElementNodeMap[node];
            }
        }


        private bool BoundsOk(RectangleF bounds)
        {
            // Both sides must be strictly above 10, so a 10x50 result is rejected and the node
            // keeps its old bounds.
            return bounds.Width > 10 && bounds.Height > 10;
        }

        private static bool DoesNodeRotate(PNode node, EPCanvas canvas)
        {
            bool res = true;
            Element element = canvas.ElementNodeMap[node];

            // Video rotation looks a bit odd
            if (element is DalnoLio)
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Rewrites bounds in place from a local drag vector for the given handle side. A side not
        /// listed leaves the bounds unchanged.
        /// </summary>
        internal void NewFixedTransform(ref RectangleF bounds, Direction side, float dx, float dy)
        {
            // With fixedRatio false, edge handles zero the cross component and change only one
            // dimension. With keepRatio true, corner handles keep the width to height ratio.
            bool fixedRatio = false;
            bool keepRatio = true;

            switch (side)
            {
                // Better direction feel
                case Direction.South: dx = fixedRatio ? CalcNewWidth(bounds.Size, dy) : 0; bounds = new RectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width - dx, bounds.Height - dy); break;
                // North keeps the top-left corner and grows the height by dy. South, above, moves
                // Y by dy and shrinks the height by the same amount, so its opposite edge stays
                // put.
                case Direction.North: dx = fixedRatio ? CalcNewWidth(bounds.Size, dy) : 0; bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width+dx, bounds.Height + dy); break;
                case Direction.East: dy = fixedRatio ? CalcNewHeight(bounds.Size, dx) : 0; bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width + dx, bounds.Height + dy); break;
                case Direction.West: dy = fixedRatio ? CalcNewHeight(bounds.Size, dx) : 0; bounds = new RectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width - dx, bounds.Height - dy); break;

                // SW and NE change width and height by components of the same sign, so CalcNewXY
                // keeps the ratio; NW and SE need opposite signs, so they use CalcNewXYAlternate.
                // Example, NE on 200x100 with dx 40 and dy 5: dy becomes 20 and the bounds grow to
                // 240x120.
                case Direction.SouthWest: if (keepRatio) CalcNewXY(bounds.Size, ref dx, ref dy); bounds = new RectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width - dx, bounds.Height - dy); break;
                case Direction.NorthWest: if (keepRatio) CalcNewXYAlternate(bounds.Size, ref dx, ref dy); bounds = new RectangleF(bounds.X + dx, bounds.Y, bounds.Width - dx, bounds.Height + dy); break;
                case Direction.SouthEast: if (keepRatio) CalcNewXYAlternate(bounds.Size, ref dx, ref dy); bounds = new RectangleF(bounds.X, bounds.Y + dy, bounds.Width + dx, bounds.Height - dy); break;
                case Direction.NorthEast: if (keepRatio) CalcNewXY(bounds.Size, ref dx, ref dy); bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width + dx, bounds.Height + dy); break;
            }
        }

        /// <summary>
        /// Like NewFixedTransform but with no ratio: edge handles change one dimension, and corner
        /// handles follow both components as dragged.
        /// </summary>
        internal void NewFreeTransform(ref RectangleF bounds, Direction side, float dx, float dy)
        {
            // Better direction feel
            switch (side)
            {
                case Direction.South: bounds = new RectangleF(bounds.X, bounds.Y + dy, bounds.Width, bounds.Height - dy); break;
                case Direction.North: bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height + dy); break;
                case Direction.East: bounds = new RectangleF(bounds.X, bounds.Y, bounds.Width + dx, bounds.Height); break;
                case Direction.West: bounds = new RectangleF(bounds.X + dx, bounds.Y, bounds.Width - dx, bounds.Height); break;

                case Direction.SouthWest: bounds = new RectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width - dx, bounds.Height - dy); break;
                case Direction.NorthWest: bounds = new RectangleF(bounds.X + dx, bounds.Y, bounds.Width - dx, bounds.Height + dy); break;
                case Direction.SouthEast: bounds = new RectangleF(bounds.X, bounds.Y + dy, bounds.Width + dx, bounds.Height - dy); break;
                case Direction.NorthEast: bounds = new RectangleF(bounds.X , bounds.Y, bounds.Width + dx, bounds.Height + dy); break;
            }
        }

        public override GraphicsPath CreatePath
        {
            get
            {
                GraphicsPath path = new GraphicsPath();
                // A 10x10 square running right from the handle origin, centred vertically on it.
                RectangleF rect = new RectangleF(0, -5, 10, 10);
                path.AddRectangle(rect);
                return path;
            }
        }

        public override void OnStartHandleDrag(object sender, PointF point, PInputEventArgs e)
        {
            base.OnStartHandleDrag(sender, point, e);

            // Only DalnoLio elements use crash detection.
            if (DraggedElement is DalnoLio)
            {
                _crashDetector.Start(DraggedNode);
            }
            // Always called. For a non-text node the cast gives null, and the dragger stays
            // disabled for this drag.
            _textDragger.Start(DraggedNode as PText);
        }

        public override void OnHandleDrag(object sender, SizeF size, PInputEventArgs e)
        {
            PBoundsLocator locator = (PBoundsLocator)this.Locator;
            PNode node = locator.Node;
            RectangleF bounds = node.Bounds;                        // bounds in parent

            // convert handle drag vector from local to global
            // to local of the node
            PNode parent = this.Parent;
            // When the handle sits directly on a camera rather than on the node, the vector is
            // first taken from camera to view coordinates.
            if (parent != node && parent is PCamera)
            {
                size = ((PCamera)parent).LocalToView(size);
            }

            size = this.LocalToGlobal(size);
            // Handle local to global, then global to the node's local space, so dx and dy are in
            // the same units as node.Bounds.
            size = node.GlobalToLocal(size);

            float dx = size.Width;
            float dy = size.Height;

            // Text drags skip the crash detector and BoundsOk; TextDragger applies its own size
            // floor.
            if (_textDragger.IsEnabled())
            {
                _textDragger.Drag(dx, dy);
                return;
            }

            NewFixedTransform(ref bounds, locator.Side, dx, dy);
            // When the detector reports that it handled the bounds, they are not applied here.
            bool handledByDetector = _crashDetector.DragBounds(bounds);

            if (!handledByDetector && BoundsOk(bounds))
            {
                node.Bounds = bounds;
            }
        }

        public override void OnEndHandleDrag(object sender, PointF point, PInputEventArgs e)
        {
            base.OnEndHandleDrag(sender, point, e);
            // Both helpers are ended on every drag, and TextDragger.End does nothing when no text
            // node was started.
            _crashDetector.End();
            _textDragger.End();

            if (_resizingProc != null)
            {
                // Only the end of a resize is reported, with this handle's parent as the sender.
                _resizingProc(this.Parent, new ResizingArgs(ResizeState.END));
            }
        }
    }

    /// <summary>
    /// Resizes a text node while showing a grey bitmap snapshot instead of live text. On End it
    /// fits the font to the new height and restores the text.
    /// </summary>
    public class TextDragger
    {
        private EPCanvas _canvas;
        private PText _node;
        private ElmText _element;
        private PicBoundsHandleX _handler;
        private PNode _textOutline;
        /// <summary>
        /// The node's real text, kept while the node shows an empty string during the drag.
        /// </summary>
        private string _text;

        public TextDragger(EPCanvas canvas, PicBoundsHandleX handler)
        {
            _canvas = canvas;
            _handler = handler;
        }

        public void Start(PNode node)
        {
            _node = node as PText;
            if (_node != null)
            {
                _element = _canvas.ElementNodeMap[_node] as ElmText;
                // Turns off the text-size constraints so the bounds can be set freely while
                // dragging.
                SetConstraints(false);
                // The snapshot is taken before the text is blanked, because SnapImage draws
                // _node.Text.
                SnapImage();
                _text = _node.Text;
                _node.Text = "";
            }
            else
            {
                _element = null;
            }
        }

        private void SnapImage()
        {
            // Width and height are truncated to int, and Bitmap needs each to be at least 1.
            Bitmap bmp = new Bitmap((int)_node.Width, (int)_node.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawString(_node.Text, _node.Font, Brushes.LightGray, new Point(0, 0));
            }

            _textOutline = new PImage(bmp);
            _node.AddChild(_textOutline);
        }

        public void Drag(float dx, float dy)
        {
            if (!IsEnabled()) return;

            RectangleF bounds = _node.Bounds;
            PBoundsLocator locator = (PBoundsLocator)_handler.Locator;
            _handler.NewFixedTransform (ref bounds, locator.Side, dx, dy);

            // Same 10-unit floor as BoundsOk; the snapshot and the node share the new bounds.
            if (bounds.Width > 10 && bounds.Height > 10)
            {
                _node.Bounds = bounds;
                _textOutline.Bounds = bounds;
            }
        }

        public void End()
        {
            if (IsEnabled())
            {
                // The snapshot is removed and its bitmap disposed, and the next Start builds a new
                // one.
                _node.RemoveChild(_textOutline);
                ((PImage)_textOutline).Image.Dispose();
                // The font is fitted while the constraints are still off, so it measures the
                // dragged bounds; the text is then restored under the new font.
                UpdateTextSize(_node);
                SetConstraints(true);
                _node.Text = _text;
                // Clearing the node disables the dragger until the next Start.
                _node = null;
            }
        }

        private void SetConstraints(bool enable)
        {
            _node.ConstrainHeightToTextHeight = enable;
            _node.ConstrainWidthToTextWidth = enable;
        }

        public bool IsEnabled()
        {
            return _node != null;
        }

        private PNode GetTextOutline()
        {
            PPath node = PPath.CreateRectangle(0, 0, 100, 100);
            Brush brush = new SolidBrush(Color.Red);
            node.Pen = new Pen(brush);
            node.Pen.DashStyle = DashStyle.DashDot;
            return node;
        }

        private System.Drawing.Font IncreaseFont(System.Drawing.Font font)
        {
            // Steps of 0.8, capped at 128: 127.5 becomes 128.
            float newSize = font.Size + 0.8f;
            if (newSize > 128) newSize = 128;

            return new System.Drawing.Font(font.FontFamily.Name, newSize,
               font.Style, font.Unit);
        }

        private System.Drawing.Font DecreaseFont(System.Drawing.Font font)
        {
            // Floor of 8: 8.5 becomes 8.
            float newSize = font.Size - 0.8f;
            if (newSize <= 8) newSize = 8;

            return new System.Drawing.Font(font.FontFamily.Name, newSize,
               font.Style, font.Unit);
        }

        private void UpdateTextSize(PText pt)
        {
            float height = pt.Bounds.Height;
            SizeF size = new SizeF(height, height);
            size = _node.GlobalToLocal (size);
            float maxHeight = size.Height;

            // Replaces the font with the one MakeFont fits to pt's current height.
            pt.Font = MakeFont(pt);
        }

        private System.Drawing.Font MakeFont(PText tnode)
        {
            System.Drawing.Font font = tnode.Font;

            SizeF size = tnode.Bounds.Size;
            int lineCount = CountLines(_text);
            // CountLines never returns less than 1, so this division is always defined.
            float lineHeight = size.Height / lineCount;
            // Starts at one line's share of the height in pixels: 60 high with two lines gives
            // 30px.
            System.Drawing.Font fittedFont = new System.Drawing.Font(font.Name, lineHeight,
                font.Style, GraphicsUnit.Pixel);

            float textHeight = ImageX.MeasureTextHeight(_text, fittedFont);
            float fontSize = lineHeight;

            if (textHeight > lineHeight * lineCount)
            {
                // Shrinks in 0.1px steps until the measured text fits the bounds height or the
                // size reaches 1; only height is fitted, not width. Example: 30px measuring 66
                // against 60 tries 29.9, then 29.8, and so on.
                while (textHeight > lineHeight * lineCount && fontSize > 1)
                {
                    fontSize = fontSize - 0.1f;

                    fittedFont = new System.Drawing.Font(font.FontFamily.Name, fontSize, font.Style, GraphicsUnit.Pixel);
                    textHeight = ImageX.MeasureTextHeight(_text, fittedFont);
                }
            }
            return fittedFont;
        }
        
        // Not accurate
        private int CountLines(string text)
        {
            int count = 0;
            string[] lines = text.Split('\n');
            // A trailing newline adds no line: "a\nb\n" gives 2, and an empty string gives 1.
            if (lines.Length > 1 && lines[lines.Length - 1].Length == 0)
                count = lines.Length - 1;
            else
                count = lines.Length;
            return count;
        }
    }
}
