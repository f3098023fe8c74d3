namespace BraneDor.Properties {
    /// <summary>
    /// The main window's images, embedded in the program as BraneDor.Properties.*.png.
    /// </summary>
    internal class Resources {
        private static global::System.Drawing.Bitmap GetImage(string name) {
            return new global::System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("BraneDor.Properties." + name + ".png"));
        }

        internal static global::System.Drawing.Bitmap Copy {
            get { return GetImage("Copy"); }
        }

        internal static global::System.Drawing.Bitmap Paste {
            get { return GetImage("Paste"); }
        }
    }
}
