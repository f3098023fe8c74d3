/*
 * Shows an image as a canvas-sized backdrop: its bounds start at 0,0 with the canvas's size, and
 * its offset is reset to zero.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using System.Drawing;

namespace Elm.Draw
{
    public class PicBackImage : PImage
    {
        public PicBackImage(Image image, PCanvas canvas)
            : base(image)
        {
            this.Bounds = new RectangleF(new Point(0, 0), canvas.Bounds.Size);
            this.Offset = new PointF(0, 0);
            this.MoveToBack();
        }
    }
}
