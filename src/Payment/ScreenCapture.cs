using System.Drawing;
using System.Windows.Forms;

namespace Payment
{
    /// <summary>
    /// Snapshots of controls, used to cover a browser while its next page loads.
    /// </summary>
    public class ScreenCapture
    {
        /// <summary>
        /// Returns a picture of the control as it is drawn now, dimmed by a half-transparent grey
        /// layer so it reads as "busy".
        /// </summary>
        public static Image CaptureDim(Control control)
        {
            Bitmap image = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(image, new Rectangle(0, 0, control.Width, control.Height));

            using (Graphics g = Graphics.FromImage(image))
            using (Brush dim = new SolidBrush(Color.FromArgb(128, Color.Gray)))
            {
                g.FillRectangle(dim, 0, 0, image.Width, image.Height);
            }

            return image;
        }
    }
}
