using System;
using Elm.Utility;
using System.Data.SQLite;

namespace Elm.DataLayer
{
    /// <summary>
    /// Table access for ALBUMS; SaveAlbum writes the album and its pages in one transaction.
    /// </summary>
    public class DbAlbums : DbIfObject
    {
        public DbAlbums()
            : base("ALBUMS")
        {
        }

        /// <summary>
        /// Create a new database entry for an Album
        /// </summary>
        /// <param name="album"></param>
        public void Insert(DLAlbum album)
        {
            album.Id = NextId;
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 2,
                "INSERT INTO ALBUMS  (albumId,name) VALUES (?,?)");
            cmd.AddParam(album.Id);
            cmd.AddParam(album.Name);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// This just writes the Album record.  It does not
        /// update pages
        /// </summary>
        /// <param name="album"></param>
        public void Update(DLAlbum album)
        {
            // A zero count with three parameters created by hand, so the blob is bound as binary.
            // The order must match the placeholders: name, info, id.
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 0, "UPDATE ALBUMS SET name = ?, AlbumInfo = ? WHERE albumId=?");
            cmd.CreateParam(); // text
            cmd.CreateBinaryParam(); // binary
            cmd.CreateParam();  // int
            cmd.AddParam(album.Name);
            // AlbumInfoBlob must be set before Update is called, since its Length is read here.
            cmd.AddParam(album.AlbumInfoBlob,album.AlbumInfoBlob.Length);
            cmd.AddParam(album.Id);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Delete album including pages and image data associated with the
        /// pages.
        /// </summary>
        /// <param name="album"></param>
        public void Delete(DLAlbum album)
        {
            // Page image data is deleted before the page rows, because the page data ids are read
            // from the in memory pages, not the database.
            DbPageData pd = new DbPageData();
            foreach (DLAlbumPage page in album.Pages)
            {
                pd.Delete(page.PageDataId);
            }
            foreach (DLAlbumPage page in album.CoverPages)
            {
                pd.Delete(page.PageDataId);
            }
            
            DbAlbumPages pages = new DbAlbumPages();
            pages.Delete(album.Id);

            SQLiteCommand cmd = new SQLiteCommand(_dbConn);
            // Album id is an int, so this text can only hold a number.
            cmd.CommandText = "DELETE from ALBUMS WHERE albumId =" + album.Id.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Read all Albums.
        /// </summary>
        /// <param name="albumList"></param>
        public void Read(DLAlbumList albumList)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select albumId ,name, albuminfo from albums";
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int id = reader.GetInt32(0);
                String name = reader.GetString(1);
                byte[] blob = null;
                DLAlbum album = new DLAlbum(id, name);
                album.Status = DLStatus.DLCurrent;
                albumList.AddItem(album, id);

                // AlbumInfo can be null in the table; the blob is then left unset on the album.
                if (reader.IsDBNull(2) == false)
                {
                    int blobSize = (int)reader.GetBytes(2, 0, null, 0, 0);
                    blob = new byte[blobSize];
                    reader.GetBytes(2, 0, blob, 0, blobSize);
                    album.AlbumInfoBlob = blob;
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Save an album to a transaction.  This will save album
        /// record and insert or delete any associated pages.  Pages
        /// in an album do not have a status in DLL, instead their
        /// status is determined by presence or abscence of pages
        /// in the album.  
        /// 
        /// Pages starts with the database and a list of pages
        /// through out the session.  When the user deletes a page
        /// the page is marked as deleted (set aside), but kept in the list
        /// During a save, when the page is not in the database is added
        /// When the page is not in the Album but in the database, it is
        /// deleted.
        /// </summary>
        /// <param name="album"></param>
        public void SaveAlbum(DLAlbum album)
        {
            EventTimer timer = new EventTimer();
            DBConnection connection = DBConnection.GetInstance();
            // The album row and both page lists commit together, or are rolled back together.
            connection.StartTransaction();
            try
            {
                bool deleted = album.Status == DLStatus.DLDelete;
                switch (album.Status)
                {
                    case DLStatus.DLNew:
                        Insert(album);
                        break;
                    case DLStatus.DLDelete:
                        Delete(album);
                        break;
                    case DLStatus.DLUpdated:
                        Update(album);
                        break;
                }
                // Pages are saved after the status switch so a new album already has its id; the
                // page rows of a deleted album went with it and are not saved again.
                album.Status = DLStatus.DLCurrent;
                DbAlbumPages pages = new DbAlbumPages();
                // Pages and cover pages are saved separately but under the same album id.
                if (!deleted)
                {
                    pages.Save(album.Pages, album.Id);
                    pages.Save(album.CoverPages, album.Id);
                }
                connection.Commit();
            }
            catch
            {
                connection.Rollback();
                throw;
            }
            timer.LogTime("Album Save :");
        }

        public void UpdateDataBase(DLAlbumList albumList)
        {
            foreach (DLAlbum album in albumList)
            {
                SaveAlbum(album);
            }
        }

    }
}
