/*
 * Edit model for albums of pages of elements. It owns three chained pick collections, built in
 * InitAlbumStore: the page collection follows the album pick, and the element collection follows
 * the page pick. Element edits change the picked page's picture, raise an ElmTrigger event and set
 * that picture's Dirty flag through OnPictureChange. Page views switch between album pages and a
 * case or disc cover page, with _editingAlbumPage and _CoverMode recording which one is shown.
 * Limits on page count and album size start from field defaults that RegData can replace in the
 * constructor.
 */
using System.Collections.Generic;
using Elm.Draw;
using Elm.Utility;
using Elm.Tools;
using Elm.DataLayer;
using System;
using DalnoLio;
using System.Drawing;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo;

namespace Elm
{
    public class EditModel
    {
        public enum CoverModeType
        {
            Disk,
            Cover
        }

        EditAlbumCollection _albumCollection;
        EditPageCollection _pageCollection;
        EditElementCollection _elementCollection;
        /// <summary>
        /// True while album pages are edited; false while a disc or case cover is shown, in which
        /// case _lastAlbumPage keeps the album page to return to.
        /// </summary>
        bool _editingAlbumPage = true;
        /// <summary>
        /// Current selection; SelectedElements hands out copies of it, and RemoveElements, NextPage
        /// and PrevPage prune or clear it.
        /// </summary>
        List<Element> _elmSelectedList = new List<Element>();
        ElmTrigger _elmTrigger = new ElmTrigger();
        /// <summary>
        /// Upper bound for OkToAddPage; the constructor may replace it with the MaxPages value read
        /// through RegData.
        /// </summary>
        int _maxNumPages = 200;
        /// <summary>
        /// Album size bound in the units of SBPixAlbum.GetSize, used by OkToAddElement and
        /// GetAlbumPercentFull, and replaceable by MaxAlbumSize.
        /// </summary>
        int _maxAlbumSize = 200000000;

        /// <summary>
        /// Set when a cover is first shown from album pages, and on every album pick in
        /// SetPagesBasedOnMode.
        /// </summary>
        Page _lastAlbumPage;
        SBPixAlbumTrigger _albumTrigger = new SBPixAlbumTrigger();
        Size _newPictureSize;
        /// <summary>
        /// Holds Clone results rather than the copied elements themselves; CreatePasteElements also
        /// shifts these stored clones on every paste.
        /// </summary>
        Element[] _copyElements;

        CoverModeType _CoverMode;
        public CoverModeType CoverMode
        {
            get { return _CoverMode; }
            set
            {
                _CoverMode = value;
            }
        }

        public EditModel()
        {
            // The collections must exist before anything else, because every other member reads
            // them.
            InitAlbumStore();
            NewPictureSize = new Size(
                ElementConfig.DefaultPictureWidth,
                ElementConfig.DefaultPictureHeight);

            _CoverMode = CoverModeType.Disk;
            // The ref arguments go in holding the field defaults, so a value RegData does not
            // write leaves that default in place.
            RegData rd = new RegData();
            rd.ReadInt("MaxPages", ref _maxNumPages);
            rd.ReadInt("MaxAlbumSize", ref _maxAlbumSize);
        }

        public void OnRefresh()
        {
            // The album collection is handed this model; the following OnAlbumRefresh call has no
            // body.
            _albumCollection.OnRefresh(this);
            OnAlbumRefresh();
        }

        /// <summary>
        /// Each read returns new clones, each offset by 10,10 from the stored ones. For example, a
        /// copy at (0,0) pastes first at (10,10), then at (20,20). Before anything is copied, a
        /// read returns null. A null value on set fails in CloneElements, which reads Length.
        /// </summary>
        public Element [] CopyElements
        {
            get
            {
                return CreatePasteElements(_copyElements);
            }
            set
            {
                _copyElements = CloneElements(value);
            }
        }

