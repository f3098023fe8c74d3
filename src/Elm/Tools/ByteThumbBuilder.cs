using System.Drawing;
using System.IO;

namespace Elm.Tools
{
    /// <summary>
    /// Wraps an image decoded from an in-memory byte array; the thumbnail is the full decoded image
    /// at its own size, not a scaled copy.
    /// </summary>
    class ByteThumbBuilder : ThumbBuilder
    {
        private Image _image;

        public ByteThumbBuilder(byte[] dataBytes)
        {
            _image = BuildBitmap(dataBytes);
        }

        public override Image Thumb
        {
            get { return _image; }
        }

        private Image BuildBitmap(byte[] dataBytes)
        {
            // Throws if dataBytes is null; Image.FromStream throws ArgumentException when the
            // bytes are not a recognised image format. The stream stays open for the image's
            // lifetime, as GDI+ reads the image from it when it is drawn or saved.
            MemoryStream ms = new MemoryStream(dataBytes, 0, dataBytes.Length);
            Image image = Image.FromStream(ms, true);

            // Height and Width are copied from the decoded image so callers see the real pixel
            // size.
            this.Height = image.Height;
            this.Width = image.Width;

            return image;                    
        }
    }
}
