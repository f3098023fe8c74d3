/*
 * A Piccolo image node that shows a video source's still image and swaps in a red-bordered copy
 * while highlighted. On a double click it raises VideoDoubleClick with the source. The Image
 * setter resets the bounds only when going from no image to an image. A highlight copy made at the
 * current bounds therefore replaces the image without moving or resizing the node.
 */
using System.Drawing;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Event;
using DalnoLio;

namespace Elm.Piccolo
{
    public class PicVideo : PImage, IHighLight
    {
        VideoSource _source;
        bool _highlight;
        Image _highlightImage;

        public override Image Image
        {
            get { return image; }
            set 
            {
                Image old = image;
                image = value;

                // A null image collapses the bounds to zero; replacing one image with another
                // keeps the current bounds unchanged.
                if (image == null)
                {
                    SetBounds(0, 0, 0, 0);
                }
                else if (old == null)
                {
                    SetBounds(0, 0, image.Width, image.Height);
                }

                InvalidatePaint();
                FirePropertyChangedEvent(PImage.PROPERTY_KEY_IMAGE, 16384, old, image);
            }
        }

        public PicVideo(VideoSource source)
		{
            _source = source;
            Image = source.Image;
            _highlight = false;
		}

        private Image MakeHighlightImage()
        {
            Color color = Color.FromArgb(255, 0, 0);
            // The source image is stretched to the node's current bounds, rounded to whole pixels,
            // before the border is drawn on it.
            return Draw.DalnoLio.MakeHighlightImage(_source.Image, Size.Round(Bounds.Size), color);
        }

        public delegate void VideoDoubleClickHandler(object sender, VideoEventArgs e);
        public event VideoDoubleClickHandler VideoDoubleClick;

        public override void OnDoubleClick(PInputEventArgs e)
        {
            base.OnDoubleClick(e);

            // With no subscribers the event is skipped; the base handling still runs first.
            if (VideoDoubleClick != null)
            {
                VideoDoubleClick(this, new VideoEventArgs(_source));
            }
        }
        #region IHighLight Members

        public bool Highlight
        {
            get { return _highlight; }
            set 
            {
                _highlight = value;
                // Clearing the highlight shows the source's current image, read again from the
                // source rather than kept from before.
                Image = (_highlight == true) ? MakeHighlightImage() : _source.Image;
            }
        }
        #endregion
    }
}
