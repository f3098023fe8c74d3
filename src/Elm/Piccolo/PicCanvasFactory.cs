/*
 * Turns Element models into Piccolo nodes. MakeDraw builds the node through the inherited Make and
 * then applies the element's location, size and rotation through InitializeNode. PicViewFactory
 * and PicEditFactory differ in the node used for buttons and in where the canvas size comes from;
 * the edit factory also wires video double-clicks and swaps in PicEditText so text can be edited.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Event;

using Elm.Draw;

namespace Elm.Piccolo
{
    public abstract class PicCanvasFactory : SubFactory<Element, PNode>, ICanvasFactory<PNode>
    {
        public abstract PNode MakeElmButton(ElmButton elm);
        protected abstract Size GetCanvasSize();
        private PCanvas _pcanvas;
        public PicCanvasFactory(PCanvas pcanvas)
        {
            _pcanvas = pcanvas;
        }

        #region  ICanvasFactory Methods

        public virtual PNode MakeDraw(Element elm)
        {
            PNode pnode = this.Make(elm);
            // InitializeNode runs after the type-specific Make*, so changes a Make* makes to the
            // element (as MakeElmBackImage does) are applied to the node.
            InitializeNode(elm, ref pnode);
            return pnode;
        }

        /// <summary>
        /// The node gets the element's location as its offset and the element's size as bounds at
        /// the origin.
        /// </summary>
        public static void InitializeNode(Element elm, ref PNode pn)
        {
            pn.SetOffset(elm.LocationF.X, elm.LocationF.Y);
            pn.Bounds = new RectangleF(0, 0, elm.SizeF.Width, elm.SizeF.Height);

            // If either side is zero, both are replaced; for example a size of 0x50 becomes
            // 100x100.
            if (pn.Bounds.Width == 0f || pn.Bounds.Height == 0f)
                pn.Bounds = new RectangleF(0, 0, 100, 100);

            pn.Rotation = elm.Rotation;
        }

        public virtual PNode MakeElmText(ElmText elm)
        {
            PText pt = NewText(elm.Text);
            // The font and text brush are changed only when the element sets them; otherwise
            // PText's defaults stay.
            if (elm.Font != null)
                pt.Font = elm.Font;

            if (!elm.ForeColor.IsEmpty)
            {
                SolidBrush brush = new SolidBrush(elm.ForeColor);
                pt.TextBrush = brush;
            }

            pt.TextAlignment = elm.Alignment;
            return pt;
        }

        /// <summary>
        /// Hook that lets a subclass return its own PText subclass, as the edit factory does.
        /// </summary>
        protected virtual PText NewText(string text)
        {
            return new PText(text);
        }

        public virtual PNode MakeElmImage(ElmImage elm)
        {
            return new PImage(elm.Image);
        }

        public virtual PNode MakeElmAudio(ElmAudio elm)
        {
            // Audio gets an invisible, unpickable placeholder, so the element still has a node
            // that shows nothing and takes no input.
            PNode pnode = new PNode();
            pnode.Pickable = false;
            pnode.Visible = false;
            return pnode;
        }

        public virtual PNode MakeElmDieCut(ElmImage elm)
        {
            return new PImage(elm.Image);
        }

        public virtual PNode MakeElmPhoto(ElmPhoto elm)
        {
            return new PImage(elm.Image);
        }

        /// <summary>
        /// ElmPath=>PPath
        /// </summary>
        /// <param name="elm"></param>
        /// <returns></returns>
        public virtual PNode MakeElmPath(ElmPath elm)
        {
            return new PPath();
        }

        /// <summary>
        /// ElmBorder=> PImage
        /// </summary>
        /// <param name="elm"></param>
        /// <returns></returns>
        public virtual PNode MakeElmBorder(ElmImage elm)
        {
            return new PImage(elm.Image);
        }

        /// <summary>
        /// ElmBackImage=>PicBackImage
        /// </summary>
        /// <param name="elm"></param>
        /// <returns></returns>
        public virtual PNode MakeElmBackImage(ElmBackImage elm)
        {
            // The element itself is changed: its location is reset to the origin and its size set
            // to the canvas size, so InitializeNode then stretches the node over the whole canvas.
            PNode pnode = new PicBackImage(elm.Image,  this.PCanvas);
            elm.LocationF = new Point(0, 0);
            elm.SizeF = this.GetCanvasSize();
            return pnode;
        }

        public virtual PNode MakeElmNFrame(ElmNFrame elm)
        {
            return new PicFrame(elm.Frame, elm.Photo, elm.Background);
        }

        /// <summary>
        /// DalnoLio=>PicVideo
        /// </summary>
        /// <param name="elm"></param>
        /// <returns></returns>
        public virtual PNode MakeDalnoLio(Elm.Draw.DalnoLio elm)
        {
            return new PicVideo(elm.VideoSource);
        }

        public virtual PNode MakeElmGroup(ElmGroup elm)
        {
            // Each child goes through MakeDraw, so it gets its own placement inside the group; the
            // group's own placement is applied afterwards by the outer MakeDraw.
            PicGroup group = new PicGroup();
            foreach (Element item in elm.Elements)
            {
                PNode node = this.MakeDraw(item);
                group.AddChild(node);
            }
            return group;
        }

        public virtual PNode MakeElmFrameImage(ElmFrameImage elm)
        {
            return new PImage(elm.Image);
        }
        #endregion

        protected PCanvas PCanvas
        {
            get { return _pcanvas; }
        }
    }

    class PicViewFactory : PicCanvasFactory
    {
        VCanvas _canvas;
        public PicViewFactory(VCanvas canvas)
            : base(canvas.PCanvas)
        {
            _canvas = canvas;
        }
 
        public override PNode MakeElmButton(ElmButton elm)
        {
            return new PicViewButton(elm.NavigateSet, _canvas);
        }

        public override PNode MakeElmBackImage(ElmBackImage elm)
        {
            PNode pnode = new PicBackImage(elm.Image, this.PCanvas);
            elm.LocationF = new Point(0, 0);
            // Reads the same value GetCanvasSize returns for this factory.
            elm.SizeF = _canvas.CanvasSize ;
            return pnode;
        }

        protected override System.Drawing.Size GetCanvasSize()
        {
            return _canvas.CanvasSize;
        }

    }

    /// <summary>
    /// Factory of the edit canvas: buttons are shown as PicEditButton, a double-click on a video
    /// plays it and a double-click on a text opens the text dialog.
    /// </summary>
    class PicEditFactory : PicCanvasFactory
    {
        ECanvas _canvas;
        public PicEditFactory(ECanvas canvas)
            : base(canvas.PCanvas)
        {
            _canvas = canvas;
        }

        public override PNode MakeElmButton(ElmButton elm)
        {
            return new PicEditButton(elm.NavigateSet, _canvas);
        }

        public override PNode MakeDalnoLio(Elm.Draw.DalnoLio elm)
        {
            // The cast holds because the base method returns a PicVideo.
            PicVideo video = (PicVideo)base.MakeDalnoLio(elm);
            video.VideoDoubleClick += new PicVideo.VideoDoubleClickHandler(_canvas.OnVideoDoubleClick);
            return video;
        }

        protected override PText NewText(string text)
        {
            return new PicEditText(text, _canvas);
        }

        protected override System.Drawing.Size GetCanvasSize()
        {
            return _canvas.CanvasSize;
        }
    }

    /// <summary>
    /// Text node of the edit canvas; a double-click edits its element.
    /// </summary>
    class PicEditText : PText
    {
        ECanvas _canvas;
        public PicEditText(string text, ECanvas canvas)
            : base(text)
        {
            _canvas = canvas;
        }

        public override void OnDoubleClick(PInputEventArgs e)
        {
            base.OnDoubleClick(e);
            // The node itself is passed, so the canvas works out which element the text belongs
            // to.
            _canvas.EditText(this);
        }
    }
}
