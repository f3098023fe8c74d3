/*
 * Writes and reads the ITEMS table together with its imageData rows and the ItemsToSubs link rows.
 * UpdateItem dispatches on each item's status. A new item gets an id from NextId and, when it has
 * no image yet, an image row first. A deleted item loses its links, then its item row, then its
 * image row. Every item ends up DLCurrent. Read fills items with thumbnails, while ReadElementData
 * loads the full image bytes for one item. DbCategories.UpdateCategories calls UpdateItems inside
 * its transaction.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Elm.Utility;

namespace Elm.DataLayer
{
    /// <summary>
    /// Table access class for items.   It handles any
    /// updates, inserts and deletions of items that might happen.
    /// </summary>
    public class DbItems : DbIfObject
    {
        /// <summary>
        /// use a common command to save time
        /// </summary>
        private DbSqlCmd _sqlCmdInsert;

        public DbItems()
            : base("ITEMS")
        {
        }

        /// <summary>
        /// Insert an item, including image.
        /// </summary>
        /// <param name="item"></param>
        public void Insert(DLItem item)
        {
            // Ids come from NextId rather than from the database, so the row is written with an id
            // chosen here and kept on the item.
            item.Id = NextId;
            // ImageId 0 means the item has no image row yet. The id returned by DbImageData.Insert
            // is stored before the item row references it.
            if (item.ImageId == 0)
            {
                DbImageData imageData = new DbImageData();
                item.ImageId = imageData.Insert(item);
            }

            // The insert command is built once per DbItems instance and reused. Each call adds
            // three parameters in the order of the placeholders.
            if (_sqlCmdInsert == null)
            {
                _sqlCmdInsert = new DbSqlCmd(_dbConn, 3,
                    "INSERT INTO ITEMS (itemId,name,imageId) VALUES (?,?,?)");
            }
            _sqlCmdInsert.AddParam(item.Id);
            _sqlCmdInsert.AddParam(item.Name);
            _sqlCmdInsert.AddParam(item.ImageId);
            _sqlCmdInsert.ExecuteNonQuery();
        }

        public void Delete(DLItem item)
        {
            // Link rows go before the item row, and the image row goes last, found through
            // item.ImageId. A caller must supply both Id and ImageId, as DeleteByName does.
            DbSqlCmd deleteLinksCmd = new DbSqlCmd(_dbConn, 1, "Delete from ItemsToSubs where ItemId = ?");
            deleteLinksCmd.AddParam(item.Id);
            deleteLinksCmd.ExecuteNonQuery();
            DbSqlCmd deleteItemCmd = new DbSqlCmd(_dbConn, 1, "Delete from Items where ItemId = ?");
            deleteItemCmd.AddParam(item.Id);
            deleteItemCmd.ExecuteNonQuery();
            DbSqlCmd deleteImageCmd = new DbSqlCmd(_dbConn, 1, "Delete from ImageData where imageId = ?");
            deleteImageCmd.AddParam(item.ImageId);
            deleteImageCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Update, insert or delete one item.
        /// </summary>
        /// <param name="item"></param>
        public void UpdateItem(DLItem item)
        {
            // Only DLNew and DLDelete reach the database; DLUpdated and DLCurrent items are not
            // written, only marked current.
            switch (item.Status)
            {
                case DLStatus.DLNew:
                    Insert(item);
                    break;
                case DLStatus.DLDelete:
                    Delete(item);
                    break;
            }
            // This is set after the switch, so a failing insert or delete throws before the status
            // changes and the item keeps its pending status.
            item.Status = DLStatus.DLCurrent;
        }

        public void UpdateItems(DLItemList itemList)
        {
            foreach (DLItem item in itemList)
            {
                UpdateItem(item);
            }
        }

        public void UpdateItems(int subId, DLItemList itemList)
        {
            foreach (DLItem item in itemList)
            {
                UpdateItem(item);
            }
        }
        /// <summary>
        /// Load all items with ThumbNails.   This needs to be used
        /// carefully, because it could load many items.
        /// </summary>
        /// <param name="items"></param>
        public void Read(DLItemList items)
        {

            SQLiteCommand cmd = _dbConn.CreateCommand();
            // Inner join that matches each item to the imageData row whose imageId equals the
            // item's id; items without such a row are left out of the list.
            cmd.CommandText = 
                " select i.itemId, i.name, i.imageId, d.thumbNail " +
                " FROM items i, imageData d " + 
                " WHERE i.itemId = d.imageId";

            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                DLItem item = new DLItem();
                item.Id = reader.GetInt32(0);
                item.Name = reader.GetString(1);
                item.ImageId = reader.GetInt32(2);
                // GetBytes with a null buffer returns the blob length, which sizes the array
                // before the second call copies the bytes. For example, a 2048-byte thumbnail
                // gives size 2048 and then one copy of 2048 bytes.
                Int64 size = reader.GetBytes(3,0,null,0,0);
                item.ThumbNail = new byte[size];
                size = reader.GetBytes(3,0,item.ThumbNail,0,(int) size);
                items.AddItem(item, item.Id);
              
            }
            reader.Close();
        }

        /// <summary>
        /// Read in a single ImageData
        /// </summary>
        /// <param name="item"></param>
        public void ReadElementData(DLItem item)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            string command = "Select image from imageData where imageId = " + item.ImageId.ToString();
            cmd.CommandText = command;

            SQLiteDataReader reader = cmd.ExecuteReader();
            // Only the first row is read. If no imageData row matches, this method leaves
            // ElementData unset.
            if (reader.Read())
            {
              Int64 size = reader.GetBytes(0,0,null,0,0);
              item.ElementData = new byte[size];
              size = reader.GetBytes(0,0,item.ElementData,0,(int) size);
            }
            reader.Close();
        }

        public void DeleteByName(string name)
        {
            DLItem item = null;
            SQLiteCommand cmd = _dbConn.CreateCommand();
            // Only the first item with this name is deleted; no match leaves the database
            // unchanged.
            cmd.CommandText ="Select itemId, imageId from items where name = ?";
            SQLiteParameter param = new SQLiteParameter(DbType.String);
            cmd.Parameters.Add(param);
            param.Value = name;
            SQLiteDataReader reader = cmd.ExecuteReader();
            if(reader.Read())
            {
                item = new DLItem();
                item.Id   = reader.GetInt32(0);
                item.ImageId = reader.GetInt32(1);
            }
            reader.Close();
            if(item != null)
            {
                // Delete needs only Id and ImageId, the two columns read above.
                Delete(item);
            }
        }

    }
}
