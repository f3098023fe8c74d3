namespace Elm
{
/*===============================================================================
 *
 * Commands
 *
 *=============================================================================*/
	public delegate void HandleCommandComplete( object sender, CommandCompleteArgs args );

	/// <summary>
	/// Implemented by classes that can execute commands.
	/// </summary>
	public interface ICommander
	{
		event HandleCommandComplete CommandComplete;

		/// <summary>
		/// Commands are identified by string name. The overloads differ only in how arguments are
		/// passed.
		/// </summary>
		void Execute( string cmdName );
		void Execute( string cmdName, object oneArg );
		void Execute( string cmdName, params object[] args );

		void Undo();
		/// <summary>
		/// Discards the undo history without running it.
		/// </summary>
		void FlushUndoCommands();
		int NumberUndoCommands();
	}

	/// <summary>
	/// Implemented by those that use an ICommander.
	/// </summary>
	public interface ICommandClient
	{
		ICommander Commander { get; set; }
	}
}
