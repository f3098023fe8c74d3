using System.Drawing;

namespace Elm.Catalog
{
	/// <summary>
	/// basic interface
	/// </summary>
	public interface IImageSource
	{
		/// <summary>
		/// Supplies an image on demand rather than storing one.
		/// </summary>
		Image GetImage();
	}
}
