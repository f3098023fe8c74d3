/*
 * Keeps a pickable element list in step with the elements of the picked page's picture. It reloads
 * from that picture whenever the page pick changes. Outside loading, it pushes newly inserted
 * elements into that same picture.
 */
using Elm.Draw;

namespace Elm
{
    public class EditElementCollection : PickCollection<Element>
    {
        EditPageCollection _pages;

        public EditElementCollection(EditPageCollection pages)
        {
            _pages = pages;

            if (_pages.Pick != null)
            {
                Load(_pages.Pick.Picture.Elements);
            }
            _pages.Trigger.PickChange += new PickTrigger<Page>.PickChangeHandler(Trigger_PickChange);
        }

        protected override void InsertItem(int index, Element item)
        {
            base.InsertItem(index, item);

            // The Loading check stops elements put in by Load from being added a second time to
            // the picture they were read from.
            if (!Loading)
            {
                _pages.Pick.Picture.Add(item);
            }
        }

        protected override void SetItem(int index, Element item)
        {
            base.SetItem(index, item);
        }

        /// <summary>
        /// Does nothing when no page is picked; otherwise it reloads the list and calls FlushPage
        /// on args.Item when one is given.
        /// </summary>
        void Trigger_PickChange(object sender, PickArgs<Page> args)
        {
            if (_pages.Pick != null)
            {
                Load(_pages.Pick.Picture.Elements);

                if (args.Item != null)
                {
                    args.Item.FlushPage();
                }
            }
        }
    }
}