        Element[] CloneElements(Element[] elms)
        {
            Element[] ret = new Element[elms.Length];
            int i = 0;
            foreach (Element elm in elms)
            {
                ret[i++] = elm.Clone();
            }
            return ret;
        }
        Element[] CreatePasteElements(Element[] elms)
        {
            Element[] ret = null;

            if (elms != null)
            {
                ret = new Element[elms.Length];
                int i = 0;
                foreach (Element elm in elms)
                {
                    Element newElm = elm.Clone();

                    PointF p = newElm.LocationF;
                    p.X += 10;
                    p.Y += 10;
                    newElm.LocationF = p;
                    // Moving the stored clone too makes the next paste start from this spot, so
                    // repeated pastes cascade instead of stacking.
                    elm.LocationF = p;
                    ret[i++] = newElm;
                }
            }
            return ret;
        }

        /// <summary>
        /// Only IFileRef elements whose file the album does not yet hold count toward the limit,
        /// and reaching the limit exactly is allowed. For example, a size of 199,000,000 plus a
        /// 2,000,000 file gives 201,000,000, which is over 200,000,000, so it returns false.
        /// </summary>
        public bool OkToAddElement(Element elm)
        {
            bool ok = true;
            if (elm is IFileRef)
            {
                IFileRef fileRefElm = elm as IFileRef;
                if (SelectedAlbum.IsNewAlbumItem(fileRefElm.FileName))
                {
                    if ((SelectedAlbum.GetSize() + fileRefElm.FileSize) > _maxAlbumSize)
                    {
                        ok = false;
                    }
                }
            }
            return ok;
        }

        public void AddElement(Element elm)
        {
            // Added through the element collection, whose InsertItem also puts the element into
            // the picked page's picture because it is not loading.
            _elementCollection.Add(elm);
            SelectedAlbum.AddReference(elm);
            OnAddElement(elm);
            OnPictureChange();
        }

        /// <summary>
        /// Only raises the add-new event and marks the picture dirty; it does not add the element
        /// to any collection or album.
        /// </summary>
        public void AddNewElement(Element elm)
        {
            OnAddNewElement(elm);
        }


        public void RemoveElements(Element [] elms)
        {
            if (elms == null)
                throw new ArgumentNullException("elms");

            // Each element leaves the picture, the album's references, the element list and the
            // selection. After the loop, one delete event carries the whole array.
            foreach (Element elm in elms)
            {
                CurrentPix.Remove(elm);
                SelectedAlbum.RemoveReference(elm);
                _elementCollection.Remove(elm);
                _elmSelectedList.Remove(elm);
            }
            OnRemoveElements(elms);
            OnPictureChange();
        }

        public void AddElements (Element [] elms)
        {
            if (elms == null)
                throw new ArgumentNullException("elms");

            foreach (Element elm in elms)
            {
                // Going through AddElement raises one add event per element, not one for the
                // batch.
                AddElement(elm);
            }
        }
        public Element[] SelectedElements
        {
            get
            {
                // Returns a copy, so changing the array leaves the selection unchanged.
                return _elmSelectedList.ToArray();
            }
            set
            {
                // A null value is ignored here; SelectElements itself would clear the list and
                // then throw from AddRange on null.
                if (value == null)
                    return;
                SelectElements(value);
            }
        }

        public void SelectElements(Element[] elms)
        {
            _elmSelectedList.Clear();
            _elmSelectedList.AddRange(elms);
            OnSelectElementsChange(elms);
        }

        void ClearSelectedElements()
        {
            // Unlike SelectElements, this raises no selection event.
            _elmSelectedList.Clear();
        }

        public void MoveElementToFront(Element elm)
        {
            // Each of the four ordering methods follows the same steps: reorder in the picture,
            // raise OnChangeElementOrder with the direction, then mark the picture dirty.
            CurrentPix.MoveToFront(elm);
            ElmEventArgs args = new ElmEventArgs(elm, ElmTrigger.ElementOrder.FRONT);
            ElementTrigger.OnChangeElementOrder(args);
            OnPictureChange();
        }

        public void MoveElementToBack(Element elm)
        {
            CurrentPix.MoveToBack(elm);
            ElmEventArgs args = new ElmEventArgs(elm, ElmTrigger.ElementOrder.BACK);
            ElementTrigger.OnChangeElementOrder(args);
            OnPictureChange();
        }

