/*
 * A serializable album page record that holds a page number, a storage id, and page and thumbnail
 * image bytes with their sizes. The bytes are read lazily through DbPageData the first time each
 * getter finds its buffer null. FlushPage drops the cached page bytes so that the next read
 * reloads them. Clone builds a new-status copy whose buffers are independent arrays.
 */
using System;

namespace Elm.DataLayer {

    [Serializable()]
    public class DLAlbumPage : DLType {

        private int     _pageNum;
        /// <summary>
        /// Key passed to DbPageData for both the page read and the thumbnail read.
        /// </summary>
        private int     _pageDataId = 0;
        /// <summary>
        /// Null means not loaded yet, so the PageData getter fetches it on demand.
        /// </summary>
        private byte[]  _pageData = null;
        private int     _pageDataSize = 0;
        private byte[]  _thumbData = null;
        private int     _thumbDataSize = 0;
        private bool    _pageDataDirty = false;

        #region constructors

    public DLAlbumPage( int id, string name) : base(id, name) { }

    public DLAlbumPage() : base(0, "") { _pageDataDirty = false; }

        #endregion

        #region setters/getters
        //
        // PageNumber
        //
        public int PageNumber {
            get { return _pageNum; }

            set {
                _pageNum = value;
            }
        }
        //
        // PageDataId
        //
        public int PageDataId {
            get { return _pageDataId; }

            set {
                _pageDataId = value;
            }
        }
        //
        // PageDataDirty
        //
        public bool PageDataDirty {
            get { return _pageDataDirty; }

            set {
                _pageDataDirty = value;
            }
        }
        //
        // PageData
        //
        public byte[] PageData {
            get {
                // Only a null buffer triggers a read, and the out argument overwrites
                // _pageDataSize. If the reader returns null, every access reads again.
                if (_pageData == null) {
                    DbPageData pageHelper = new DbPageData();
                    _pageData = pageHelper.ReadPageData(_pageDataId, out _pageDataSize);
                }
                return _pageData;
            }

            set {
                _pageData = value;
            }
        }
        //
        // ThumbData
        //
        public byte[] ThumbData {
            get {
                if (_thumbData == null) {
                    DbPageData pageHelper = new DbPageData();
                    // Same lazy read as PageData, keyed by the same id, filling _thumbDataSize.
                    _thumbData = pageHelper.ReadThumbData(_pageDataId, out _thumbDataSize);
                }
                return _thumbData;
            }

            set {
                _thumbData = value;
            }
        }
        //
        // FlushPage
        //
        public void FlushPage() {
            // Only the page buffer is dropped; the cached thumbnail stays.
            _pageData = null;
            _pageDataSize = 0;
            return;
        }

        //
        // PageDataSize
        //
        public int PageDataSize {
            get { return _pageDataSize; }

            set { _pageDataSize = value; }
        }
        //
        // ThumbDataSize
        //
        public int ThumbDataSize {
            get { return _thumbDataSize; }

            set { _thumbDataSize = value; }
        }

        #endregion

    //
    // Clone()
    //
    public DLAlbumPage Clone() {

      // The copy starts with status DLNew, and its PageDataId is left at 0.
      DLAlbumPage newPage = new DLAlbumPage();
      newPage.Status = DLStatus.DLNew;
      newPage.PageNumber = this.PageNumber;
      newPage.PageDataSize = this.PageDataSize;
      // Reading this.PageData may load from storage first. The copy gets its own array, so later
      // edits to one page don't reach the other.
      newPage.PageData = CopyByteBuffer(this.PageData);
      newPage.Name = this.Name;
      newPage.ThumbDataSize = this.ThumbDataSize;
      newPage.ThumbData = CopyByteBuffer(this.ThumbData);
      return newPage;

    }


    private byte[] CopyByteBuffer(byte[] byteBuffer) {
      // A page without a thumbnail has a null buffer, and so has its copy.
      if (byteBuffer == null) {
        return null;
      }
      byte[] newBuffer = new byte[byteBuffer.Length];
      // For byte arrays, BlockCopy offsets and counts equal element indices.
      Buffer.BlockCopy(byteBuffer, 0, newBuffer, 0, byteBuffer.Length);
      return newBuffer;
    }

  }
}
