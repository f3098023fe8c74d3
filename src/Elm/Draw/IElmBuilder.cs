namespace Elm.Draw
{
	/// <summary>
	/// A builder of elements.
	/// </summary>
	public interface IElmBuilder
	{
		/// <summary>
		/// Each call creates an element, for example when an item is dropped from a catalog.
		/// </summary>
		IElm MakeElement();
	}
}
