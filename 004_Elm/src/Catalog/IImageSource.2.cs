using System.Drawing;

namespace Elm.Catalog
{
	/// <summary>
	/// Summary description for IImageSource.
	/// </summary>
	public interface IImageSource
	{
		/// <summary>
		/// Supplies an image on demand rather than storing one.
		/// </summary>
		Image GetImage();
	}
}
