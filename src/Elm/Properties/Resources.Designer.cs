namespace Elm.Properties {
    /// <summary>
    /// The images of the canvases and their title bars, embedded in the program as
    /// Elm.Properties.*.png.
    /// </summary>
    internal class Resources {
        private static global::System.Drawing.Bitmap GetImage(string name) {
            return new global::System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Elm.Properties." + name + ".png"));
        }

        internal static global::System.Drawing.Bitmap GreenFlag {
            get { return GetImage("GreenFlag"); }
        }

        internal static global::System.Drawing.Bitmap RedFlag {
            get { return GetImage("RedFlag"); }
        }

        internal static global::System.Drawing.Bitmap Delete {
            get { return GetImage("Delete"); }
        }

        internal static global::System.Drawing.Bitmap next {
            get { return GetImage("next"); }
        }

        internal static global::System.Drawing.Bitmap next_down {
            get { return GetImage("next_down"); }
        }

        internal static global::System.Drawing.Bitmap newpage {
            get { return GetImage("newpage"); }
        }

        internal static global::System.Drawing.Bitmap newpage_down {
            get { return GetImage("newpage_down"); }
        }

        internal static global::System.Drawing.Bitmap prev {
            get { return GetImage("prev"); }
        }

        internal static global::System.Drawing.Bitmap prev_down {
            get { return GetImage("prev_down"); }
        }

        internal static global::System.Drawing.Bitmap barcode_cover {
            get { return GetImage("barcode_cover"); }
        }

        internal static global::System.Drawing.Bitmap barcode_disk {
            get { return GetImage("barcode_disk"); }
        }

        internal static global::System.Drawing.Bitmap Speaker {
            get { return GetImage("Speaker"); }
        }

        internal static global::System.Drawing.Bitmap no_video_overlay {
            get { return GetImage("no_video_overlay"); }
        }
    }
}
