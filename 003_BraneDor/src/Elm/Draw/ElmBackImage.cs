using System.Drawing;

namespace Elm.Draw
{
	/// <summary>
	/// Adds no members; only its type sets it apart from ElmImage.
	/// </summary>
	public class ElmBackImage : ElmImage
	{
	    public ElmBackImage(Image image)
            : base(image)
        {
        }
	}
}
