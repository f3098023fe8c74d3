/*
 * Loads the image at the stored file path, making a new Bitmap on each GetImage call.
 */
using System.Drawing;

namespace Elm.Catalog
{	
	public class FileImageSource : IImageSource
	{
		string _fileName;
		public FileImageSource(string fileName)
		{
			_fileName = fileName;
		}
		#region IImageSource Members

		public Image GetImage()
		{
			return new Bitmap(_fileName);
		}

		#endregion
	}
}
