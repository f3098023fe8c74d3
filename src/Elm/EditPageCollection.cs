/*
 * Keeps the pages of the currently picked album in three places that must stay in step: this list,
 * the picked SBPixAlbum's own page list, and the DLAlbum at _currentAlbumIndex in the data model.
 * A pick change on the album collection reloads everything from the store. Inserts, removals and
 * reorders are then mirrored into the album and the store, using the same index in each. Edited
 * pages are turned into serialized page data and thumbnails only when SaveChanges runs, and that
 * method then saves the store album once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Elm.DataLayer;
using Elm.Utility;

namespace Elm
{
    public class EditPageCollection : PickCollection<Page>
    {
        /// <summary>
        /// Private flag checked by InsertItem. While it is set, inserted pages are not mirrored
        /// into the album or saved.
        /// </summary>
        private bool _loading = false;
        private EditAlbumCollection _albums;
        /// <summary>
        /// Index into model.Albums. It is copied from the album collection's PickIndex, so both
        /// must keep the same order.
        /// </summary>
        private int _currentAlbumIndex;
        private Page _copyPage;
        private Page _lastPick;

        public EditPageCollection(EditAlbumCollection albums)
        {
            _albums = albums;
            _albums.Trigger.PickChange += new PickTrigger<SBPixAlbum>.PickChangeHandler(Trigger_PickChange);
        }

        private void Trigger_PickChange(object sender, PickArgs<SBPixAlbum> args)
        {
            // Reloads only when an album is actually picked and the new index is not negative, so
            // a cleared pick leaves the current pages in place.
            if (_albums != null && _albums.Pick != null && args.NewPickIndex >= 0)
            {
                _currentAlbumIndex = _albums.PickIndex;
                LoadPages();
            }
        }

        /// <summary>
        /// On remove update DB manager for pages
        /// </summary>
        /// <param name="index"></param>
        protected override void RemoveItem(int index)
        {
            // The page is captured first, because base.RemoveItem shifts the list. The store page
            // at the same index is then deleted, followed by the album copy.
            Page page = this.Items[index];
            base.RemoveItem(index);
            CurrentAlbum.DeletePage(index);
            _albums.Pick.Remove(page);

            // Picks the preceding page. Removing index 3 picks index 2, while removing index 1 or
            // 0 picks index 0. If the list is now empty, Pick becomes null.
            int newIndex = (index - 1 > 0) ? index - 1 : 0;
            this.Pick = (newIndex < this.Count) ? this[newIndex] : null;
        }

        protected override void InsertItem(int index, Page item)
        {
            base.InsertItem(index, item);
            // Outside loading, each insert is copied into the album at the same index, and the
            // album is saved. This write happens on every insert.
            if (!_loading)
            {
                _albums.Pick.InsertItem(index, item);
                _albums.Save();
            }
        }

        /// <summary>
        /// Loads the pages of the current album
        /// </summary>
        public void LoadPages()
        {
            ElmDataModel model = ElmDataModel.GetInstance();
            DLAlbumList dbAlbums = model.Albums;

            // The list is cleared before the album check, so a store with no albums leaves this
            // list empty.
            this.Clear();

            if (dbAlbums.Count > 0 && _currentAlbumIndex >= 0)
            {
                _loading = true;
                this.Loading = true;

                DLAlbum dlAlbum = dbAlbums[_currentAlbumIndex];
                _albums.Pick.ClearPages();
                foreach (DLAlbumPage dlPage in dlAlbum.Pages)
                {
                    Page page = new Page(0, dlPage.Name);
                    page.DLPage = dlPage;

                    // Add goes through InsertItem, but _loading keeps it from mirroring, so the
                    // page is added to the album by hand on the next line.
                    this.Add(page);
                    _albums.Pick.Add(page);
                }
                LoadCoverPages(dlAlbum);

                this.Loading = false;
                _loading = false;
                // Pick is set only after both loading flags are cleared.
                if (this.Count > 0)
                {
                    this.PickIndex = 0;
                    this.Pick = this.Items[this.PickIndex];
                }
            }
        }

        public void LoadPix(IEnumerable<Page> pages)
        {
        }

        public void SaveChanges()
        {
            EventTimer et = new EventTimer();
            // Both checks run before the if, so a changed cover never keeps the current page from
            // being saved. The album is then saved once for both.
            bool coverChanged = CoverPagesChanged();
            bool pageChanged = CurrentPageChanged();
            if (coverChanged || pageChanged)
            {
                CurrentAlbum.Save();
            }
            et.LogTime("Save Current time");
        }

        private bool CurrentPageChanged()
        {
            bool changed = false;

            // Only the picked page is checked, and only when it has a picture.
            if (this.Pick != null && this.Pick.Picture != null)
            {
                Page page = this.Pick;
                if (page.Dirty)
                {
                    SavePage(page);
                    changed = true;
                }
            }
            return changed;
        }

        public void ReorderPages(int startPage, int newIndex, int numPages)
        {
            // The pages to move are collected first, because removing them would shift the indexes
            // they were found by.
            List<Page> movedPages = new List<Page>();
            for (int i = 0; i < numPages; i++)
            {
                movedPages.Add(this.Items[i + startPage]);
            }

            // Works on Items directly, so InsertItem and RemoveItem, and with them the store, are
            // not touched; the album copy is moved alike.
            for (int i = 0; i < numPages; i++)
            {
                this.Items.Remove(movedPages[i]);
                _albums.Pick.Remove(movedPages[i]);
            }
            // newIndex refers to the list after the moved pages are taken out. With pages A to E,
            // startPage 1, numPages 2 and newIndex 3, B and C are removed, leaving A, D, E, and
            // are inserted at 3 and 4, giving A, D, E, B, C. An index past the end is clamped to
            // Count, which appends.
            if (this.Items.Count < newIndex)
            {
                newIndex = this.Items.Count;
            }
            for (int i = 0; i < numPages; i++)
            {
                this.Items.Insert(newIndex + i, movedPages[i]);
                _albums.Pick.InsertItem(newIndex + i, movedPages[i]);
            }
            ReorderDBPages();
            // The first moved page becomes the pick.
            this.Pick = this.Items[newIndex];
        }

        /// <summary>
        /// Get the albumPages and reorder the pagenumbers to corresponds with the positions
        /// </summary>
        private void ReorderDBPages()
        {
            // Every page must already have a DLPage. Each one gets PageNumber 0, 1, 2 and so on in
            // list order, and the full list is passed to the store album.
            DLAlbumPageList dlAlbumPages = new DLAlbumPageList();
            int idx = 0;
            foreach (Page page in this.Items)
            {
                DLAlbumPage dlPage = page.DLPage;
                dlPage.PageNumber = idx++;
                dlAlbumPages.Add(dlPage);
            }
            CurrentAlbum.UpdatePageOrder(dlAlbumPages);

        }

        /// <summary>
        /// Copys a page ot the Copy Page Placeholder
        /// </summary>
        /// <param name="pageIndex"></param>
        public void CopyCurrentPage(int pageIndex)
        {
            Page page;
            // An index out of range copies the picked page instead, so Pick must not be null in
            // that case.
            if (pageIndex < 0 || pageIndex >= this.Count)
            {
                page = this.Pick.Clone();
            }
            else
            {
                page = this[pageIndex];
            }
            // The copy is kept in _copyPage until the next CopyCurrentPage, so it can be pasted
            // any number of times.
            _copyPage = page.Clone();
        }

        /// <summary>
        /// Inserts the copied page
        /// </summary>
        /// <param name="newPageIndex"></param>
        public void PastePage(int newPageIndex)
        {
            EventTimer et = new EventTimer();

            if (_copyPage != null)
            {
                // The copy is cloned again on each paste, so every pasted page is its own object.
                // With 4 pages, an index of -1 or 9 becomes 4, and the page is named "Paste Page
                // 4".
                newPageIndex = GetPageIndex(newPageIndex);

                Page p = _copyPage.Clone();
                p.Name = "Paste Page " + newPageIndex;
                // The store page goes in first; the override then inserts into the album too and
                // saves it.
                this.InsertDatabaseBase(newPageIndex, p);
                this.InsertItem(newPageIndex, p);
            }
            et.LogTime("Paste Page");
        }

        /// <summary>
        /// Adds a new page created from the picture template
        /// </summary>
        /// <param name="picture"></param>
        /// <param name="newPageIndex">If index out of bounds, appends at the end</param>
        public Page AddNewPage(int newPageIndex, SBPix picture)
        {
            this.Loading = true;
            // The base insert is called directly, which skips the override. The album insert and
            // the save are then done explicitly here, with Loading raised around them.
            newPageIndex = GetPageIndex(newPageIndex);

            Page p = new Page(0, "");
            p.Picture = picture;

            if (newPageIndex < 0)
            {
                newPageIndex = this.Count;
            }

            //Get DLAlbum from the database and create an albumpage
            // then save the album
            this.InsertDatabaseBase(newPageIndex, p);
            base.InsertItem(newPageIndex, p);
            _albums.Pick.InsertItem(newPageIndex, p);
            _albums.Save();
            this.Loading = false;
            // The new page is picked only after Loading is cleared.
            this.Pick = p;
            return p;
        }

        /// <summary>
        /// Creates a new picture using the default picture dimentions
        /// </summary>
        /// <param name="name">The name of the picture to create</param>
        /// <returns></returns>
        private SBPix CreateNewPicture(String name)
        {
            SBPix pix = new SBPix(name);
            pix.Size = new Size(ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight);

            return pix;
        }

        private void InsertDatabaseBase(int index, Page newPage)
        {
            EventTimer et = new EventTimer();
            DLAlbum dlAlbum = CurrentAlbum;

            // Builds the store page from scratch. The picture is serialized to page data, and a
            // thumbnail made from it is serialized to thumb data, with each byte count returned
            // through out. The store page is linked to the Page and inserted as NEW at the given
            // index of the current album.
            DLAlbumPage dlPage = new DLAlbumPage(0, newPage.Name);
            newPage.DLPage = dlPage;
            int dataSize;
            dlPage.PageData = SBPixConverter.Convert(newPage.Picture, out dataSize);
            dlPage.PageDataSize = dataSize;

            Piccolo.PicThumbMaker thumbMaker = new Piccolo.PicThumbMaker();
            Image img = thumbMaker.MakeThumbnail(newPage.Picture);
            int thumbSize;
            dlPage.ThumbData = Serialize.Convert(img, out thumbSize);
            dlPage.ThumbDataSize = thumbSize;

            dlPage.Status = DLStatus.NEW;
            dlAlbum.InsertPage(index, dlPage);
            et.LogTime("Insert Page");
        }

        /// <summary>
        /// Retrieves the current album
        /// </summary>
        private DLAlbum CurrentAlbum
        {
            get
            {
                ElmDataModel model = ElmDataModel.GetInstance();
                DLAlbumList dbAlbums = model.Albums;

                // Looks the album up in the model again on every access, rather than holding a
                // reference to it.
                return dbAlbums[_currentAlbumIndex];
            }
        }

        /// <summary>
        /// If pageindex is out of bounds then returns this.Count
        /// </summary>
        /// <returns></returns>
        private int GetPageIndex(int pageIndex)
        {
            int newIndex;
            // Count itself is kept as a valid append position. With 4 pages, 2 stays 2, 4 stays 4,
            // and -1 or 7 becomes 4.
            if (pageIndex < 0 || pageIndex > this.Count)
            {
                newIndex = this.Count;
            }
            else
            {
                newIndex = pageIndex;
            }
            return newIndex;
        }

        private void LoadCoverPages(DLAlbum dlAlbum)
        {
            SBPixAlbum albumPix = _albums.Pick;
            foreach (DLAlbumPage p in dlAlbum.CoverPages)
            {
                Page page = new Page(0, p.Name);
                page.DLPage = p;

                // Cover pages are matched by name to the DVD slot or the case slot. Any other name
                // throws, and the exception propagates out of LoadPages before its loading flags
                // are cleared.
                if (page.Name == "DVD")
                {
                    albumPix.DVDCoverPage = page;
                }
                else if (page.Name == "COVER")
                {
                    albumPix.CaseCoverPage = page;
                }
                else
                {
                    throw new Exception("Invalid page name");
                }
            }
        }

        public Page AddCoverPage(SBPix picture, String name)
        {
            Page p = new Page(0, name);
            p.Picture = picture;

            DLAlbum dlAlbum = CurrentAlbum;

            DLAlbumPage dlPage = new DLAlbumPage(0, p.Name);
            p.DLPage = dlPage;
            int dataSize;
            dlPage.PageData = SBPixConverter.Convert(p.Picture, out dataSize);
            dlPage.PageDataSize = dataSize;

            EventTimer et = new EventTimer();
            // No thumbnail is built for a cover page, so its thumb size is recorded as zero.
            dlPage.ThumbDataSize = 0;

            dlPage.Status = DLStatus.NEW;
            dlAlbum.InsertCoverPage(dlPage);
            et.LogTime("Insert Cover Page");

            // The page is stored in the album's cover pages but is not put into this list or into
            // the SBPixAlbum's cover slots here.
            return p;
        }


        private void SavePage(Page page)
        {
            if (page.Dirty)
            {
                EventTimer et = new EventTimer();
                // Dirty and the cached thumbnail are cleared first. The page data is then rebuilt,
                // flagged with PageDataDirty, and given a fresh thumbnail. Nothing is written
                // here: SaveChanges saves the store album afterwards.
                page.Dirty = false;
                page.ThumbNailImage = null;

                DLAlbumPage dlPage = page.DLPage;
                dlPage.Name = page.Name;
                dlPage.Status = DLStatus.DIRTY;

                int dataSize;
                dlPage.PageData = SBPixConverter.Convert(page.Picture, out dataSize);
                dlPage.PageDataSize = dataSize;
                dlPage.PageDataDirty = true;

                Piccolo.PicThumbMaker thumbMaker = new Piccolo.PicThumbMaker();
                Image img = thumbMaker.MakeThumbnail(page.Picture);
                int thumbSize;
                dlPage.ThumbData = Serialize.Convert(img, out thumbSize);
                dlPage.ThumbDataSize = thumbSize;

                et.LogTime("Page Update");
            }
        }

        /// <summary>
        /// Sets the main cover to be selected
        /// </summary>
        public void SetCaseCover()
        {
            // The picked page can be a cover page that is not among this list's items.
            this.Pick = _albums.Pick.CaseCoverPage;
        }

        /// <summary>
        /// Sets the disk cover to be selected
        /// </summary>
        public void SetDiskCover()
        {
            this.Pick = _albums.Pick.DVDCoverPage;
        }

        /// <summary>
        /// Saves the case cover page and returns true if it was changed
        /// </summary>
        /// <returns></returns>
        public bool CoverPagesChanged()
        {
            bool changed = false;
            Page page;

            // Only the case cover is checked here; the DVD cover is not.
            page = _albums.Pick.CaseCoverPage;
            if (page != null && page.Dirty)
            {
                SavePage(page);
                changed = true;
            }
            return changed;
        }
    }
}
