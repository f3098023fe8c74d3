/*
 * Represents an album as a group of pages with two extra cover pages and an AlbumInfo that tracks
 * the media files its elements reference. The AlbumInfo can be restored from a byte blob at
 * construction and written back with GetAlbumInfoBlob. The reference methods pass elements that
 * implement IFileRef to it by file name and size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace Elm
{
    [Serializable]
    public class SBPixAlbum : SBPixGroup
    {
        Page _DVDCoverPage;
        Page _caseCoverPage;
        AlbumInfo _albumInfo;

        #region Constructors

        public SBPixAlbum(string name) : base (name)
        {
            _albumInfo = new AlbumInfo();
        }

        /// <summary>
        /// A null blob starts an empty AlbumInfo; any other blob must deserialize to an AlbumInfo,
        /// because Convert casts the result.
        /// </summary>
        public SBPixAlbum(string name, byte[] albumInfoBlob) : base (name)
        {            
            if (albumInfoBlob != null)
            {
                _albumInfo = Convert(albumInfoBlob);
            }
            else
            {
                _albumInfo = new AlbumInfo();
            }            
        }

        #endregion

        #region Public Properties

        public Page DVDCoverPage
        {
            set { _DVDCoverPage = value; }
            get { return _DVDCoverPage; }
        }

        public Page CaseCoverPage
        {
            set { _caseCoverPage = value; }
            get { return _caseCoverPage; }
        }

        #endregion

        #region Serializable Methods
        /// <summary>
        /// AlbumInfo computes the size from the current page count.
        /// </summary>
        public float GetSize()
        {
            return _albumInfo.GetAlbumSize(PageCount);
        }

        /// <summary>
        /// Elements that do not implement IFileRef are ignored.
        /// </summary>
        public void AddReference(Elm.Draw.Element elm)
        {
            if (elm is Elm.Draw.IFileRef)
            {
                Elm.Draw.IFileRef fileRef = elm as Elm.Draw.IFileRef;

                _albumInfo.AddReference(fileRef.FileName, fileRef.FileSize);
            }
        }

        public bool IsNewAlbumItem(string name)
        {
            return _albumInfo.IsNewAlbumItem(name);
        }

        /// <summary>
        /// Like AddReference, this skips elements without IFileRef.
        /// </summary>
        public void RemoveReference(Elm.Draw.Element elm)
        {
            if (elm is Elm.Draw.IFileRef)
            {
                Elm.Draw.IFileRef fileRef = elm as Elm.Draw.IFileRef;

                _albumInfo.RemoveReference(fileRef.FileName, fileRef.FileSize);
            }
        }

        #endregion

        // Called after SessionMgr has uploded new media, if needed.
        public void FlushPages()
        {
        }

        /// <summary>
        /// Produces the blob format that the two-argument constructor reads back.
        /// </summary>
        public byte[] GetAlbumInfoBlob()
        {
            int size; // Unused
            return Serialize.ToByteArray(this._albumInfo, out size);
        }

        private AlbumInfo Convert(byte[] albumInfoBlob)
        {
            return (AlbumInfo)Serialize.FromByteArray(albumInfoBlob);
        }

        /// <summary>
        /// Copies the Pix sequence into a new list on each read just to count it.
        /// </summary>
        public int PageCount
        {
            get
            {
                List<Page> pages = new List<Page>(this.Pix);
                return pages.Count;
            }
        }

        /// <summary>
        /// Both cover pages must be set before calling, since their pictures are read directly.
        /// Cover problems are logged as messages, not thrown.
        /// </summary>
        public void Validate(IErrorLog errLog)
        {
            Trace.WriteLine("Validating Album");

            _albumInfo.ValidateReferences(errLog);

            // Check for empty cover pages.
            // At least the text box should always exist.
            if (_DVDCoverPage.Picture.ElementCount <= 1)
                errLog.AddErrorMessage("No Disk cover created.");

            if (_caseCoverPage.Picture.ElementCount <= 1)
                errLog.AddErrorMessage("No DVD Cover page created.");

            Trace.WriteLine("Album Validation Complete");
        }

        #region User Defined Serialization

        /// <summary>
        /// This gets called after the object has been deserialized
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
        }

        #endregion

    }
}
