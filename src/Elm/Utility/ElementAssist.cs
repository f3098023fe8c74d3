using System;
using Elm.Draw;

namespace Elm.Utility
{
	/// <summary>
	/// Helpers for filtering and ordering elements.
	/// </summary>
	public class ElementAssist
	{
		private static ElementAssist _instance;
		private ElementAssist()
		{
		}

		public static Element[] ParseElementsOfType(Element[] elements, Type type)
		{
			ElementAssist ea = GetInstance();
			return ea.DoParse(elements, type);
		}

		public static Element[] ParseDalnoLios(Element[] elements)
		{
			return ParseElementsOfType(elements, typeof(Draw.DalnoLio));
		}
		public static Element[] ParseElmButtons(Element[] elements)
		{
			return ParseElementsOfType(elements, typeof(ElmButton));
		}
		public static Element[] OrderNavigationElements(Element[] elements)
		{
			ElementAssist ea = GetInstance();
			return ea.DoOrder(elements);
		}


		private static ElementAssist GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ElementAssist();
			}
			return _instance;
		}

		private Element[] DoOrder(Element[] elements)
		{
			Element[] buttons = ParseElmButtons(elements);
			Element[] orderedButtons = MakeOrderedArray(buttons);

			Element[] videos = ParseDalnoLios(elements);
			Element[] orderedVideos = MakeOrderedArray(videos);
			Element[] newEls = new Element[elements.Length];
			

			int s = 0;
			// The first button, the videos, then the second button; a page with fewer buttons
			// has only those it has, and any further buttons are dropped. Unfilled slots stay
			// null, e.g. 2 buttons, 2 videos and 1 other item give B, V, V, B, null.
			int first = System.Math.Min(orderedButtons.Length, 1);
			int second = System.Math.Min(orderedButtons.Length, 2) - first;
			System.Array.Copy(orderedButtons, 0, newEls, s, first);
			s += first;
			System.Array.Copy(orderedVideos, 0, newEls, s, orderedVideos.Length);
			s += orderedVideos.Length;
			System.Array.Copy(orderedButtons, first, newEls, s, second);

			return newEls;
		}

		private Element[] MakeOrderedArray(Element[] elements)
		{
			int len = elements.Length;
			Element[] newArray = new Element[len];
			// Empty input returns an empty array without calling Order.
			if (len > 0)
			{
				System.Drawing.PointF[] pts = new System.Drawing.PointF[len];
				for (int x = 0; x < len; x++)
				{
					pts[x] = elements[x].LocationF;
				}
				// ord[x] is used as the index into elements of the item placed at position x.
				int[] ord = global::Utility.PointOrder.Order(pts);
				for (int x = 0; x < len; x++)
				{
					newArray[x] = elements[ord[x]];
				}
			}
			return newArray;
		}

		private Element[] DoParse(Element[] elements, Type type)
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			foreach (Element el in elements)
			{
				// Picks an element whose runtime type is the given type or derives from it.
				if (type.IsAssignableFrom(el.GetType()))
				{
					al.Add(el);
				}
			}
			return (Element[])al.ToArray(typeof(Element));
		}
	}
}