        public void MoveElementForward(Element elm)
        {
            // UP means one step toward the front, as opposed to FRONT, which moves all the way.
            CurrentPix.MoveForeward(elm);
            ElmEventArgs args = new ElmEventArgs(elm, ElmTrigger.ElementOrder.UP);
            ElementTrigger.OnChangeElementOrder(args);
            OnPictureChange();
        }

        public void MoveElementBackward(Element elm)
        {
            CurrentPix.MoveBackward(elm);
            ElmEventArgs args = new ElmEventArgs(elm, ElmTrigger.ElementOrder.DOWN);
            ElementTrigger.OnChangeElementOrder(args);
            OnPictureChange();
        }

        public void MoveElement (object sender, Element elm, PointF newLocation)
        {
            // The old location is captured before it is overwritten so the moved event can carry
            // both positions; sender is passed through to listeners.
            PointF curLocation = elm.LocationF;
            elm.LocationF = newLocation;
            ElementTrigger.OnElementMoved(sender, new ElmEventArgs(elm, curLocation));
            OnPictureChange();
        }

        public void RotateElement(Element elm, float theta)
        {
            if (elm == null)
                throw new ArgumentNullException("elm");

            // theta replaces the current rotation rather than adding to it.
            elm.Rotation = theta;
            _elmTrigger.OnChangeElemenRotation(new ElmEventArgs(elm));
            OnPictureChange();
        }

        public void RotateElementAroundCenter(Element elm, float theta)
        {
            RectangleF rect = new RectangleF(elm.LocationF, elm.SizeF);
            PointF cent = PUtil.CenterOfRectangle(rect);
            // The rotation itself, its event and the dirty mark all come from RotateElement.
            RotateElement(elm, theta);
            RectangleF newRect = new RectangleF(elm.LocationF, elm.SizeF);
            PointF newCent = PUtil.CenterOfRectangle(rect);
        }


        public void MirrorElement(Element elm, MirrorType mirror)
        {
            IMirrorable mirrorable = elm as IMirrorable;
            // Elements that are not IMirrorable are left unchanged, with no event;
            // OnElementsPropertyChange handles the dirty mark for mirrored ones.
            if (mirrorable != null)
            {
                mirrorable.Mirror(mirror);
                OnElementsPropertyChange(new [] { elm });
            }
        }

        public void AddToHolder(Element elmToAdd, Element elmHolder)
        {
            // elmHolder must implement IElmHolder, or holder is null and the call below throws.
            // The property event names the holder, not the added element.
            IElmHolder holder = elmHolder as IElmHolder;
            holder.AddElement(elmToAdd);
            OnElementsPropertyChange(new Element[] { elmHolder });
            OnPictureChange();
        }

        public void ResizeElement(Element elm, RectangleF rect)
        {
            if (elm == null)
                throw new ArgumentNullException("elm");

            // rect gives the new top-left corner as well as the size.
            elm.SizeF = new SizeF(rect.Width, rect.Height);
            elm.LocationF = new PointF(rect.X, rect.Y);
            OnResizeElement(elm);
            OnPictureChange();
        }

        public void ChangeDieCutColor(Element elm, Color newColor)
        {
            ElmImage elmImage = elm as ElmImage;
            // elm must be an ElmImage; an image that is not a Bitmap throws
            // InvalidOperationException before any colour is changed.
            Bitmap dieImage = elmImage.Image as Bitmap;
            if (dieImage == null)
            {
                throw new InvalidOperationException("DieCut image must be bitmap");
            }
            ColorTools.ReplaceColor(ref dieImage, newColor);

            OnElementsPropertyChange(new Element[] { elmImage });
        }

        public void ChangeTextProperty(ElmText elmText, String text, Font font, Color color, StringAlignment align)
        {
            // All four properties are set before one modify event, so listeners see the finished
            // state.
            elmText.Text = text;
            elmText.ForeColor = color;
            elmText.Font = font;
            elmText.Alignment = align;

            OnElementsPropertyChange(new Element[] { elmText });
        }

        public ElmAudio GetAudioElement()
        {
            ElmAudio audio = null;
            // Returns the first ElmAudio in element-list order, or null when the picked page has
            // none.
            foreach (Element elm in _elementCollection)
            {
                audio = elm as ElmAudio;
                if (audio != null)
                    break;
            }
            return audio;
        }

