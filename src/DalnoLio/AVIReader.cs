using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DalnoLio
{
	/// <summary>
	/// Reads the first frame of an AVI file's video stream. Only uncompressed 24 and 32 bit frames
	/// are read; any other stream throws, so the caller falls back to another way of making the
	/// still.
	/// </summary>
	public class AVIReader
	{
		public static Bitmap GetFirstFrame(string fileName)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				if (ReadFourCC(reader) != "RIFF")
					throw new InvalidDataException(fileName + " is not a RIFF file.");
				uint riffSize = reader.ReadUInt32();
				if (ReadFourCC(reader) != "AVI ")
					throw new InvalidDataException(fileName + " is not an AVI file.");

				AVIReader aviReader = new AVIReader(reader);
				byte[] frame = aviReader.FindFirstFrame(Math.Min(8 + (long)riffSize, reader.BaseStream.Length));
				if (frame == null)
					throw new InvalidDataException(fileName + " has no video frame.");
				return aviReader.Decode(frame);
			}
		}

		private BinaryReader _reader;
		private int _streamCount;
		private int _videoStream = -1;
		private string _streamType;
		private int _width;
		private int _height;
		private int _bitCount;
		private uint _compression;

		private AVIReader(BinaryReader reader)
		{
			_reader = reader;
		}

		/// <summary>
		/// Walks the chunks up to end: the stream headers come first (in 'hdrl'), the frames
		/// after them (in 'movi', whose chunks are named by stream number and 'db' or 'dc').
		/// </summary>
		private byte[] FindFirstFrame(long end)
		{
			while (_reader.BaseStream.Position + 8 <= end)
			{
				string id = ReadFourCC(_reader);
				uint size = _reader.ReadUInt32();
				long next = _reader.BaseStream.Position + size + (size & 1);

				if (id == "LIST")
				{
					string listType = ReadFourCC(_reader);
					if (listType == "strl")
						_streamCount++;
					byte[] frame = FindFirstFrame(Math.Min(next, end));
					if (frame != null)
						return frame;
				}
				else if (id == "strh")
				{
					_streamType = ReadFourCC(_reader);
				}
				else if (id == "strf" && _streamType == "vids" && _videoStream < 0)
				{
					_videoStream = _streamCount - 1;
					_reader.ReadUInt32();
					_width = _reader.ReadInt32();
					_height = _reader.ReadInt32();
					_reader.ReadUInt16();
					_bitCount = _reader.ReadUInt16();
					_compression = _reader.ReadUInt32();
				}
				else if (_videoStream >= 0 && size > 0 && IsFrameOf(id, _videoStream))
				{
					return _reader.ReadBytes((int)size);
				}
				_reader.BaseStream.Position = next;
			}
			return null;
		}

		private static bool IsFrameOf(string id, int stream)
		{
			return id.StartsWith(stream.ToString("00")) && (id.EndsWith("db") || id.EndsWith("dc"));
		}

		/// <summary>
		/// Rows are stored bottom up (unless the height is negative), each padded to 4 bytes.
		/// </summary>
		private Bitmap Decode(byte[] frame)
		{
			if (_compression != 0 || (_bitCount != 24 && _bitCount != 32))
				throw new NotSupportedException("Compressed AVI frames cannot be read.");

			int height = Math.Abs(_height);
			int rowBytes = _width * _bitCount / 8;
			int stride = (_width * _bitCount + 31) / 32 * 4;
			if (_width <= 0 || height == 0 || frame.Length < stride * height)
				throw new InvalidDataException("The AVI frame is incomplete.");

			PixelFormat format = (_bitCount == 24) ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppRgb;
			Bitmap bitmap = new Bitmap(_width, height, format);
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, _width, height), ImageLockMode.WriteOnly, format);
			try
			{
				for (int y = 0; y < height; y++)
				{
					int sourceRow = (_height > 0) ? height - 1 - y : y;
					IntPtr target = new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride);
					Marshal.Copy(frame, sourceRow * stride, target, rowBytes);
				}
			}
			finally
			{
				bitmap.UnlockBits(data);
			}
			return bitmap;
		}

		private static string ReadFourCC(BinaryReader reader)
		{
			return Encoding.ASCII.GetString(reader.ReadBytes(4));
		}
	}
}
