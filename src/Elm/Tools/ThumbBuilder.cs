/*
 * ThumbBuilder is an abstract source of a thumbnail image, with a width and height that default to
 * 120 each. FixedThumbBuilder returns an image it was given and takes its width and height from
 * that image.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Elm.Tools
{
    public abstract class ThumbBuilder
    {
        public abstract Image Thumb { get; }

        private int _width = 120;
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private int _height = 120;

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }


    }

    public class FixedThumbBuilder : ThumbBuilder
    {
        private Image _thumb;
        public FixedThumbBuilder(Image thumb)
        {
            _thumb = thumb;
            // Width and Height follow the image's pixel size; for example a 64x48 image sets them
            // to 64 and 48 in place of the 120 defaults.
            this.Width = thumb.Width;
            this.Height = thumb.Height;
        }

        #region Properties
        public override Image Thumb
        {
            get { return _thumb; }
        }
        #endregion
    }
}
