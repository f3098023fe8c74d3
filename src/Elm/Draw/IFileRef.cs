/*
 * Exposes a settable file name and a read-only file size.
 */
using Elm.Draw;

namespace Elm.Draw
{
	public interface IFileRef
	{
		string FileName { set;get;}
		int FileSize { get;}
	}
}
