/*
 * Keeps the pages of a loaded album and the navigable elements of the current page as two pick
 * collections and chains them. When the page pick changes, the element picks are rebuilt from the
 * new page's picture and the page being left is flushed. LoadAlbum replaces the pages and sets the
 * page pick index to 0. OnPlayVideo raises the video trigger for the current element pick when it
 * is a Draw.DalnoLio.
 */
using System.Collections.Generic;
using Elm;
using Elm.Draw;
using DalnoLio;

namespace Elm
{
    public class ViewModel
    {
        ViewPageCollection _pages;
        ViewPickCollection _elementPicks;
        string _albumName;
        /// <summary>
        /// Created once and handed out through VideoTrigger, so subscribers stay attached across
        /// album loads.
        /// </summary>
        VideoTrigger _videoTrigger = new VideoTrigger();

        public ViewModel()
        {
            _pages = new ViewPageCollection();
            _elementPicks = new ViewPickCollection();

            _pages.Trigger.PickChange += new PickTrigger<Page>.PickChangeHandler(_pages_PickChange);
            _elementPicks.Trigger.PickChange += new PickTrigger<Element>.PickChangeHandler(_picks_PickChange);
        }

        public PickTrigger<Page> PageTrigger
        {
            get { return _pages.Trigger; }
        }

        public PickTrigger<Element> PickTrigger
        {
            get { return _elementPicks.Trigger; }
        }

        public ViewPageCollection Pages
        {
            get { return _pages; }
        }

        public ViewPickCollection Picks
        {
            get { return _elementPicks; }
        }

        public VideoTrigger VideoTrigger
        {
            get
            {
                return _videoTrigger;
            }
        }

        public int CurrentPageIndex
        {
            get
            {
                return Pages.PickIndex;
            }
        }

        public int TotalNumberOfPages
        {
            get
            {
                return Pages.Count;
            }
        }

        public string AlbumTitle
        {
            get { return _albumName; }
        }

        public void LoadAlbum(SBPixAlbum album, IEnumerable<Page> albumPages)
        {
            _albumName = album.Name;
            // Clearing first keeps pages of an earlier album from staying in the collection.
            this.Pages.Clear();
            this.Pages.AddRange(albumPages);
            this.Pages.PickIndex = 0;
        }

        /// <summary>
        /// When a new page is loaded, move the pick point
        /// to index 1
        /// </summary>
        private void InitializePageNavigation()
        {
            Picks.PickIndex = 1;
        }

        /// <summary>
        /// Returns the position in Picks of the first ElmButton whose Command is NavCommand.Next.
        /// When there is none it returns 0, which looks the same as a match at position 0.
        /// </summary>
        private int GetIndexOfNextCommand()
        {
            int index = 0;
            int i = 0;
            foreach (Element element in this.Picks)
            {
                ElmButton eb = element as ElmButton;
                if (eb != null && eb.Command == NavCommand.Next)
                {
                    index = i;
                    break;
                }
                i++;
            }
            return index;
        }

        /// <summary>
        /// Replacement is the page being picked and Item the page being left; each is checked for
        /// null separately. Picks are rebuilt from the new page before the old page is flushed.
        /// </summary>
        void _pages_PickChange(object sender, PickArgs<Page> args)
        {
            if (args.Replacement != null)
            {
                Page page = args.Replacement;
                SBPix pix = page.Picture;
                // Change the picks
                this.Picks.Clear();

                // Post change new picks for page
                this.Picks.AddNavigables(pix.Elements);
                // After the rebuild, the pick moves to the second navigable element, index 1,
                // rather than the first.
                InitializePageNavigation();
            }

            if (args.Item != null)
            {
                Page page = args.Item;
                page.FlushPage();
            }
        }

        void _picks_PickChange(object sender, PickArgs<Element> args)
        {
        }

        public void OnPlayVideo()
        {
            // Nothing is raised when there is no pick or it is not a Draw.DalnoLio. The Draw.
            // qualifier picks the Elm.Draw type over the imported DalnoLio namespace.
            Element elm = this.Picks.Pick;
            if (elm != null)
            {
                Draw.DalnoLio vid = elm as Draw.DalnoLio;
                if (vid != null)
                {
                    _videoTrigger.OnVideoStart(this, vid.VideoSource);
                }
            }
        }


    }
}