        public ElmTrigger ElementTrigger 
        {
            get { return _elmTrigger; }
        }

        /// <summary>
        /// These On helpers raise their ElmTrigger event and then mark the picture dirty.
        /// OnSelectElementsChange is the exception: it skips the dirty mark, so a selection alone
        /// never dirties a page.
        /// </summary>
        public void OnAddNewElement(Element elm)
        {
            _elmTrigger.OnAddNewElement(elm);
            OnPictureChange();
        }

        public void OnAddElement(Element elm)
        {
            _elmTrigger.OnAddElement(elm);
            OnPictureChange();
        }

        public void OnRemoveElements(Element[] elms)
        {
            _elmTrigger.OnDelElements(elms);
            OnPictureChange();
        }

        public void OnSelectElementsChange(Element[] elms)
        {
            _elmTrigger.OnSelectElementsChange(elms);
        }

        public void OnElementsPropertyChange(Element[] elms)
        {
            _elmTrigger.OnModifyElements(elms);
            OnPictureChange();
        }

        public void OnResizeElement(Element elm)
        {
            _elmTrigger.OnResizeElement(elm);
            OnPictureChange();
        }

        public void SavePage()
        {
            _pageCollection.SaveChanges();
        }

        public void CopyPage(int pageIndex)
        {
            _pageCollection.CopyCurrentPage(pageIndex);
        }
        
        public void PastePage(int newPageIndex)
        {
            _pageCollection.PastePage(newPageIndex);
        }

        public void ReorderPages(int startPage, int newIndex, int numPages)
        {
            _pageCollection.ReorderPages(startPage, newIndex, numPages);
        }

        public Size NewPictureSize
        {
            get { return _newPictureSize; }
            set { _newPictureSize = value; }
        }

        public bool OkToAddPage()
        {
            // For example, with the default limit of 200, a 199-page album may grow, but at 200
            // pages 201 > 200 and this returns false.
            bool ret = true;

            if (PageCollection.Count + 1 > _maxNumPages)
            {
                ret = false;
            }
            return ret;
        }

        #region Albums & Pictures
        public PickTrigger<SBPixAlbum> AlbumCollectionTrigger
        {
            get { return _albumCollection.Trigger; }
        }

        public void OnAlbumStoreRefresh()
        {
            OnAlbumRefresh();
        }

        public SBPixAlbumTrigger AlbumTrigger
        {
            get { return _albumTrigger; }
        }

        public PickTrigger<Page> PageCollectionTrigger
        {
            get { return _pageCollection.Trigger; }
        }

        void OnAlbumRefresh()
        {
        }

        public IEnumerable<SBPixAlbum> Albums
        {
            get { return _albumCollection; }
        }

        public SBPixAlbum SelectedAlbum
        {
            get { return _albumCollection.Pick; }
            // A null value is ignored. After a pick, SetPagesBasedOnMode reapplies any shown cover
            // to the new album.
            set { if (value != null) 
                {
                  _albumCollection.Pick = value;
                    SetPagesBasedOnMode();
                }
            }
        }

        public int AlbumCount
        {
            get { return _albumCollection.Count; }
        }

        public SBPixAlbum AddNewAlbum(string name)
        {
            SBPixAlbum newAlbum = new SBPixAlbum(name);
            // No data-layer album exists yet, so null is passed; SaveAsAlbum passes the one it
            // creates.
            _albumCollection.AddAlbum(newAlbum, null);
            return newAlbum;
        }

        public SBPixAlbum SaveAsAlbum(SBPixAlbum albumToClone, string name)
        {
            ElmDataModel dm = Elm.DataLayer.ElmDataModel.GetInstance();
            // The copy is made in the data layer by the source album's Id, and the new in-memory
            // album is built from that copy's info blob.
            DLAlbum dlNewAlbum = dm.CloneAlbum(name, albumToClone.Id);
            SBPixAlbum newAlbum = new SBPixAlbum(name, dlNewAlbum.AlbumInfoBlob);
            _albumCollection.AddAlbum(newAlbum, dlNewAlbum);
            return newAlbum;
        }

