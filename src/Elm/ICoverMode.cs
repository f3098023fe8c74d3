namespace Elm
{
	/// <summary>
	/// Summary description for ICoverMode.
	/// </summary>
	public interface ICoverMode
	{
		/// <summary>
		/// Lets the edit model ask an object which cover mode it is in.
		/// </summary>
		EditModel.CoverModeType GetCoverMode();
	}
}
