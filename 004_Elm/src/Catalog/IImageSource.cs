using System.Drawing;

namespace Elm.Catalog
{
	/// <summary>
	/// basic interface
	/// </summary>
	public interface IImageSource
	{
		Image GetImage();
	}
}
