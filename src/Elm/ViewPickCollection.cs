/*
 * Element pick collection that takes in only elements implementing INavigable, in the order
 * ElementAssist.OrderNavigationElements returns.
 */
using System.Collections.Generic;
using Elm.Draw;
using Elm.Utility;

namespace Elm
{
	public class ViewPickCollection : PickCollection<Element> 
	{
		public ViewPickCollection() : base()
		{
		}

        public ViewPickCollection(IList<Element> list)
            : base(list)
        {
        }

        public void AddNavigables(IEnumerable<Element> elements)
        {
            // Elements are appended after any already in the collection; ViewModel clears it
            // first.
            Element[] navs = OrderNavigables(elements);
            // Copy elements to collection 
            foreach (Element element in navs)
            {
                this.Add(element);
            }
        }


        /// <summary>
        /// Filters with is before ordering. ToArray(typeof(Element)) builds the typed array the
        /// ordering call takes, and it is empty when no element qualifies.
        /// </summary>
        private Element[] OrderNavigables(IEnumerable<Element> elements)
        {
            System.Collections.ArrayList navs = new System.Collections.ArrayList();
            foreach (Element element in elements)
            {
                if (element is INavigable)
                {
                    navs.Add(element);
                }
            }
            Element[] arr = (Element[])navs.ToArray(typeof(Element));
            return ElementAssist.OrderNavigationElements(arr);

        }
		
    }
}
