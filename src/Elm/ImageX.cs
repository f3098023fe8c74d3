using System.Drawing;

namespace Elm
{
    /// <summary>
    /// Image and text measuring helpers.
    /// </summary>
    public static class ImageX
    {
        /// <summary>
        /// The height the text takes when drawn in the font, in pixels.
        /// </summary>
        public static float MeasureTextHeight(string text, Font font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                return g.MeasureString(text, font).Height;
            }
        }
    }
}
