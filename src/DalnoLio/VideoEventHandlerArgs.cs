using System;

namespace DalnoLio
{
	/// <summary>
	/// Carries the source of the video to play.
	/// </summary>
	public class VideoEventHandlerArgs : EventArgs
	{
		public readonly VideoSource VideoSource;

		public VideoEventHandlerArgs(VideoSource videoSource)
		{
			VideoSource = videoSource;
		}
	}
}
