// Stand-in for DirectShow Editing Services' media detector (DexterLib.MediaDetClass from
// qedit.dll), which these machines lack. There are no codecs here: the stream length comes from
// the file's RIFF header, and a grabbed frame is a plain black picture of the asked size.
// Only the members the program calls are here.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DexterLib
{
	public class MediaDetClass
	{
		// HRESULT of a file that cannot be found.
		private const int FileNotFound = unchecked((int)0x80070002);
		// HRESULT of an argument out of range.
		private const int InvalidArgument = unchecked((int)0x80070057);

		private string _fileName;
		private int _streams;
		private int _currentStream;
		private double _length;

		/// <summary>
		/// Opening a file reads how many streams it has and how long it plays.
		/// </summary>
		public string Filename
		{
			get { return _fileName; }
			set
			{
				if (!File.Exists(value))
					throw new COMException("The file " + value + " cannot be found.", FileNotFound);
				_fileName = value;
				_currentStream = 0;
				ReadHeader(value);
			}
		}

		public int CurrentStream
		{
			get { return _currentStream; }
			set
			{
				if (_fileName == null || value < 0 || value >= _streams)
					throw new COMException("There is no stream " + value + ".", InvalidArgument);
				_currentStream = value;
			}
		}

		/// <summary>
		/// Playing time of the file in seconds.
		/// </summary>
		public double StreamLength
		{
			get
			{
				if (_fileName == null)
					throw new COMException("No file is open.", InvalidArgument);
				return _length;
			}
		}

		/// <summary>
		/// Writes the frame at the given time as a 24-bit bitmap file of the given size.
		/// </summary>
		public void WriteBitmapBits(double streamTime, int width, int height, string filename)
		{
			if (_fileName == null)
				throw new COMException("No file is open.", InvalidArgument);
			using (Bitmap frame = new Bitmap(width, height, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(frame))
				{
					g.Clear(Color.Black);
				}
				frame.Save(filename, ImageFormat.Bmp);
			}
		}

		/// <summary>
		/// An AVI states its stream count and length in its main header; any other file counts as
		/// one stream of unknown (zero) length.
		/// </summary>
		private void ReadHeader(string fileName)
		{
			_streams = 1;
			_length = 0;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				if (FourCC(reader) != "RIFF")
					return;
				reader.ReadUInt32();
				if (FourCC(reader) != "AVI ")
					return;
				if (FourCC(reader) != "LIST")
					return;
				reader.ReadUInt32();
				if (FourCC(reader) != "hdrl" || FourCC(reader) != "avih")
					return;
				reader.ReadUInt32();
				uint microSecondsPerFrame = reader.ReadUInt32();
				reader.ReadBytes(12);
				uint frames = reader.ReadUInt32();
				reader.ReadUInt32();
				uint streams = reader.ReadUInt32();
				_streams = (int)Math.Max(1, streams);
				_length = microSecondsPerFrame * (double)frames / 1000000.0;
			}
		}

		private static string FourCC(BinaryReader reader)
		{
			return Encoding.ASCII.GetString(reader.ReadBytes(4));
		}
	}
}
