/*
 * Builds a thumbnail of a given image through ThumbMaker, at 32 by 32 by default.
 */
using System.Drawing;

namespace Elm.Tools
{
    // Concrete thumbee 
    public class ImageThumbBuilder : ThumbBuilder
    {
        Image _image;

        public ImageThumbBuilder(Image image)
        {
            _image = image;
            Width = 32;
            Height = 32;
        }

        public override Image Thumb
        {
            get
            {
                ThumbMaker tm = new ThumbMaker(Width, Height);
                using (Bitmap thumb = tm.MakeThumb(_image))
                {
                    // The copy outlives the disposed ThumbMaker result, and each read returns a
                    // new Bitmap for the caller.
                    return new Bitmap(thumb);
                }
            }
        }

    }
}
