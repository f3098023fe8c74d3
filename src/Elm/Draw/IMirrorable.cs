/*
 * Lets an element mirror itself as the given MirrorType specifies.
 */
namespace Elm.Draw
{
	public interface IMirrorable
	{
		void Mirror( MirrorType mirror );
	}
}
