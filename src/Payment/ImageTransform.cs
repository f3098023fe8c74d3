using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Payment
{
    /// <summary>
    /// Image resizing for the payment panels.
    /// </summary>
    public class ImageTransform
    {
        /// <summary>
        /// Returns a new bitmap of the given size holding src scaled to fit it, aspect ratio kept
        /// and centred; the rest of the bitmap stays transparent.
        /// </summary>
        public static Bitmap BitmapThumbnail(Bitmap src, Size size)
        {
            Bitmap thumb = new Bitmap(size.Width, size.Height);

            float scale = Math.Min((float)size.Width / src.Width, (float)size.Height / src.Height);
            int width = (int)(src.Width * scale);
            int height = (int)(src.Height * scale);
            int x = (size.Width - width) / 2;
            int y = (size.Height - height) / 2;

            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(src, new Rectangle(x, y, width, height));
            }

            return thumb;
        }
    }
}
