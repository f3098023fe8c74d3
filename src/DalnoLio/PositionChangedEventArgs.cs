using System;

namespace DalnoLio
{
	/// <summary>
	/// Reports a player's state with the media's duration and the play position.
	/// </summary>
	public class PositionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Done means playback has stopped.
		/// </summary>
		public enum State
		{
			Unknown,
			Playing,
			Done,
			Error
		}

		private double _duration;
		private double _position;
		private State _state;
		private string _message = "";

		public PositionChangedEventArgs(double duration, double position, State state)
		{
			_duration = duration;
			_position = position;
			_state = state;
		}

		public double Duration
		{
			get { return _duration; }
		}

		public double Position
		{
			get { return _position; }
		}

		public State CurrentState
		{
			get { return _state; }
		}

		/// <summary>
		/// Describes the media when the state is Error.
		/// </summary>
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}
	}
}
