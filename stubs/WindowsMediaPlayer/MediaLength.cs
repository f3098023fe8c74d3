// Part of the stand-in for the Windows Media Player control: it has no codecs, so it takes the
// playing time of a file from what the file's header states.
using System.IO;
using System.Text;

namespace AxWMPLib
{
	internal static class MediaLength
	{
		/// <summary>
		/// Seconds of play of a RIFF file: an AVI from its main header, a WAV from its format and
		/// data chunks. Anything else gives 0, so it ends as soon as it has started.
		/// </summary>
		public static double Seconds(string fileName)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
				{
					if (FourCC(reader) != "RIFF")
						return 0;
					reader.ReadUInt32();
					string form = FourCC(reader);
					uint bytesPerSecond = 0;
					while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
					{
						string id = FourCC(reader);
						uint size = reader.ReadUInt32();
						long next = reader.BaseStream.Position + size + (size & 1);
						if (form == "AVI " && id == "LIST" && FourCC(reader) == "hdrl" && FourCC(reader) == "avih")
						{
							reader.ReadUInt32();
							uint microSecondsPerFrame = reader.ReadUInt32();
							reader.ReadBytes(12);
							uint frames = reader.ReadUInt32();
							return microSecondsPerFrame * (double)frames / 1000000.0;
						}
						if (form == "WAVE" && id == "fmt ")
						{
							reader.ReadBytes(8);
							bytesPerSecond = reader.ReadUInt32();
						}
						if (form == "WAVE" && id == "data" && bytesPerSecond > 0)
							return size / (double)bytesPerSecond;
						reader.BaseStream.Position = next;
					}
				}
			}
			catch (IOException)
			{
			}
			return 0;
		}

		private static string FourCC(BinaryReader reader)
		{
			return Encoding.ASCII.GetString(reader.ReadBytes(4));
		}
	}
}
