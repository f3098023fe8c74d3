/*
 * Declares element position and size, navigation picking with its commands and layers, and a
 * highlight flag.
 */
using System.Drawing;

using Elm.Draw;

namespace Elm.Draw
{
	/// <summary>
	/// Summary description for IElm.
	/// </summary>
	public interface IElm
	{
		PointF LocationF { get; set; }
		SizeF SizeF { get; set; }
	}

	public interface INavigable
	{
		bool Pick { get; set; }
		NavCommand Command { get; }
		NavigateLayer NavigationLayer { get; set; }
	}

	public enum NavCommand { None, Next, Prev, Up, Down, ShowVideo };

	/// <summary>
	/// Normal is an alias with the same value as Main.
	/// </summary>
	public enum NavigateLayer { Main, Clear, Focus, Select, None, Normal = Main };
}

namespace Elm
{
	public interface IHighLight
	{
		bool Highlight { get; set; }
	}
}
