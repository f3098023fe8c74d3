using System;
using System.Drawing;
using System.IO;

namespace DalnoLio
{
	/// <summary>
	/// A video file and the still image that stands for it on a page.
	/// </summary>
	[Serializable]
	public class VideoSource
	{
		private string _filename;
		private Image _image;
		private string _lastMessage = "";

		public VideoSource(string file)
		{
			_filename = file;
		}

		public string Filename
		{
			get { return _filename; }
			set { _filename = value; }
		}

		/// <summary>
		/// The still of the video. It is made from the file the first time it is read, and again
		/// after it has been set to null.
		/// </summary>
		public Image Image
		{
			get
			{
				if (_image == null)
				{
					_image = VideoUtil.GetInstance().MakeStillImage(_filename);
				}
				return _image;
			}
			set { _image = value; }
		}

		/// <summary>
		/// Checks that the video file exists; when it does not, GetLastMessage tells the user.
		/// </summary>
		public bool IsSourceAvailable()
		{
			bool available = !string.IsNullOrEmpty(_filename) && File.Exists(_filename);
			if (available)
			{
				_lastMessage = "";
			}
			else
			{
				_lastMessage = "The video clip points to a missing video file:\n" + _filename
					+ "\nPlease restore the video file or replace it with a valid video clip.";
			}
			return available;
		}

		public string GetLastMessage()
		{
			return _lastMessage;
		}
	}
}
