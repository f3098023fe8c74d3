/*
 * A Piccolo node that combines a photo with an optional frame image. Without a photo, a dashed
 * light-blue 200x300 rectangle stands in. Photo and frame are both sized to half the node's width
 * and height and centred, with the frame kept in front; this layout is redone whenever the node's
 * bounds change.
 */
using System;

using System.Drawing;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Event;

using System.Windows.Forms;

namespace Elm.Piccolo
{
    public class PicFrame : PNode, IMixedImage
    {
        PNode _emptyFrame;
        public PicFrame(Image frame, Image photo, Image background)
        {
            // The placeholder must exist before Photo is set, because a null photo puts it in
            // place.
            _emptyFrame = this.CreateDefaultImage();
            // The frame is added before the photo, so UpdatePicFrame's MoveToFront is what keeps
            // the frame on top.
            this.Frame = frame;
            this.Photo = photo;
            this.Background = background;
            this.UpdatePicFrame();
            // The handler is attached after the first layout, so later bounds changes redo it.
            this.BoundsChanged += new UMD.HCIL.Piccolo.PPropertyEventHandler(PicFrame_BoundsChanged);
        }

        void PicFrame_DragLeave(object sender, UMD.HCIL.Piccolo.Event.PInputEventArgs e)
        {
        }

        void PicFrame_DragOver(object sender, UMD.HCIL.Piccolo.Event.PInputEventArgs e)
        {

        }

        void PicFrame_BoundsChanged(object sender, UMD.HCIL.Piccolo.Event.PPropertyEventArgs e)
        {
            UpdatePicFrame();
        }

        void PicFrame_DragDrop(object sender, UMD.HCIL.Piccolo.Event.PInputEventArgs e)
        {
            IDataObject obj = e.DragDropData;
            Type type = obj.GetType();
            string s = type.ToString();

            _emptyFrame = this.CreateDefaultImage();

        }

        void PicFrame_DragEnter(object sender, UMD.HCIL.Piccolo.Event.PInputEventArgs e)
        {
            IDataObject obj = e.DragDropData;
        }

        void UpdatePicFrame()
        {
            // Example: a 400x600 node gives 200x300 child bounds, and CenterRectangle places them
            // at (100, 150).
            RectangleF bounds = new RectangleF(0, 0, this.Width / 2, this.Height / 2);
            // _photoNode is never null here, because the Photo setter assigns either an image node
            // or the placeholder.
            _photoNode.Bounds = bounds;

            PointF center = this.CenterRectangle(bounds);
            _photoNode.X = center.X;
            _photoNode.Y = center.Y;

            if (_frameNode != null)
            {
                bounds = new RectangleF(0, 0, this.Width / 2, this.Height / 2);
                _frameNode.Bounds = bounds;
                center = this.CenterRectangle(bounds);
                _frameNode.X = center.X;
                _frameNode.Y = center.Y;

                // The frame is drawn over the photo no matter which was added last.
                _frameNode.MoveToFront();
            }

        }

        PointF CenterRectangle(RectangleF r)
        {
            // Half the leftover width and height, which centres r inside this node.
            float cx = (this.Width - r.Width) / 2;
            float cy = (this.Height - r.Height) / 2;

            return new PointF(cx, cy);
        }

        PNode CreateDefaultImage()
        {
            PPath path = PPath.CreateRectangle(0, 0, 200, 300);
            path.Pen = new Pen(Brushes.LightBlue, 3);
            path.Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            path.Pickable = false;
            return path;
        }

        private bool IsEmpty { get { return _photoNode == null; } }

        /// <summary>
        /// A node is removed only while it is a child of this node, so setters can call this before
        /// any node exists.
        /// </summary>
        private void RemoveNode(PNode node) { if (this.IndexOfChild(node) != -1) this.RemoveChild(node); }

        #region Properties

        #region Mixed Image
        private int count = 3;



        private Image _frameImage;
        private Image _photoImage;
        private Image _backgroundImage;

        private PNode _photoNode;
        private PNode _frameNode;
        private PNode _backgroundNode;


        public Image Photo
        {
            get { return _photoImage; }
            set
            {
                this.RemoveNode(_photoNode);
                if (value == null)
                {
                    _photoImage = null;
                    // The same placeholder instance is reused each time the photo is cleared.
                    _photoNode = _emptyFrame ;
                }
                else
                {
                    _photoImage = value;
                    _photoNode = new PImage(_photoImage);
                    // The photo node takes no input, so picks reach the frame node itself.
                    _photoNode.Pickable = false;
                }

                this.AddChild(_photoNode);
            }
        }

        public Image Frame
        {
            get { return _frameImage; }
            set
            {
                this.RemoveNode(_frameNode);
                if (value == null)
                {
                    _frameImage = null;
                    // With no frame node, UpdatePicFrame lays out only the photo.
                    _frameNode = null;
                }
                else
                {
                    _frameImage = value;
                    _frameNode = new PImage(_frameImage);
                    this.AddChild(_frameNode);
                }
            }
        }

        public Image Background
        {
            get { return _backgroundImage; }
            set
            {
                _backgroundNode = null;
                _backgroundImage = null;
            }
        }
        #endregion
        #endregion
    }
}
