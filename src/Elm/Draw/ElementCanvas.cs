namespace Elm.Draw
{
	/// <summary>
	/// A canvas that elements are added to.
	/// </summary>
	public interface ICanvas
	{
		void Add( IElm element );
	}

	public interface ICanvasFactory<T>
	{
		/// <summary>
		/// Turns a model Element into the canvas-specific drawable type T.
		/// </summary>
		T MakeDraw( Element elm );
	}
}
