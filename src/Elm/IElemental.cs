namespace Elm
{
	/// <summary>
	/// Implemented by objects that wrap an Element.
	/// </summary>
	internal interface IElemental
	{
		/// <summary>
		/// Internal, so only types in this assembly can wrap an Element this way.
		/// </summary>
		Elm.Draw.Element Element { get; set; }
	}
}
