using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;	

using Elm.Draw;
using Elm.Utility;
namespace Elm.Piccolo
{
	/// <summary>
	/// Summary description for NavigableFilter.
	/// </summary>
	public class NavigableFilter : PNodeFilter
	{
		/// <summary>
		/// Construct the filter with the canvas whose element map is used.
		/// </summary>
		/// <param name="canvas">Canvas holding the element map</param>
		public NavigableFilter(EPCanvas canvas)
		{
			_canvas = canvas;
		}

		#region Implementation for PNodeFilter

		public bool Accept(PNode theNode)
		{
			Element elem = _canvas.ElementNodeMap[theNode];
			
			if (elem is INavigable)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// For Piccolo...
		/// give access to children of the specified node?
		/// </summary>
		public bool AcceptChildrenOf(PNode aNode)
		{
			return true;
		}

		#endregion

		private EPCanvas _canvas;
	}
}
