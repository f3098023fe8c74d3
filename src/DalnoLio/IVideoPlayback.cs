using System;
using System.Drawing;

namespace DalnoLio
{
	/// <summary>
	/// A player control that a canvas places over its page to play a video or an audio clip.
	/// </summary>
	public interface IVideoPlayback
	{
		bool Visible { get; set; }

		Size Size { get; set; }

		Point Location { get; set; }

		bool Playing { get; }

		/// <summary>
		/// Start playback of the file.
		/// </summary>
		void StartPlayVideo(string fileName);

		/// <summary>
		/// Stop playback.
		/// </summary>
		void StopPlayVideo();

		event EventHandler VideoStart;

		event EventHandler VideoStop;

		/// <summary>
		/// Raised with a VideoErrorArgs when the file cannot be played.
		/// </summary>
		event EventHandler VideoError;
	}
}
