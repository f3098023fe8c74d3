/*
 * Holds one Image passed to the constructor and returns that same reference from every GetImage
 * call.
 */
using System.Drawing;

namespace Elm.Catalog
{
	/// <summary>
	/// basic implementation
	/// </summary>
	public class DirectImageSource : IImageSource
	{
		Image _image;
		public DirectImageSource(Image image)
		{
			_image = image;
		}
	
		#region IImageSource Members

		public Image GetImage()
		{
			return _image;
		}

		#endregion
	}
}
