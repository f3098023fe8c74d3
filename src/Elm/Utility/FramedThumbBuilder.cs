/*
 * Renders an image into a new bitmap of a fixed size. A Resizer turns the source dimensions and
 * the thumbnail area into a target rectangle. The bitmap is then painted in three passes on one
 * Graphics: the background fill, the scaled image and the one-pixel border. The three settable
 * properties are read on each call, so changes apply to the next thumbnail.
 */
using System.Drawing;
using Elm;

namespace Elm.Utility
{
    public class FramedThumbBuilder
    {
        private Color _backColor;
        private Color _borderColor;
        private Size _size;

        /// <summary>
        /// Both colours default to white, so the border looks the same as the background until
        /// BorderColor is changed.
        /// </summary>
        public FramedThumbBuilder(Size size)
            : this(size, System.Drawing.Color.White, System.Drawing.Color.White)
        { }
        public FramedThumbBuilder(Size size, Color backColor, Color borderColor)
        {
            _backColor = backColor;
            _borderColor = borderColor;
            _size = size;
        }
        public System.Drawing.Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor=value;
            }
        }
        public System.Drawing.Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor=value;
            }
        }
        public System.Drawing.Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size=value;
            }
        }
        /// <summary>
        /// The passes run in this order so that the image covers the background and the border is
        /// drawn on top of the image. The Graphics is disposed here, but the returned bitmap
        /// belongs to the caller.
        /// </summary>
        public Image MakeThumbnail(Image image)
        {
            Resizer resizer = new Resizer(image.Size.Width, image.Size.Height);
            resizer.AvailableBoundry = new System.Drawing.Rectangle(0, 0, _size.Width, _size.Height);
            System.Drawing.Rectangle newBoundry = resizer.NewBoundry;
            Bitmap newImage = GetNewImage();
            using (Graphics g = GetGraphics(newImage))
            {
                DrawBackground(g);
                DrawImage(g, image, newBoundry);
                DrawBorder(g);
            }
            return newImage;
        }
        private System.Drawing.Rectangle GetBoundry()
        {
            return new Rectangle(new Point(0, 0), _size);
        }
        private void DrawBorder(Graphics g)
        {
            using (Pen pen = new Pen(_borderColor, 1))
            {
                g.DrawRectangle(pen, GetBoundry());
            }
        }
        private void DrawBackground(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(_backColor))
            {
                g.FillRectangle(brush, GetBoundry());
            }
        }
        /// <summary>
        /// These high-quality modes govern how DrawImage resamples the source when it shrinks or
        /// enlarges it into the target rectangle.
        /// </summary>
        private Graphics GetGraphics(Bitmap bp)
        {
            Graphics g = Graphics.FromImage(bp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            return g;
        }
        private Bitmap GetNewImage()
        {
            return new Bitmap(_size.Width, _size.Height);
        }
        /// <summary>
        /// Passing an explicit width and height makes GDI+ stretch the whole source image to
        /// exactly the size of newBoundry.
        /// </summary>
        private void DrawImage(Graphics g, Image image, Rectangle newBoundry)
        {
            g.DrawImage(image, newBoundry.X, newBoundry.Y, newBoundry.Width, newBoundry.Height);
        }
    
    }
}
