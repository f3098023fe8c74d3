/*
 * Element is a serializable record of a drawable element's placement: float location, size,
 * rotation, an aspect ratio, a name and a sequence order. Clone copies it deeply through an
 * in-memory BinaryFormatter round trip. ExportBinaryData lets subclasses write embedded bytes into
 * a per-type folder under the application's common data path. ElmImage adds an image whose first
 * read through Image computes the element's display size and caches the result; Mirror flips that
 * image. ElmFrameImage is an ElmImage with nothing added.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Elm.Draw
{
	/// <summary>
	/// Clone depends on this attribute, and every field of every subclass must also be serializable
	/// or Serialize throws.
	/// </summary>
	[Serializable()]
    public class Element : Elm.Draw.IElm
    {
        #region Instance Variables

        private Point _locationXX;
        private Size _sizeXX;

        private PointF _locationf;
        private SizeF _sizef;
        private bool _selected;
        private float _rotation;

        /// <summary>
        /// The constructor sets new elements to NO_REQUIRED_ORDER (-1); ON_TOP_ORDER is the other
        /// named value, 1000.
        /// </summary>
        static public readonly int NO_REQUIRED_ORDER = -1;
        static public readonly int ON_TOP_ORDER = 1000;

        private int _requiredSequenceOrder;
        private float _orginalAspectRatio;
        private string _name;

        #endregion Instance Variables

        #region Constructor
        /// <summary>
        /// BinaryFormatter does not run this constructor when deserializing, so a clone takes its
        /// order from the serialized data, not from this default.
        /// </summary>
        public Element()
        {
            _requiredSequenceOrder = Element.NO_REQUIRED_ORDER;
        }
        #endregion Constructor		

        #region Instance Properties

        public int RequiredSequenceOrder
        {
            get
            {
                return _requiredSequenceOrder;
            }
            set
            {
                _requiredSequenceOrder = value;
            }
        }

        /// <summary>
        /// 元素的旋转角度
        /// </summary>
        public float Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
            }

        }

        /// <summary>
        /// 起始坐标
        /// </summary>
        public PointF LocationF
        {
            get
            {
                return _locationf;
            }
            set
            {
                _locationf = value;
            }
        }

        /// <summary>
        /// 元素大小
        /// </summary>
        public SizeF SizeF
        {
            get
            {
                return _sizef;
            }
            set
            {
                _sizef = value;
            }
        }

        /// <summary>
        /// 原始宽高比， 用于保持图像部分变形
        /// </summary>
        public float OrginalAspectRatio
        {
            get
            {
                return _orginalAspectRatio;
            }
            set
            {
                _orginalAspectRatio = value;
            }
        }

        /// <summary>
        /// Name
        /// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        #endregion Instance Properties

        #region Instance Methods

        /// <summary>
        /// The whole object graph reachable through the fields, images included, is serialized and
        /// rebuilt, so the copy shares no objects with the source.
        /// </summary>
        public Element Clone()
        {
            int size;

            byte[] data = SerializeObject(this, out size);
            return this.Convert(data);
        }

        static private byte[] SerializeObject(Element elm, out int usedSize)
        {
            MemoryStream stream = new MemoryStream();
            usedSize = 0;
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, elm);
                // The stream position after Serialize is the number of bytes written.
                usedSize = (int)stream.Position;
                stream.Close();
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                throw;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
            finally
            {
                stream.Dispose();
            }
            // MemoryStream keeps its buffer after Close and Dispose, so ToArray still returns the
            // serialized bytes here.
            return stream.ToArray();
        }

        /// <summary>
        /// 还原复制的图片数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Element Convert(byte[] data)
        {
            Element elm = null;
            using (MemoryStream stream = new MemoryStream(data))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                elm = (Element)formatter.Deserialize(stream);
                stream.Close();
            }
            return elm;
        }

        /// <summary>
        /// 导出二进制数据到文件
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="type"></param>
        /// <param name="binData"></param>
        /// <returns></returns>
        protected string ExportBinaryData(string oldName, string type, byte[] binData)
        {
            // Example: oldName "C:\pics\a.png" and type "Photo" give the common data path +
            // "\Photo\a.png"; only the file name of oldName is kept.
            string path = ApplicationX.ApplicationCommonData;
            string filename = Path.GetFileName(oldName);
            string newPathname = path + "\\" + type + "\\" + filename;

            FileInfo fileInfo = new FileInfo(newPathname);
            // A file with the same name and the same length counts as already exported and is not
            // rewritten; contents are not compared.
            if (!fileInfo.Exists || fileInfo.Length != binData.Length)
            {
                try
                {
                    // FileMode.Create truncates a file that already exists.
                    using (FileStream fs = File.Open(newPathname, FileMode.Create))
                    {
                        BinaryWriter bw = new BinaryWriter(fs);
                        bw.Write(binData, 0, binData.Length);
                        bw.Close();
                    }
                }
                catch
                {
                    // 如果当前文件正在使用， 写文件就会捕获到异常
                    // The caller then keeps its bytes.
                    newPathname = null;
                }
            }

            // The path is returned even when the write was skipped; null when it failed.
            return newPathname;
        }


        #endregion Instance Methods

        #region ToString

        public override string ToString()
        {
            return this.ParamString;
        }

        /// <summary>
        /// Example output: "Element Location: {X=10, Y=20},Size: {Width=100, Height=50},Rotation:
        /// 0".
        /// </summary>
        public virtual string ParamString
        {
            get {
                StringBuilder sb = new StringBuilder();
                sb.Append("Element Location: " + this._locationf.ToString());
                sb.Append(',');
                sb.Append("Size: " + this._sizef.ToString());
                sb.Append(',');
                sb.Append("Rotation: " + this._rotation.ToString());
                return sb.ToString();
            }
        }

        #endregion
    }

    [Serializable()]
    public class ElmImage : Element, IMirrorable
    {
        private Image _image;
        private Image _resampledImage; //縮小原始畫質顯示

        private bool _singleColor;
        /// <summary>
        /// SizeF starts as the image's pixel size and is replaced by ScaleImage on the first read
        /// of Image.
        /// </summary>
        public ElmImage(Image image)
        {
            _image = image;
            this.SizeF = _image.Size;
        }

        /// <summary>
        /// With this constructor _image stays null, and reading Image throws until an image is
        /// assigned.
        /// </summary>
        public ElmImage()
        {
        }

        public bool SingleColor
        {
            get
            {
                return _singleColor;
            }
            set
            {
                _singleColor = value;
            }
        }

        /// <summary>
        /// The first read runs ScaleImage, which sets SizeF (and the aspect ratio for large images)
        /// and caches the result. ScaleImage returns the original object, so the cache and _image
        /// are the same image.
        /// </summary>
        public Image Image
        {
            get
            {
                if (_image == null)
                {
                    throw new InvalidOperationException("_image must be initialized");
                }

                if (_resampledImage == null)
                {
                    _resampledImage = ScaleImage(_image);
                }

                return _resampledImage;
            }
            // The setter replaces only _image and leaves any cached image in place; ResetImage
            // clears the cache so the next read rescales.
            set
            {
                _image = value;
            }
        }

        /// <summary>
        /// The cache is cleared before the image is assigned, so the next read of Image recomputes
        /// SizeF from the new image.
        /// </summary>
        public void ResetImage(Image image)
        {
            _resampledImage = null;
            this.Image = image;
        }

        /// <summary>
        /// Subclasses override this hook to choose their own insert size from the computed size.
        /// </summary>
        protected virtual Size SetDefaultInsertSize(Size size)
        {
            return ElementConfig.CalculateDefaultImageSize(size);
        }

        private Image ScaleImage(Image orginal)
        {
            int MAX_PHOTO_WIDTH = ElementConfig.DefaultPictureWidth;
            int MAX_PHOTO_HEIGHT = ElementConfig.DefaultPictureHeight;
            Size thumbnailSize = orginal.Size;

            // The aspect ratio is recorded only when either side exceeds the configured default;
            // for example a 4000x3000 image gives 4000 / 3000 = 1.333.
            if ((orginal.Height > MAX_PHOTO_HEIGHT) || (orginal.Width > MAX_PHOTO_WIDTH))
            {
                this.OrginalAspectRatio = (float)orginal.Width / (float)orginal.Height;
                thumbnailSize = ElementConfig.CalculateReSampleSize(orginal.Size);
            }

            // SizeF is always overwritten, including for images inside the limits, whose own size
            // is passed through the hook.
            this.SizeF = SetDefaultInsertSize(thumbnailSize);
            return orginal;
        }

        #region IMirrorable Members

        /// <summary>
        /// A flipped clone replaces the image, as the original and the cached image are one
        /// object: a bitmap that has been drawn may ignore RotateFlip in place. The first call
        /// also triggers the scaling side effects.
        /// </summary>
        public void Mirror(MirrorType mirror)
        {
            // 鏡像翻轉方式  RotateFlip.RotateNoneFlipX  絕對座標的X 軸翻轉
            Image flipped = (Image)this.Image.Clone();
            flipped.RotateFlip(mirror.FlipType);
            // Both fields are set, so the cache stays non-null and later reads return the flipped
            // image without rescaling or changing SizeF again.
            _image = _resampledImage = flipped;
        }

        #endregion
    }

    /// <summary>
    /// Same behaviour as ElmImage; the type lets other code tell frame images apart.
    /// </summary>
    [Serializable]
    public class ElmFrameImage : ElmImage
    {
        public ElmFrameImage(Image image)
            : base(image)
        {
        }
    }
}
