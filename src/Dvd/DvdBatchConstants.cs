/*
 * Holds the cover and disk art file names and the JPEG quality setting.
 */
namespace Dvd
{
	public class DvdBatchConstants
	{
		public DvdBatchConstants()
		{
		}

		public static readonly string CoverArtFileName = "CoverArt.jpg";
		public static readonly string DiskArtFileName  = "DiskArt.jpg";
		public static readonly int JpegQuality = 100;
	}
}
