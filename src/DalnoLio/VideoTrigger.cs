using System;

namespace DalnoLio
{
	/// <summary>
	/// Announces that a video is to be played to the canvas that plays it.
	/// </summary>
	public class VideoTrigger
	{
		public event EventHandler<VideoEventHandlerArgs> VideoStart;

		public void OnVideoStart(object sender, VideoSource source)
		{
			if (VideoStart != null)
				VideoStart(sender, new VideoEventHandlerArgs(source));
		}
	}
}
