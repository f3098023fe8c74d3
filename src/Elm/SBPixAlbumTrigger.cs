/*
 * Passes an album refresh to any subscribers. SBPixAlbumRefreshArgs groups the pages, the selected
 * page and its index, and the picture into read-only fields set once in its constructor. OnRefresh
 * hands those args unchanged to each subscriber of the Refresh event.
 */
using System.Collections.Generic;

namespace Elm
{
    public class SBPixAlbumRefreshArgs
    {
        public readonly IEnumerable<Page> Pages;
        public readonly int SelectedPageIndex;
        public readonly Page SelectedPage;
        public readonly SBPix Picture;
        public SBPixAlbumRefreshArgs(IEnumerable<Page> pages, int selectedPageIndex, Page selectedPage, SBPix picture)
        {
            this.Pages = pages;
            this.SelectedPageIndex = selectedPageIndex;
            this.SelectedPage = selectedPage;
            this.Picture = picture;
        }
    }
    public class SBPixAlbumTrigger
    {
        public delegate void RefreshHandler(SBPixAlbumRefreshArgs args);
        public event RefreshHandler Refresh;
        public void OnRefresh(SBPixAlbumRefreshArgs args)
        {
            if (Refresh != null)
                Refresh(args);
        }
        public void RemoveAll()
        {
        }
    }
}
