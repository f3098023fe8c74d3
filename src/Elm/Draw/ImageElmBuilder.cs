/*
 * Builders that each turn stored inputs into a new drawing element every time MakeElement is
 * called, reading their image sources afresh on each call. The image, back-image and frame-image
 * builders differ only in the element type they make from one source. The frame builder combines
 * three sources at a fixed size, and the group builder nests other builders. MirrorType wraps a
 * rotate/flip setting and offers ready-made mirror values.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Elm.Catalog;
using Elm.Utility;
using DalnoLio;
using Elm.Draw;
using System.Drawing.Drawing2D;

namespace Elm.Draw
{
    public class ImageElmBuilder : IElmBuilder
    {
        protected IImageSource _imageSource;

        public ImageElmBuilder(IImageSource imageSource)
        {
            _imageSource = imageSource;
        }

        public virtual IElm MakeElement()
        {
            return new ElmImage(_imageSource.GetImage());
        }
    }

    public class FrameElmBuilder : IElmBuilder
    {
        protected IImageSource _frame;
        protected IImageSource _photo;
        protected IImageSource _background;
        protected Size _size;


        public FrameElmBuilder(IImageSource frame, IImageSource photo, IImageSource background)
        {
            // Every frame element starts 200 wide and 300 high; nothing in this class changes
            // _size.
            _size = new Size(200, 300);
            _frame = frame;
            _photo = photo;
            _background = background;
        }

        public virtual IElm MakeElement()
        {
            IElm picture = 
                new ElmNFrame(_frame.GetImage(), _photo.GetImage(), _background.GetImage());
            picture.SizeF = _size;
            return picture;
        }
    }

    public class PathElmBuilder : IElmBuilder
    {
        private GraphicsPath _path;

        public PathElmBuilder(GraphicsPath path)
        {
            _path = path;
        }

        public virtual IElm MakeElement()
        {
            return new ElmPath(_path);
        }
    }

    public class BackImageElmBuilder : ImageElmBuilder
    {
        public BackImageElmBuilder(IImageSource imageSource)
            : base(imageSource)
        {
        }

        public override IElm MakeElement()
        {
            return new ElmBackImage(_imageSource.GetImage());
        }
    }

    public class FrameImageElmBuilder : ImageElmBuilder
    {
        public FrameImageElmBuilder(IImageSource imageSource)
            : base(imageSource)
        {
        }

        public override IElm MakeElement()
        {
            return new ElmFrameImage(_imageSource.GetImage());
        }
    }

    public class GroupElmBuilder : IElmBuilder
    {
        private IElmBuilder[] _builders;

        public GroupElmBuilder(IElmBuilder[] builders)
        {
            _builders = builders;
        }

        /// <summary>
        /// Builds the children in array order and adds each to a new group. An empty array gives an
        /// empty group, and a builder that returns an IElm that is not an Element makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public virtual IElm MakeElement()
        {
            ElmGroup grp = new ElmGroup();
            foreach (IElmBuilder bld in _builders)
            {
                IElm elm = bld.MakeElement();
                grp.Add((Elm.Draw.Element)elm);
            }

            return grp;
        }
    }

    public class VideoElmBuilder : IElmBuilder
    {
        private VideoSource _source ;

        public VideoElmBuilder(VideoSource source)
        {
            _source = source;
        }

        public IElm MakeElement()
        {
            return new DalnoLio(_source);
        }
    }

    public class MirrorType
    {
        private RotateFlipType _flipType;
        public MirrorType(RotateFlipType flipType)
        {
            _flipType = flipType;
        }

        public RotateFlipType FlipType
        {
            get { return _flipType; }
            set { _flipType = value; }
        }

        /// <summary>
        /// Each static property returns a new instance, so changing FlipType on one leaves the
        /// others unchanged.
        /// </summary>
        public static MirrorType MirrorX
        {
            get
            {
                return new MirrorType(RotateFlipType.RotateNoneFlipX);
            }
        }
        public static MirrorType MirrorY
        {
            get
            {
                // Rotating 180 degrees and then flipping horizontally equals a vertical flip, the
                // same as RotateNoneFlipY.
                return new MirrorType(RotateFlipType.Rotate180FlipX);
            }
        }

        public static MirrorType MirrorXY
        {
            get
            {
                // A 180 degree turn equals flipping both horizontally and vertically.
                return new MirrorType(RotateFlipType.Rotate180FlipNone);
            }
        }
    }
}
