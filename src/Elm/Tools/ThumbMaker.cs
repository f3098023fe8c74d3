using System;
using System.Drawing;
using System.Windows.Forms;


namespace Elm.Tools
{
	/// <summary>
	/// This class knows how to create thumb nails from images.
	/// The main method is the Static MakeThumb()
	/// </summary>
	public class ThumbMaker
	{
		private int _width;
		private int _height;

		/// <summary>
		///  Ctor
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public ThumbMaker(int width, int height)
		{
			_width 	= width;
			_height	= height;
		}

		/// <summary>
		/// Thumb nail width
		/// </summary>
		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Thumb nail height
		/// </summary>
		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public bool ThumbnailCallback()
		{
			// Returning false means thumbnail generation is never aborted.
			return false;
		}

		/// <summary>
		/// Make a thumb nail
		/// </summary>
		/// <param name="bitmap">Bitmap to convert to thumb nail</param>
		public Bitmap MakeThumb(Image bitmap)
		{
			if (bitmap == null)
			{
				// A null image yields the drawn placeholder at the configured size instead of an
				// error.
				return DefaultThumb(_width, _height);
			}

			Image.GetThumbnailImageAbort	thumbnailCallback;
			Image							thumb;

			thumbnailCallback 	= new Image.GetThumbnailImageAbort(ThumbnailCallback);
			// The image is scaled to exactly the given width and height, so its aspect ratio is
			// not preserved.
			thumb 				= bitmap.GetThumbnailImage(_width, _height, thumbnailCallback, IntPtr.Zero);

			// Copied into a new Bitmap so the result is always a Bitmap.
			using (thumb)
			{
				return new Bitmap(thumb);
			}
		}

		/// <summary>
		/// Make a thumbnail image for given bitmap, width, height
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public static Image MakeThumb(Image bitmap, int width, int height)
		{
			return new ThumbMaker(width, height).MakeThumb(bitmap);
		}

		public static Image MakeThumb(string fileName)
		{
			Image image;
			
			image = Image.FromFile(fileName);

			// Thumbnails made from files are always 64 by 64.
			using (image)
			{
				return MakeThumb(image, 64, 64);
			}
		}

		public static Bitmap DefaultThumb(int width, int height)
		{
			Bitmap			default_bitmap;
			Graphics		graphics;
			SolidBrush		brush;

			// Width and height must be positive, or the Bitmap constructor throws.
			default_bitmap	= new Bitmap(width, height);
			graphics		= Graphics.FromImage(default_bitmap);

			// Fill the thumb nail with a red background
			//
			brush 		= new SolidBrush(Color.Red);
			graphics.FillRectangle(brush, 0, 0, width, height);
			brush.Dispose();

			// Draw an ellipse to make it look like a Ball
			//
			brush 		= new SolidBrush(Color.Black);
			// The ellipse is centered at half the size: for 64 by 64 it is drawn at 16,16 with
			// size 32 by 32.
			graphics.FillEllipse(brush, width / 4, height / 4, width / 2, height / 2);
			brush.Dispose();
			graphics.Dispose();

			return default_bitmap;
		}
	}
}