        /// <summary>
        /// Appends an album that ImportAlbum has already added to the album store, so the album
        /// list keeps the store's order.
        /// </summary>
        public SBPixAlbum AddImportedAlbum(DLAlbum dlAlbum)
        {
            SBPixAlbum newAlbum = new SBPixAlbum(dlAlbum.Name, dlAlbum.AlbumInfoBlob);
            // Copying the stored Id ties this entry to the album already in the store.
            newAlbum.Id = dlAlbum.Id;
            _albumCollection.Add(newAlbum);
            return newAlbum;
        }

        public bool IsDefaultAlbum()
        {
            bool ret = false;

            // Exact, case-sensitive match; a picked album is required, since Pick.Name is read
            // directly.
            if (_albumCollection.Pick.Name == "untitled")
                ret = true;

            return ret;
        }

        public void SaveAlbum()
        {
            // The current page is saved first so its edits are part of the album save.
            SavePage();
            _albumCollection.Save();
            OnAlbumStoreRefresh();
        }

        public void RenameAlbum(string name)
        {
            // The page is saved before the album so the rename is stored together with the latest
            // page edits.
            SavePage();
            _albumCollection.Pick.Name = name;
            _albumCollection.Save();
            SelectedAlbumPageIndex = SelectedAlbumPageIndex;
        }

        public void DeleteAlbum(SBPixAlbum album)
        {
            _albumCollection.Remove(album);
        }

        public void DeleteAlbum()
        {
            _albumCollection.Remove(SelectedAlbum);
        }

        public int GetAlbumPercentFull()
        {
            // Float division avoids integer truncation to zero. For example, 150,000,000 /
            // 200,000,000 = 0.75, giving 75; fractions are cut off by the int cast.
            float percent = SelectedAlbum.GetSize() / (float)_maxAlbumSize;
            percent *= 100;
            return (int)percent;
        }

        public int GetAlbumSize()
        {
            return (int)SelectedAlbum.GetSize();
        }
        
        public int SelectedAlbumIndex
        {
            get { return _albumCollection.PickIndex; }
            set { _albumCollection.PickIndex = value; }
        }

        public void SetInitialAlbum(string lastAlbumName)
        {
            // albumIndex stays 0 unless FindAlbumByName writes it, so the first album is the
            // fallback pick.
            int albumIndex = 0;
            _albumCollection.FindAlbumByName(lastAlbumName, ref albumIndex);
            SelectedAlbumIndex = albumIndex;
        }
        #endregion
        #region Initialize album store
        public void InitAlbumStore()
        {
            _albumCollection = new EditAlbumCollection();
            // Order matters: the page collection is built on the album collection, and the element
            // collection on the page collection. This model's page handler is registered before
            // the element collection's own handler.
            _pageCollection = new EditPageCollection(_albumCollection);
            _pageCollection.Trigger.PickChange += new PickTrigger<Page>.PickChangeHandler(Trigger_PickChange);
            _elementCollection = new EditElementCollection(_pageCollection);
            _elementCollection.Trigger.PickChange += new PickTrigger<Element>.PickChangeHandler(Trigger_PickChange);
        }

        void Trigger_PickChange(object sender, PickArgs<Element> args)
        {
        }

        /// <summary>
        /// With a page picked, this raises an album refresh carrying the page list, picked index,
        /// picked page and its picture; with no page picked, it does nothing.
        /// </summary>
        void Trigger_PickChange(object sender, PickArgs<Page> args)
        {
            if (_pageCollection.Pick != null)
            {
                SBPix pic = _pageCollection.Pick.Picture;
                SBPixAlbumRefreshArgs refreshArgs =
                    new SBPixAlbumRefreshArgs(AlbumPages, SelectedAlbumPageIndex, SelectedAlbumPage,  pic);
                _albumTrigger.OnRefresh(refreshArgs);
            }
        }


        #endregion
        #region Pages
        public IEnumerable<Page> AlbumPages
        {
            get { return _pageCollection; }
        }

        public EditPageCollection PageCollection
        {
            get { return _pageCollection; }
        }

        public Page SelectedAlbumPage
        {
            get { return _pageCollection.Pick; }
            set { _pageCollection.Pick = value; }
        }

