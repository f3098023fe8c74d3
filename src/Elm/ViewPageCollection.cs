/*
 * Page pick collection whose Next and Previous wrap around the ends instead of stopping, and do
 * nothing while no page is picked.
 */
using System.Collections.Generic;
using Elm.Draw;
using Elm.Utility;


namespace Elm
{
	public class ViewPageCollection : PickCollection<Page> 
	{
        public ViewPageCollection()
            : base()
        {
        }

        public ViewPageCollection(IList<Page> list)
            : base(list)
        {
        }

        /// <summary>
        /// With Count 3, index 0 goes to 1, 1 goes to 2, and 2 goes to 0 through the second branch.
        /// </summary>
        public override void Next()
        {
            if (Pick != null && PickIndex + 1 != Count)
            {
                Pick = Items[PickIndex + 1];

            }
            else if (Pick != null && PickIndex + 1 >= Count)
            {
                Pick = Items[0];
            }
        }

        /// <summary>
        /// Index 0 wraps to the last item; with Count 3 it goes 0 to 2, otherwise the index steps
        /// back by one.
        /// </summary>
        public override void Previous()
        {

            if (Pick != null && PickIndex != 0)
            {

                Pick = Items[PickIndex - 1];

            }
            else if (Pick != null && PickIndex == 0)
            {
                Pick = Items[Items.Count - 1];
            }

        }

        
		
    }
}
