namespace DalnoLio
{
	/// <summary>
	/// The media item a player has open, seen through that player.
	/// </summary>
	public class Media
	{
		private IVideoPlayback _player;

		public Media(IVideoPlayback player)
		{
			_player = player;
		}

		/// <summary>
		/// "playing" while the player plays the media, else "stopped".
		/// </summary>
		public string Status()
		{
			return _player.Playing ? "playing" : "stopped";
		}

		/// <summary>
		/// Stops the player and releases the media.
		/// </summary>
		public void Close()
		{
			_player.StopPlayVideo();
		}
	}
}
