using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;	
using System.Drawing;

using Elm.Draw;
using Elm.Utility;

namespace Elm.Piccolo
{
	/// <summary>
	/// Checks whether a dragNode crashes with DalnoLio.
	/// </summary>
	public class CrashFilter : PNodeFilter
	{
		private int _margin = 3;

		/// <summary>
		/// Construct the filter with a dragging node and the element map.
		/// </summary>
		/// <param name="dragNode">The node being dragged</param>
		/// <param name="map">Map from nodes to their elements</param>
		public CrashFilter(PNode dragNode, ElementNodeMap map)
		{
			_dragNode = dragNode;
            _map      = map;
		}

		#region Implementation for PNodeFilter

		public bool Accept(PNode theNode)
		{
			bool crash = false;

			Element elem = _map[theNode];
			Draw.DalnoLio dalnoLio = elem as Draw.DalnoLio;

				if (theNode != _dragNode &&
					!(theNode is PLayer) &&
					dalnoLio != null)
				{
					RectangleF selfBounds = _dragNode.FullBounds;
					crash = theNode.FullIntersects(selfBounds);
				}

			return crash;
		}

		public bool AcceptChildrenOf(PNode aNode)
		{
			return true;
		}

		#endregion

		private PNode _dragNode;
        private ElementNodeMap _map;
	}
}
