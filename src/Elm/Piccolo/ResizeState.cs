namespace Elm.Piccolo
{
	/// <summary>
	/// Provides information regarding the state of the resizing.
	/// </summary>
	public enum ResizeState { START, RESIZING, END };

	/// <summary>
	/// Defines a standard implementation of the Conditionalize
	/// transform generator function.  The directions indicate the
	/// which sides of the object need to move to represent the new
	/// bounds.
	/// </summary>
	/// <param name="bounds">The updated bounds that shape needs to adjust to.</param>
	/// <param name="side">The compass directions that move to receive the new bounds.</param>
	public delegate void NewFixedTransformDelegate( ref System.Drawing.RectangleF bounds,
		UMD.HCIL.PiccoloX.Util.Direction side, float dx, float dy );

	public enum RotationState { Start, Rotating, End };
}
