using System.Drawing;

namespace Elm.Tools
{
    // Concrete thumbee 
    public class ImageThumbBuilder : ThumbBuilder
    {
        Image _image;
        int _width;
        int _height;

        public ImageThumbBuilder(Image image)
        {
            _image = image;
            _width = 32;
            _height = 32;
        }

        public override Image Thumb
        {
            get
            {
                ThumbMaker tm = new ThumbMaker(_width, _height);
                return new Bitmap(tm.MakeThumb(_image));
            }
        }

    }
}
