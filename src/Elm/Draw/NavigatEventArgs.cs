namespace Elm.Draw
{
	/// <summary>
	/// Summary description for NavigatEventArgs.
	/// </summary>
	public class NavigatEventArgs
	{
		private NavCommand _command;

		public NavigatEventArgs( NavCommand command )
		{
			_command = command;
		}

		public NavCommand Command
		{
			get{ return _command; }
		}
	}
}
