/*
 * A video element that wraps a VideoSource and keeps a still image taken from the video file,
 * scaled to the element's size. LoadImage first calls IsValid, which records the file size when
 * the file exists, and otherwise writes embedded video bytes out to a file and points the source
 * at it. Only then is a still made, scaled, and used to set OrginalAspectRatio and SizeF.
 * NavigateSet builds its mouse-over, pressed and disabled images at SizeF. It uses the source's
 * own image as the normal state.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DalnoLio;
using PImage = UMD.HCIL.Piccolo.Nodes.PImage;

namespace Elm.Draw
{
    [Serializable]
	public class DalnoLio : Element, INavigable, IFileRef
	{
        /// <summary>
        /// The source is shared with callers through VideoSource, and exporting the embedded bytes
        /// changes its Filename.
        /// </summary>
        VideoSource _source;
        NavigateLayer _navigationLayer;
        
        // fields that support the IFileRef
        int _fileSize;
        /// <summary>
        /// Embedded video bytes kept until they are written out to a file; cleared after a
        /// successful export.
        /// </summary>
        byte[] _videoData;

        /// <summary>
        /// New video elements start on the Main navigation layer.
        /// </summary>
        public DalnoLio(VideoSource  source) : base()
		{
            _source = source;
            NavigationLayer = NavigateLayer.Main;
		}

        public VideoSource VideoSource
        {
            get { return _source; }
            set { _source = value; }
        }

        public byte[] VideoData
        {
            get { return _videoData; }
            set { _videoData = value; }
        }

        /// <summary>
        /// Each read builds a new set of images rather than returning a cached one.
        /// </summary>
        public NavigateSet NavigateSet { get { return MakeNavigateSet(); } }

        /// <summary>
        /// If the file is missing and cannot be exported, the image is left as it was. Any
        /// exception while making the still sets the image to null rather than reaching the caller.
        /// </summary>
        public void LoadImage()
        {
            if (IsValid())
            {
                try
                {
                    VideoSource.Image = LoadAndScaleImage(VideoSource.Filename);
                }
                catch
                {
                    VideoSource.Image = null;
                }
            }
        }

        // Scale image
        private System.Drawing.Image LoadAndScaleImage(string fileName)
        {
            // The unscaled still is disposed after ScaleImage has drawn it into a new bitmap, so
            // only the scaled copy is returned.
            using (System.Drawing.Image original = VideoUtil.GetInstance().MakeStillImage(fileName))
            {
                return ScaleImage(original);
            }
        }

        protected System.Drawing.Image ScaleImage(System.Drawing.Image original)
        {
            // The ratio comes from the unscaled still, for example 640x480 gives 1.333.
            OrginalAspectRatio = (float)original.Width / (float)original.Height;

            System.Drawing.Size newSize = ElementConfig.CalculateReSampleSize(original.Size);
            System.Drawing.Bitmap scaledImage = new System.Drawing.Bitmap(original, newSize);

            SizeF = ElementConfig.CalculateDefaultImageSize(newSize);

            return scaledImage;
        }

        private NavigateSet MakeNavigateSet()
        {
            // Mouse-over, pressed and disabled are three separate bitmaps, each a blue border on a
            // blank image of SizeF.
            System.Drawing.Image normal = VideoSource.Image;
            System.Drawing.Image mouseOver = MakeHighlightImage(SizeF);
            System.Drawing.Image pressed = MakeHighlightImage(SizeF);
            System.Drawing.Image disabled = MakeHighlightImage(SizeF);
            return new NavigateSet(NavCommand.ShowVideo, normal, mouseOver, pressed, disabled);
        }

        /// <summary>
        /// The size is truncated to whole pixels, and the new bitmap is returned with nothing drawn
        /// on it.
        /// </summary>
        public static System.Drawing.Image MakeClearImage(System.Drawing.SizeF size)
        {
            System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)size.Width, (int)size.Height);
            System.Drawing.Graphics.FromImage(image);
            return image;
        }

        public static System.Drawing.Image MakeHighlightImage(System.Drawing.SizeF size)
        {
            return MakeHighlightImage(size, System.Drawing.Color.Blue);
        }

        /// <summary>
        /// Creates a blank bitmap of the given size and hands it to the overload below, which
        /// copies it into another bitmap before drawing.
        /// </summary>
        public static System.Drawing.Image MakeHighlightImage(System.Drawing.SizeF size, System.Drawing.Color color)
        {
            System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)size.Width, (int)size.Height);
            return MakeHighlightImage(image, size, color);
        }

        /// <summary>
        /// The copy is stretched to the given size. The rectangle is inset by half the 6-pixel pen
        /// so the stroke lies inside the image: for 100x80 it is drawn at (3,3) with size 94x74,
        /// and the stroke covers pixels 0 to 100 across.
        /// </summary>
        public static System.Drawing.Image MakeHighlightImage(System.Drawing.Image image, System.Drawing.SizeF size, System.Drawing.Color color)
        {
            System.Drawing.Bitmap nimage = new System.Drawing.Bitmap(image, (int)size.Width, (int)size.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(nimage);
            int penWidth = 6;
            System.Drawing.Pen pen = new System.Drawing.Pen(color, penWidth);
            g.DrawRectangle(pen, penWidth/2, penWidth/2, nimage.Width-penWidth, nimage.Height-penWidth);
            return nimage;
        }

        #region INavigable Members

        public bool Pick
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        #region IFileRef Members

        /// <summary>
        /// Besides answering, this can change state: it stores the length of an existing file, cast
        /// to int, or exports the embedded bytes and changes the filename.
        /// </summary>
        public bool IsValid()
        {
            bool fResult = false;

            FileInfo file = new FileInfo(_source.Filename);

            if (file.Exists)
            {
                fResult = true;
                _fileSize = (int)file.Length;
            }
            else
            {
                fResult = ExportData();
            }

            return fResult;
        }

        private bool ExportData()
        {
            bool fResult = false;

            // Export is only tried when embedded bytes exist; with no bytes a missing file makes
            // the element invalid.
            if (_videoData != null && _videoData.Length > 0)
            {
                string exported = ExportBinaryData(VideoSource.Filename, "video", _videoData);
                // A failed write gives null and keeps the bytes for the next try.
                if (exported != null)
                {
                    // After a successful write the source points to the new file and the size
                    // comes from the byte count. The bytes are dropped, so the next IsValid finds
                    // the file on disk.
                    _source.Filename = exported;
                    _fileSize = _videoData.Length;
                    _videoData = null;
                    fResult = true;
                }
            }

            return fResult;
        }

        /// <summary>
        /// Zero means the size is not yet known, so the disk is checked again; while the file stays
        /// missing every call repeats that check and returns 0.
        /// </summary>
        private int GetFileSize()
        {
            if (_fileSize == 0)
            {
                IsValid();
            }
            return _fileSize;
        }

        /// <summary>
        /// The path is only taken when that file exists; otherwise the current filename stays and
        /// false is returned.
        /// </summary>
        public bool SetFile(string fileName)
        {
            bool fResult = false;

            FileInfo file = new FileInfo(fileName);

            if(file.Exists)
            {
                _source.Filename = fileName;
                fResult = true;
            }

            return fResult;
        }
        #endregion

        #region INavigable Members

        public NavCommand Command { get { return NavCommand.ShowVideo; } }

        public NavigateLayer NavigationLayer
        {
            get { return _navigationLayer; }
            set { _navigationLayer = value; }
        }

        #endregion

        #region IFileRef Members

        /// <summary>
        /// Unlike SetFile, this setter stores any path without checking that it exists.
        /// </summary>
        public string FileName
        {
            get { return _source.Filename; }
            set { _source.Filename = value; }
        }

        public int FileSize
        {
            get { return GetFileSize(); }
        }

        #endregion
    }
}
