/*
 * Groups a photo, a frame and a background image, each settable.
 */
using System.Drawing;

namespace Elm
{
	public interface IMixedImage
	{
		Image Photo { get; set; }
		Image Frame { get; set; }
		Image Background { get; set; }
	}
}
