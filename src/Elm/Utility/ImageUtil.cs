/*
 * Writes an image as a JPEG file at a chosen quality: it finds the GDI+ JPEG encoder and passes it
 * a Quality encoder parameter.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Elm.Utility
{
    public static class ImageUtil
    {
        /// <summary>
        /// Saves the image as a JPEG file with the given quality (0 to 100).
        /// </summary>
        public static void SaveJPGWithCompressionSetting(Image image, string fileName, int quality)
        {
            ImageCodecInfo jpegCodec = null;
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == ImageFormat.Jpeg.Guid)
                {
                    jpegCodec = codec;
                }
            }
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                // The Quality parameter takes a long, so the int is widened; 0 gives the smallest
                // file and 100 the best picture.
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(fileName, jpegCodec, parameters);
            }
        }
    }
}
