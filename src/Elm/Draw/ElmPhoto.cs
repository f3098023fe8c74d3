using System;
using System.Drawing;
using System.IO;
using Elm.Piccolo;
using System.Xml.Serialization;

namespace Elm.Draw
{
    /// <summary>
    /// Photo element backed by a file, with its length kept so a changed or missing file is
    /// detected.
    /// </summary>
    [Serializable]
    public class ElmPhoto : Element, IMirrorable
    {
        private Image _image;
        private string _fileLocation;
        private int _fileSize;

        public int FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        public string FileLocation
        {
            get { return _fileLocation; }
            set { _fileLocation = value; }
        }

        /// <summary>
        /// The Picture Element of the Piccolo
        /// </summary>
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        public ElmPhoto()
        {
        }

        /// <summary>
        /// The file counts as valid only when it exists with the recorded byte length; a file
        /// edited to another size is rejected.
        /// </summary>
        public bool IsValid()
        {
            bool valid = false;
            FileInfo fi = new FileInfo(FileLocation);
            if (fi.Exists && fi.Length == this.FileSize)
            {
                valid = true;
            }
            return valid;
        }

        public void LoadImage()
        {
            // An invalid file leaves the current image untouched; a load failure sets it to null.
            if (this.IsValid())
            {
                try
                {
                    this._image = LoadAndScaleImage(FileLocation);
                }
                catch (Exception)
                {
                    this._image = null;
                }
            }
        }

        /// <summary>
        /// Sets the file and updates the file size
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool SetFile(String fileName)
        {
            bool fileSet = false;
            FileInfo fi = new System.IO.FileInfo(fileName);
            if (fi.Exists)
            {
                // Files of 2 GB or more overflow the int cast to a wrong size.
                this.FileSize = (int)fi.Length;
                this.FileLocation = fileName;
                fileSet = true;
            }
            return fileSet;
        }

        /// <summary>
        /// Loads the image from the file and scales it
        /// </summary>
        /// <param name="fileName"></param>
        private Image LoadAndScaleImage(String fileName)
        {
            // The original bitmap keeps the file open while it is alive, so it goes once scaled.
            using (Bitmap original = new Bitmap(fileName))
            {
                return ScaleImage(original);
            }
        }

        /// <summary>
        /// Scales the iamge
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        protected Image ScaleImage(Bitmap original)
        {
            // The aspect ratio comes from the full-size image before resampling.
            this.OrginalAspectRatio = (float)original.Width / (float)original.Height;

            Size newSize = ElementConfig.CalculateReSampleSize(original.Size);
            Bitmap resizedBitmap = new Bitmap(original, newSize);

            // The element's size on the page comes from the resampled size, not the file's pixel
            // size.
            SizeF = ElementConfig.CalculateDefaultImageSize(newSize);

            return resizedBitmap;
        }


        /// <summary>
        /// Mirrors the image horiztonally or vertically
        /// </summary>
        public void Mirror(MirrorType mirror)
        {
            // Throws if no image was loaded. A clone is flipped: a bitmap that has been drawn
            // may ignore RotateFlip in place.
            Image flipped = (Image)Image.Clone();
            flipped.RotateFlip(mirror.FlipType);
            Image = flipped;
        }
    }
}
