/*
 * Fits an original size inside an available rectangle without changing its aspect ratio, and
 * centers the result in that rectangle. AvailableBoundry must be set before NewBoundry is read,
 * because both the scale and the position come from it. A static Current holds one shared
 * instance.
 */
using System;
using System.Drawing;

namespace Elm
{
    public class Resizer
    {
        SizeF _originalSize;
        Size _availableSize;

        public Resizer(int originalWidth, int originalHeight)
        {
            _originalSize = new SizeF(originalWidth, originalHeight);
        }

        public Size OriginalSize
        {
            // The stored float size is rounded to whole pixels on read.
            get { return Size.Round(_originalSize); }
            set { _originalSize = new SizeF(value); }
        }

        Rectangle _availableBoundry;
        public Rectangle AvailableBoundry
        {
            get { return _availableBoundry; }
            set 
            { 
                _availableBoundry = value;
                SetAvailableSize(_availableBoundry.Size);
            }
        }

        private void SetAvailableSize(Size availableSize)
        {
            _availableSize = availableSize;
        }

        public Rectangle NewBoundry
        {
            get { return new Rectangle(GetNewLocation(), GetNewSize()); }
        }

        private Size GetNewSize()
        {
            return ReSize(_originalSize, GetScaleFactor());
        }

        private Point GetNewLocation()
        {
            return ReCenter(_availableSize, GetNewSize());
        }

        /// <summary>
        /// The smaller ratio keeps both sides inside the space: 400x300 into 200x200 gives 0.5 and
        /// 0.667, so 0.5. A zero original side makes the float division give infinity or NaN rather
        /// than throw.
        /// </summary>
        public float GetScaleFactor()
        {
            float hscale = _availableSize.Width / _originalSize.Width;
            float vscale = _availableSize.Height / _originalSize.Height;

            return Math.Min(hscale, vscale);
        }

        /// <summary>
        /// Continuing the example, 200x150 inside 200x200 leaves a frame of 0x50, giving margins of
        /// 0 and 25. The boundary's X and Y are added to those. Negative frames are clamped to a
        /// margin of zero.
        /// </summary>
        private Point ReCenter(Size outer, Size inner)
        {
            Size frame = outer - inner;
            int hmargin = Math.Max(0, frame.Width / 2) + _availableBoundry.X;
            int vmargin = Math.Max(0, frame.Height / 2) + _availableBoundry.Y;

            return new Point(hmargin, vmargin);
        }

        private Size ReSize(SizeF originalSize, float scale)
        {
            SizeF newSize = new SizeF(originalSize.Width*scale, originalSize.Height*scale);
            return Size.Round(newSize);
        }

        private static Resizer _current;

        public static Resizer Current
        {
            get { return Resizer._current; }
            set { Resizer._current = value; }
        }
    }
}
