using System;
using System.Linq;
using System.Text;
using Elm.Utility;
using System.Data.SQLite;

namespace Elm.DataLayer
{
    /// <summary>
    /// Class supporting Category table access.
    /// 
    /// This is the top level category for the Coloring Page Library
    /// </summary>
    public class DbCategories : DbIfObject
    {
        public DbCategories()
            : base("CATEGORIES")
        {
        }

        /// <summary>
        /// Insert a new category
        /// </summary>
        /// <param name="category"></param>
        public void Insert(DLCategory category)
        {
            // The id comes from NextId, not from the database, so it is known before the row
            // exists and callers see it on the object right away.
            category.Id = NextId;
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 2, "INSERT INTO CATEGORIES (catId,Name) VALUES (?,?)");
            cmd.AddParam(category.Id);
            cmd.AddParam(category.Name);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Read all catagories from the database.
        /// </summary>
        /// <returns></returns>
        public void Read(DLCategoryList catList)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select catId,name from categories";
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int id = reader.GetInt32(0);
                String catName = reader.GetString(1);
                DLCategory category = new DLCategory();
                category.Id = id;
                category.Name = catName;
                // Categories are keyed by their database id, so the subcategory association read
                // can find them with FindItem.
                catList.AddItem(category, id);
            }
            reader.Close();
        }

        /// <summary>
        /// Save a new category
        /// </summary>
        /// <param name="category"></param>
        public void SaveCategory(DLCategory category)
        {
            DLStatus status = category.Status;
            if (status == DLStatus.DLNew)
            {
                Insert(category);
            }
            // A category that is not new is never written again; any status other than new just
            // resets to current, so updates to an existing name are not saved here.
            category.Status = DLStatus.DLCurrent;
        }

        /// <summary>
        /// Update an existing category list with new categories. 
        /// Thius is used when updating the database with list from 
        /// authoring service.  newItemList will contain items tht need
        /// to be inserted into the db otherwise thy will already be in
        /// the database.
        /// </summary>
        /// <param name="catList"></param>
        /// <param name="newItemList"></param>
        public void UpdateCategories(DLCategoryList catList, DLItemList newItemList)
        {
            DbSubCategories dbSubs = new DbSubCategories();
            DBConnection connection = DBConnection.GetInstance();
            // Items go in first, then categories and their subcategory links, all in one
            // transaction so a failure part way leaves no half update once it is rolled back.
            connection.StartTransaction();
            try
            {
                DbItems dbItems = new DbItems();
                // Items must be inserted before the links, because InsertSubToItems links only
                // items found in newItemList and uses their freshly assigned ids.
                dbItems.UpdateItems(newItemList);
                foreach (DLCategory category in catList)
                {
                    SaveCategory(category);
                    // category.Id is read after SaveCategory, so a new category already has its
                    // NextId value when its subcategories are linked.
                    dbSubs.InsertSubCategories(category.Id, category.Subcategories,newItemList);
                }
                connection.Commit();
            }
            catch
            {
                connection.Rollback();
                throw;
            }
        }
    }
}