        public int SelectedAlbumPageIndex
        {
            get { return _pageCollection.PickIndex; }
            set { _pageCollection.PickIndex = value; }
        }

        public void NextPage()
        {
            // Changes are saved even on the last page. The selection is cleared only when the
            // index actually moves.
            _pageCollection.SaveChanges();
            if (_pageCollection.PickIndex < _pageCollection.Count - 1)
            {
                ClearSelectedElements();

                _pageCollection.PickIndex++;
            }
       }

        public void PrevPage()
        {
            _pageCollection.SaveChanges();
            if (_pageCollection.PickIndex > 0)
            {
                ClearSelectedElements();
                _pageCollection.PickIndex--;
            }
        }

        public void SetPageByIndex(int pageIndex)
        {
            // Only the upper bound is checked; a negative index is passed straight to the page
            // collection.
            if (pageIndex < _pageCollection.Count)
            {
                _pageCollection.PickIndex = pageIndex;
            }
        }

        public Page AddNewPageToAlbum(int newPageIndex, SBPix picture)
        {
            // A negative index means insert after the picked page; for example, PickIndex 3 and -1
            // give 4.
            if (newPageIndex < 0)
            {
                newPageIndex = _pageCollection.PickIndex + 1;
            }
            return _pageCollection.AddNewPage(newPageIndex, picture);
        }

        public void DeletePage()
        {
            // After deletion the pick goes back to the first page.
            _pageCollection.Remove(SelectedAlbumPage);
            _pageCollection.PickIndex = 0;
        }

        public void DeletePage(int pageIndex)
        {
            _pageCollection.RemoveAt(pageIndex);
            _pageCollection.PickIndex = 0;
        }

        public Page AddCoverPage(SBPix picture, string name)
        {
            return _pageCollection.AddCoverPage(picture, name);
        }

        SBPix CurrentPix
        {
            // Requires a picked page; every element edit reaches the picture through here.
            get { return _pageCollection.Pick.Picture; }
        }

        void OnPictureChange()
        {
            CurrentPix.Dirty = true;
        }

        public void SetDVDCoverPage()
        {
            // Leaving album pages records the page to come back to. When a cover is already shown,
            // the cover is only switched if the mode differs.
            _pageCollection.SaveChanges();

            if (_editingAlbumPage)
            { 
                _lastAlbumPage = SelectedAlbumPage;
                _pageCollection.SetCaseCover();
                _CoverMode = CoverModeType.Cover;
                _editingAlbumPage = false;
                return;
            }

            if (_CoverMode != CoverModeType.Cover)
            {
                _CoverMode = CoverModeType.Cover;
                _pageCollection.SetCaseCover();
            }
        }

        public void SetDVDDiskPage()
        {
            // Mirrors SetDVDCoverPage for the disc cover, saving again before switching from the
            // case cover.
            _pageCollection.SaveChanges();
            if (_editingAlbumPage)
            {
                _lastAlbumPage = SelectedAlbumPage;
                _pageCollection.SetDiskCover();
                _CoverMode = CoverModeType.Disk;
                _editingAlbumPage = false;
                return;
            }
            if (_CoverMode != CoverModeType.Disk)
            {
                _pageCollection.SaveChanges();
                _CoverMode = CoverModeType.Disk;
                _pageCollection.SetDiskCover();
            }
        }

        public void EditAlbumPages()
        {
            // Returns to the page remembered when a cover was first shown; on album pages only the
            // save happens.
            _pageCollection.SaveChanges();
            if (_editingAlbumPage == false)
            {
                SelectedAlbumPage = _lastAlbumPage;
                _editingAlbumPage = true;
            }
        }

        public void SetPagesBasedOnMode()
        {
            // The picked page is recorded even in album mode. When a cover is shown, the matching
            // cover is set again for the newly picked album.
            _lastAlbumPage = _pageCollection.Pick;

            if (_editingAlbumPage)
                return;

            if (_CoverMode == CoverModeType.Cover)
            {
                _pageCollection.SetCaseCover();
            }
            else
            {
                _pageCollection.SetDiskCover();
            }
        }
        #endregion
    }
}
