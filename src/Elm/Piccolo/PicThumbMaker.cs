/*
 * Makes an image of an SBPix page. A PicRenderFactory draws the page into a Piccolo canvas, and
 * the canvas camera is then captured at the configured Size on an AliceBlue background. The
 * parameterless constructor uses a new PCanvas and 125 by 125 pixels.
 */
using System;
using System.Drawing;
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;

namespace Elm.Piccolo
{
    /// <summary>
    /// This class makes a thumbnail image of a page (SBPix).
    /// </summary>
    public class PicThumbMaker
    {
        private PicRenderFactory _render;
        private Size _size;

        public PicThumbMaker()
            : this(new PCanvas(), new Size(125, 125))
        {
        }

        public PicThumbMaker(PCanvas canvas, Size size)
        {
            this._render = new PicRenderFactory(canvas);
            this._size = size;
        }


        public PCanvas Canvas
        {
            // The canvas is held by the render factory, so assigning a new one changes both where
            // Load draws and which camera MakeThumbnail captures.
            get { return _render.Canvas; }
            set { _render.Canvas = value; }
        }

        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public Image MakeThumbnail(SBPix picture)
        {
            if (picture == null)
                throw new ArgumentNullException("Argument picture can't be null");

            // Reset is called before each Load, so every call starts from a reset factory rather
            // than building on the previous picture.
            _render.Reset();
            _render.Load(picture);

            // Width and height are read at call time, so changing Size affects later thumbnails
            // only.
            return Canvas.Camera.ToImage(this.Size.Width, this.Size.Height, Brushes.AliceBlue);
        }
    }
}
