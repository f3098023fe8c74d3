using System;

namespace DalnoLio
{
	/// <summary>
	/// Carries the message of a playback error.
	/// </summary>
	public class VideoErrorArgs : EventArgs
	{
		private string _message;

		public VideoErrorArgs(string message)
		{
			_message = message;
		}

		public string Message
		{
			get { return _message; }
		}
	}
}
