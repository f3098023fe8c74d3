/*
 * Reads and writes SUBCATEGORIES rows and their links. Insert writes the subcategory row and then,
 * through DbSubToCat, a SUBSTOCATS row joining it to its category. UpdateSubCategory inserts only
 * DLNew subcategories and then marks each one current. InsertSubCategories, called from
 * DbCategories.UpdateCategories, links through DbItemsToSubs only those of a subcategory's items
 * that are also in newItemList. ReadSubCategory loads the items linked to one subcategory, with
 * their thumbnails.
 */
using System;
using System.Data.SQLite;
using Elm.Utility;

namespace Elm.DataLayer
{
    public class DbSubCategories : DbIfObject
    {
        public DbSubCategories() : base("SUBCATEGORIES") { }

        /// <summary>
        /// Insert a subcategory and the associated CategoryToSubIndex
        /// </summary>
        /// <param name="catId"></param>
        /// <param name="subCat"></param>
        public void Insert(int catId, DLSubCategory subCat)
        {
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 2, "INSERT INTO SUBCATEGORIES (subId,Name) VALUES (?,?)");
            // The id from NextId stays on subCat, so the link row below and later item links use
            // the same id.
            subCat.Id = NextId;
            cmd.AddParam(subCat.Id);
            cmd.AddParam(subCat.Name);
            cmd.ExecuteNonQuery();
            // A new DbSubToCat is made per call, so its cached insert command is built again for
            // each subcategory.
            DbSubToCat subToCat = new DbSubToCat();
            subToCat.Insert(catId, subCat.Id);
        }

        /// <summary>
        /// Read all subcategories
        /// </summary>
        /// <param name="subCats"></param>
        public void Read(DLSubCategoryList subCats)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select subId,name from subcategories";
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int id = reader.GetInt32(0);
                String subName = reader.GetString(1);
                // Category links are not set here; DbSubToCat.Read attaches subcategories to
                // categories by looking them up by id.
                DLSubCategory subCat = new DLSubCategory(subName, DLStatus.DLCurrent);
                subCat.Id = id;
                subCats.AddItem(subCat, id);

            }
            reader.Close();
        }

        /// <summary>
        /// Update a subcategory
        /// </summary>
        /// <param name="catId"></param>
        /// <param name="subCat"></param>
        public void UpdateSubCategory(int catId, DLSubCategory subCat)
        {
            DLStatus status = subCat.Status;
            if (status == DLStatus.DLNew)
            {
                Insert(catId,subCat);
            }
            subCat.Status = DLStatus.DLCurrent;
        }

        public void UpdateSubCategories(int catId, DLSubCategoryList subCategoryList)
        {
            foreach (DLSubCategory subCategory in subCategoryList)
            {
                DbItems dbItem = new DbItems();
                // UpdateSubCategory runs first so a new subcategory has its id before its items
                // are updated.
                UpdateSubCategory(catId,subCategory);
                dbItem.UpdateItems(subCategory.Id, subCategory.Items);
            }
        }

        /// <summary>
        /// Insert a new set of subcategories.  This is used
        /// when the authoring server updates the library database.
        /// The newItemList will contain all items that neeed to be 
        /// inserted into the database.  The items already in the db
        /// will no longer be in the sub.Items list.
        /// </summary>
        /// <param name="catId"></param>
        /// <param name="subCategoryList"></param>
        /// <param name="newItemList"></param>
        public void InsertSubCategories(int catId, DLSubCategoryList subCategoryList, DLItemList newItemList)
        {
            foreach (DLSubCategory subCategory in subCategoryList)
            {
                UpdateSubCategory(catId, subCategory);
                // Runs after UpdateSubCategory so subCategory.Id is already set for a new
                // subcategory.
                InsertSubToItems(subCategory.Id, subCategory.Items,newItemList); 
            }
        }

        public void ReadSubCategory(int subId, DLItemList list)
        {
            EventTimer timer = new EventTimer();
            SQLiteCommand cmd = _dbConn.CreateCommand();
            // Three-way join: the link rows for subId, each item's name, and the imageData row
            // whose imageId equals the item id; subId is written into the text as a number.
            cmd.CommandText = 
                " SELECT t.itemId, s.name, i.imageId ,i.thumbnail " +
                "  FROM items s, itemstosubs t, imagedata i " + 
                " WHERE t.itemId = i.imageId "  + 
                "   and s.itemId = t.itemId " + 
                " and t.subId = " + subId.ToString();
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                DLItem item = new DLItem();
                item.Id = reader.GetInt32(0);
                item.Name = reader.GetString(1);
                item.ImageId = reader.GetInt32(2);
                // The first GetBytes call returns the thumbnail length; the second copies that
                // many bytes into the new array.
                long size = reader.GetBytes(3, 0, null, 0, 0);
                item.ThumbNail = new byte[size];
                size = reader.GetBytes(3, 0, item.ThumbNail, 0, (int)size);
                list.AddItem(item, item.Id);

            }
            reader.Close();
            reader.Dispose();
            cmd.Dispose();
            // The logged time covers the query and the reading of every row.
            timer.LogTime("Load sub Category");
        }

        private void InsertSubToItems(int subId, DLItemList itemList,DLItemList newItemList)
        {
            DbItemsToSubs itemSubs = new DbItemsToSubs();
            foreach (DLItem item in itemList)
            {
                // newItemList.Contains decides membership, so only items in this update get
                // ItemsToSubs rows. For example, with items A and B and a newItemList holding only
                // B, one link is written, for B.
                if (newItemList.Contains(item))
                {
                    itemSubs.Insert(subId, item.Id);
                }
            }
        }
       
    }
}
