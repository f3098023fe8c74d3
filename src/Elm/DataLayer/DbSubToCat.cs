using System;
using Elm.Utility;
using System.Data.SQLite;

namespace Elm.DataLayer
{
    /// <summary>
    /// Class to support table that creates a many to many
    /// relationship between CATEGORIES and SUBCATEGORIES
    /// </summary>
    public class DbSubToCat : DbIfObject
    {
        /// <summary>
        /// Built on first insert and reused afterwards.
        /// </summary>
        private DbSqlCmd _sqlInsertCmd;
        public DbSubToCat() : base("SUBSTOCATS") { }
        /// <summary>
        /// Insert a Sub Category to Category Index Table.
        /// </summary>
        /// <param name="catId"></param>
        /// <param name="subId"></param>
        /// <returns>id - primary key of this table</returns>
        public int Insert(int catId, int subId)
        {
            if (_sqlInsertCmd == null)
            {
                _sqlInsertCmd = new DbSqlCmd(_dbConn, 3,
                    "INSERT INTO SUBSTOCATS (id,catId,subId) VALUES (?,?,?)");
            }

            // The link row gets its own NextId value, returned to the caller as the primary key.
            int id = NextId;
            _sqlInsertCmd.AddParam(id);
            _sqlInsertCmd.AddParam(catId);
            _sqlInsertCmd.AddParam(subId);
            _sqlInsertCmd.ExecuteNonQuery();
            return id;
        }

        /// <summary>
        /// Read the Catgory to subcategory associations
        /// </summary>
        /// <param name="subs"></param>
        /// <param name="cats"></param>
        public void Read(ListClass<DLSubCategory> subs, ListClass<DLCategory> cats)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select catId, subId  from SubsToCats";
            SQLiteDataReader reader = cmd.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    int catId = reader.GetInt32(0);
                    int subId = reader.GetInt32(1);
                    // FindItem results are used without a check, so each catId and subId in the
                    // table must already be in the lists passed in.
                    DLSubCategory sub = subs.FindItem(subId);
                    DLCategory cat = cats.FindItem(catId);
                    cat.AddSubCategory(sub);
                }
            }
            finally
            {
                reader.Close();
                cmd.Dispose();
            }
        }
    }
}
