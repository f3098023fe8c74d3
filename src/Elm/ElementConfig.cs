/*
 * Holds application-wide picture sizes and sizing helpers as static members, along with access to
 * the first open form and a shared mode controller. The size helpers scale a Size to fit a bound
 * while keeping its aspect ratio, truncating to whole pixels.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace Elm
{   
    public static class ElementConfig
    {
        // Sizes
        public readonly static Size FinalDvdPictureSize = new Size(720, 480);
        public readonly static Size BorderedPictureSize = new Size(720, 540);
        public readonly static Size DefaultPictureSize = new Size(648,486);
        public readonly static Size DefaultThumbSize = new Size(100, 100);
        public readonly static float MaxDefaultElementSize = 200;
        public readonly static Size DefaultCoverSize = new Size(2158, 1448); // pixels; 7.5" x 5"
        public readonly static Size DefaultDiskSize = new Size(930,930);
        public readonly static int DefaultDiskHoleDiameter = 194;

        /// <summary>
        /// Screen rectangle of the first open form's client area. Inflate(0, -40) moves it down 40
        /// pixels and makes it 80 pixels shorter, and the width is forced to 860. Needs at least
        /// one open form.
        /// </summary>
        public static Rectangle AppClientRectangle
        {
            get
            {
                Form f = Application.OpenForms[0];
                Rectangle baseRect = f.RectangleToScreen(f.ClientRectangle);
                baseRect.Inflate(0, -40);
                baseRect.Width = 860;
                return baseRect;
            }
        }

        public static Form AppMainForm
        {
            get { return Application.OpenForms[0]; }
        }

        public static ModeController Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public static int DefaultPictureWidth
        {
            get { return DefaultPictureSize.Width; }
        }

        public static int DefaultPictureHeight
        {
            get { return DefaultPictureSize.Height; }
        }

        public static int FinalDvdPictureWidth
        {
            get { return FinalDvdPictureSize.Width; }
        }

        public static int FinalDvdPictureHeight
        {
            get { return FinalDvdPictureSize.Height; }
        }

        public static int BorderedPictureWidth
        {
            get { return BorderedPictureSize.Width; }
        }

        public static int BorderedPictureHeight
        {
            get { return BorderedPictureSize.Height; }
        }

        #region Private Member Vars

        /// <summary>
        /// Shared by every caller and null until something sets Mode.
        /// </summary>
        private static ModeController _mode;

        #endregion

        #region helper functions

        /// <summary>
        /// Scales a height from the bordered picture (540 high) to the DVD frame (480 high) by the
        /// ratio 480/540, so 540 becomes 480 and 270 becomes 240.
        /// </summary>
        public static float ToDvdHeight(float value)
        {
            float ratio = (float)FinalDvdPictureHeight / (float)BorderedPictureHeight;
            return ratio * value;
        }

        public static float ToDvdWidth(float value)
        {
            // No width adjustment needed.
            return value;
        }

        /// <summary>
        /// Shrinks only sizes with a side over 200, scaling the longer side to exactly 200; when
        /// both sides are equal the width branch is used. Example: 800x400 gives ratio 0.25 and
        /// returns 200x100, while 150x90 is returned unchanged.
        /// </summary>
        public static Size CalculateDefaultImageSize(Size size)
        {
            Size ret = size;

            if ((size.Height > ElementConfig.MaxDefaultElementSize) ||
                (size.Width > ElementConfig.MaxDefaultElementSize))
            {
                float ratio = 0;
                if (size.Height > size.Width)
                {
                    ratio = ElementConfig.MaxDefaultElementSize / size.Height;
                }
                else
                {
                    ratio = ElementConfig.MaxDefaultElementSize / size.Width;
                }

                ret.Width = (int)(size.Width * ratio);
                ret.Height = (int)(size.Height * ratio);
            }

            return ret;
        }

        /// <summary>
        /// Fits the size inside 648x486 using the smaller of the two ratios, capped at 1 so small
        /// images keep their size. Example: 1000x500 gives 0.648 and 0.972, picks 0.648 and returns
        /// 648x324.
        /// </summary>
        public static Size CalculateReSampleSize(Size size)
        {
            //Calutlate the ratio of scaling based on the size information
            float ratioWidth = (float)ElementConfig.DefaultPictureWidth / (float)size.Width;
            float ratioHeight = (float)ElementConfig.DefaultPictureHeight / (float)size.Height;

            if (ratioHeight < ratioWidth)
            {
                ratioWidth = ratioHeight;
            }

            //Do not make any magnification.
            if (ratioWidth > 1)
            {   
                ratioWidth = 1;
            }

            //Calculate width and height
            return new Size((int)(size.Width * ratioWidth), (int)(size.Height * ratioWidth));
        }


        /// <summary>
        /// The name must be the full manifest resource name, and a missing resource throws with a
        /// hint to embed it. The stream is left open because a Bitmap built from a stream reads
        /// from it for its lifetime.
        /// </summary>
        public static Image GetImageResource(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            Stream strm = assembly.GetManifestResourceStream(resourceName);
            if (strm == null)
            {
                string errorMessage = "Resource \"" + resourceName +
                    "\" does not exist. Should it be declared as an embedded resource?";
                throw new NullReferenceException(errorMessage);
            }
            return new Bitmap(strm);
        }

        #endregion

    }

}
