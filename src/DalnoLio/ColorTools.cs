using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DalnoLio
{
    /// <summary>
    /// Colour checks and changes for one-colour art such as die cuts: the shape is drawn in one
    /// colour on a transparent background, with the edges softened through alpha only.
    /// </summary>
    public static class ColorTools
    {
        /// <summary>
        /// True when every pixel that is not fully transparent has the same red, green and blue.
        /// </summary>
        public static bool IsSingleColor(Bitmap bitmap)
        {
            int[] pixels = ReadPixels(bitmap);
            bool found = false;
            int rgb = 0;
            foreach (int argb in pixels)
            {
                if ((argb >> 24 & 0xFF) == 0)
                {
                    continue;
                }
                if (!found)
                {
                    rgb = argb & 0xFFFFFF;
                    found = true;
                }
                else if ((argb & 0xFFFFFF) != rgb)
                {
                    return false;
                }
            }
            return found;
        }

        /// <summary>
        /// Paints every pixel that is not fully transparent in newColor, keeping its alpha. The
        /// bitmap is changed in place.
        /// </summary>
        public static void ReplaceColor(ref Bitmap bitmap, Color newColor)
        {
            int[] pixels = ReadPixels(bitmap);
            int rgb = newColor.ToArgb() & 0xFFFFFF;
            for (int i = 0; i < pixels.Length; i++)
            {
                int alpha = pixels[i] >> 24 & 0xFF;
                if (alpha != 0)
                {
                    pixels[i] = (alpha << 24) | rgb;
                }
            }

            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Marshal.Copy(pixels, y * bitmap.Width, IntPtr.Add(data.Scan0, y * data.Stride), bitmap.Width);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        private static int[] ReadPixels(Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            int[] pixels = new int[width * height];
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), pixels, y * width, width);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return pixels;
        }
    }
}
