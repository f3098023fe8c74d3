namespace Elm.Draw
{
	/// <summary>
	/// Summary description for IElmHolder.
	/// </summary>
	public interface IElmHolder
	{
		/// <summary>
		/// Callers can check AllowsElement before adding. AddElement reports in its return value
		/// whether the add succeeded.
		/// </summary>
		bool AllowsElement( Element elm );
		bool AddElement( Element elm );
	}
}
