using System;
using System.Drawing;
using System.IO;
using Elm.DataLayer;

namespace Elm
{
    /// <summary>
    /// One album page: its stored form (DLPage) and the picture read from it when first needed.
    /// FlushPage hands a clean picture over to the garbage collector; while a canvas still shows
    /// it, the same picture comes back on the next read, otherwise it is read from the page data
    /// again. A dirty picture, or one with no stored form, is kept.
    /// </summary>
    public class Page : Pix
    {
        private SBPix _picture;
        private WeakReference _flushedPicture;
        private DLAlbumPage _dlPage;
        private Image _thumbNail;
        private int _pageNumber;

        public Page(int id, string name)
            : base(id, name)
        {
        }

        public SBPix Picture
        {
            get
            {
                if (_picture == null && _flushedPicture != null)
                {
                    _picture = _flushedPicture.Target as SBPix;
                    _flushedPicture = null;
                }
                if (_picture == null && _dlPage != null)
                {
                    byte[] data = _dlPage.PageData;
                    if (data != null)
                    {
                        _picture = SBPixConverter.Convert(data);
                    }
                }
                return _picture;
            }
            set
            {
                _picture = value;
                _flushedPicture = null;
            }
        }

        public DLAlbumPage DLPage
        {
            get { return _dlPage; }
            set { _dlPage = value; }
        }

        /// <summary>
        /// The dirty flag of the loaded picture; a page whose picture is not loaded is clean.
        /// </summary>
        public bool Dirty
        {
            get { return _picture != null && _picture.Dirty; }
            set
            {
                if (_picture != null)
                {
                    _picture.Dirty = value;
                }
            }
        }

        /// <summary>
        /// Read from the stored thumbnail when first needed; set to null to drop it.
        /// </summary>
        public Image ThumbNailImage
        {
            get
            {
                if (_thumbNail == null && _dlPage != null)
                {
                    byte[] data = _dlPage.ThumbData;
                    if (data != null && data.Length > 0)
                    {
                        _thumbNail = Image.FromStream(new MemoryStream(data));
                    }
                }
                return _thumbNail;
            }
            set { _thumbNail = value; }
        }

        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        /// <summary>
        /// A page with its own copy of the picture and no stored form yet.
        /// </summary>
        public Page Clone()
        {
            Page page = new Page(this.Id, this.Name);
            int size;
            page.Picture = SBPixConverter.Convert(SBPixConverter.Convert(this.Picture, out size));
            page.PageNumber = this.PageNumber;
            return page;
        }

        public void FlushPage()
        {
            if (_picture != null && !_picture.Dirty && _dlPage != null)
            {
                _flushedPicture = new WeakReference(_picture);
                _picture = null;
            }
            if (_dlPage != null)
            {
                _dlPage.FlushPage();
            }
        }
    }
}
