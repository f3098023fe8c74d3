/*
 * Keeps the program's in-memory catalogue of categories, subcategories, items, albums and album
 * pages, and persists it to one SQLite database. ElmDataModel is built on first use and loads
 * version info, subcategories, categories and albums through table adapter classes. Album pages
 * load only when an album's Pages are first read. The adapters derive from DbIfObject, which takes
 * the shared connection from the DBConnection singleton and seeds an id counter from the table's
 * SQLITE_SEQUENCE entry, so ids are assigned in code before each INSERT. Objects carry a DLStatus
 * that save routines read to choose insert, update or delete, and DbSqlCmd binds positional
 * parameters in the order they were created.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Elm.Utility;

namespace Elm.DataLayer
{
    /// <summary>
    /// A list that also keeps an id-to-item Hashtable, so FindItem is a hash lookup instead of a
    /// scan. Only AddItem and RemoveItem keep the list and the map in step. Items handled with the
    /// inherited Add, Remove or RemoveAt are not entered into, or removed from, the map.
    /// </summary>
    public class ListClass<T> : List<T>
    {
        // this class will maintain a hash map of the item permitting random access based on id.
            virtual public void AddItem(T obj, int Id)
            {
                // The list Add runs before the map Add, so a duplicate Id makes Hashtable.Add
                // throw after the object is already in the list.
                Add(obj);
                _itemMap.Add(Id, obj);
            }

            public T FindItem(int Id)
            {
                // A Hashtable indexer yields null for an unknown key, so an unknown id returns
                // null when T is a reference type.
                return (T)_itemMap[Id];
            }

            public void  RemoveItem(T obj, int id)
            {
                _itemMap.Remove(id);
                Remove(obj);
            }


            /// <summary>
            /// Declared without override, so it hides List&lt;T&gt;.Clear. A call made through a
            /// List&lt;T&gt; reference clears only the list and leaves the id map filled.
            /// </summary>
            public  void Clear()
            {
 	                base.Clear();
                    _itemMap.Clear();
            }

            #region private data members
                /// <summary>
                /// Maps the int id to its item and is filled only by AddItem.
                /// </summary>
                System.Collections.Hashtable _itemMap = new System.Collections.Hashtable();
            #endregion

    }

    /// <summary>
    /// Adds a second Hashtable keyed by category name, which AddItem fills alongside the id map.
    /// </summary>
    public class DLCategoryList: ListClass<DLCategory>
    {


             /// <summary>
             /// Returns null when no category was registered under that name through AddItem.
             /// Categories added with the plain List Add are not found.
             /// </summary>
             public DLCategory Find(string name)
            {
                DLCategory rvResult = null;
                if (_nameMap.Contains(name))
                {
                    rvResult = (DLCategory)_nameMap[name];
                }
                return rvResult;
            }

            override public void AddItem(DLCategory obj, int Id)
            {
                base.AddItem(obj, Id);
                // Runs after the base add, so a duplicate name throws with the category already in
                // the list and in the id map.
                _nameMap.Add(obj.Name, obj);
            }

            #region internal data members
                System.Collections.Hashtable _nameMap = new System.Collections.Hashtable(); //dl category objects by name
            #endregion

    }

    [Serializable()]
    public class DLAlbumPageList : List<DLAlbumPage>
    {

    }

    /// <summary>
    /// Base for the domain objects: a name, an id and a DLStatus that the save code reads to decide
    /// whether to insert, update or delete the object.
    /// </summary>
    [Serializable()]
    public class DLType
    {

        public DLType(int id, string name)
        {
            this.Name = name;
            this.Id = id;
            // Objects start as DLCurrent, which means no pending database change. Callers set
            // DLNew, DLUpdated or DLDelete.
            _status = DLStatus.DLCurrent;
        }

        public DLType()
        {
           _status = DLStatus.DLCurrent;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DLStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _name;
        private int _id;
        private DLStatus _status;
    }

    public class DLSubCategoryList : ListClass<DLSubCategory>
    {
     
        
    }

    /// <summary>
    /// A category holding its subcategories both in a list and in a name map.
    /// </summary>
    public class DLCategory : DLType
    {
        public DLCategory()
        {

        }

        public DLCategory(string name, DLStatus status)
        {
            // The base constructor has already set DLCurrent, and this overrides it. The id stays
            // 0.
            this.Name = name;
            this.Status = status;
        }

        public DLSubCategoryList Subcategories
        {
            get { return _subCategories; }
        }

        public void AddSubCategory(DLSubCategory subCategory)
        {
            // Uses the plain List Add, so FindItem on Subcategories does not find this entry.
            // Lookup by name goes through _subMap instead.
            _subCategories.Add(subCategory);
            // A duplicate name throws here, after the subcategory is already appended to the list.
            _subMap.Add(subCategory.Name, subCategory);
        }

        public DLSubCategory FindSubCategory(string name)
        {
            DLSubCategory rvResult = null;
            if (_subMap.Contains(name))
            {
                rvResult = (DLSubCategory)(_subMap[name]);
            }

            return rvResult;
        }

        private DLSubCategoryList _subCategories = new DLSubCategoryList();
        private Hashtable _subMap = new Hashtable();
    }

    /// <summary>
    /// Base for the table adapters. Each instance takes the shared connection and reads the table's
    /// next id once, at construction. Every id after that comes from an in-memory counter.
    /// </summary>
    public class DbIfObject
    {
        public DbIfObject(string tableName)
        {
            DBConnection dbConnection = DBConnection.GetInstance();
            _dbConn = dbConnection.GetConnection;
            _tableName = tableName;
            _id = GetNextTableId();
        }

        public Int32 NextId
        {
            // Post-increment: returns the current value, then advances it. If seq is 41, the
            // counter starts at 42, so the first NextId gives 42 and the second gives 43.
            get { return _id++; }
        }

        public Int32 GetNextId
        {
            // Returns the value the next NextId would hand out, without advancing the counter.
            get { return _id; }
        }

        private Int32 GetNextTableId()
        {
            // Stays 1 when the table has no sequence row or its seq is NULL.
            Int32 rvResult = 1;
            SQLiteCommand sqlCmd = _dbConn.CreateCommand();
            // SQLite keeps the largest rowid used by each AUTOINCREMENT table in SQLITE_SEQUENCE,
            // so the next free id is that value plus one.
            sqlCmd.CommandText = "select seq from SQLITE_SEQUENCE where name = @name";
            sqlCmd.Parameters.AddWithValue("@name", _tableName);
            SQLiteDataReader reader = sqlCmd.ExecuteReader();

            if (reader.Read() && !reader.IsDBNull(0))
            {
                rvResult = reader.GetInt32(0);
                rvResult++;
            }

            reader.Close();
            return rvResult;
        }

    #region protected data members
        /// <summary>
        /// Protected so that derived adapters build their commands on the same shared connection.
        /// </summary>
        protected SQLiteConnection _dbConn = null;
    #endregion

        private string _tableName;
        private Int32 _id;

    }

    /// <summary>
    /// Stores page image and thumbnail blobs in PAGEDATA, keyed by pageDataId, apart from the
    /// ALBUMPAGES rows that point at them.
    /// </summary>
    public class DbPageData : DbIfObject
    {
        public DbPageData() : base ("PAGEDATA")
        {
        }

        public int Insert(DLAlbumPage page)
        {
            // The id is written onto the page before the insert, so the caller can link its
            // ALBUMPAGES row to it.
            page.PageDataId = NextId;
            // One plain parameter from the constructor plus two binary ones gives the slots
            // [plain, binary, binary]. These match pageDataId, PAGEDATA and PAGETHUMBNAIL, and the
            // AddParam calls fill them in that same order.
            DbSqlCmd command = new DbSqlCmd(_dbConn, 1, 
                "INSERT INTO PAGEDATA (pageDataId,PAGEDATA,PAGETHUMBNAIL) VALUES (?,?,?)");
            command.CreateBinaryParam();
            command.CreateBinaryParam();
            command.AddParam(page.PageDataId);
            command.AddParam(page.PageData, page.PageDataSize);
            command.AddParam(page.ThumbData,page.ThumbDataSize);
            command.ExecuteNonQuery();
            // The blob buffers are dropped once written, so the page no longer holds image bytes.
            // ReadPageData and ReadThumbData fetch them again.
            page.PageData = null;
            page.ThumbData = null;
            return page.PageDataId;
        }

        public void Delete(int pageDataId)
        {
            SQLiteCommand sqlCmd = new SQLiteCommand(this._dbConn);
            sqlCmd.CommandText = "DELETE from pagedata WHERE pageDataId = @pageDataId";
            sqlCmd.Parameters.AddWithValue("@pageDataId", pageDataId);
            sqlCmd.ExecuteNonQuery();
        }

        public void Update(DLAlbumPage page)
        {
            // No initial parameters, then two binary and one plain, gives [binary, binary, plain].
            // This matches SET PAGEDATA=?, PAGETHUMBNAIL=? WHERE PAGEDATAID=?.
            DbSqlCmd command = new DbSqlCmd(_dbConn, 0,
                "UPDATE PAGEDATA SET PAGEDATA=?, PAGETHUMBNAIL=? WHERE PAGEDATAID=?");
            command.CreateBinaryParam();
            command.CreateBinaryParam();
            command.CreateParam();

            command.AddParam(page.PageData, page.PageDataSize);
            command.AddParam(page.ThumbData, page.ThumbDataSize);
            command.AddParam(page.PageDataId);
            command.ExecuteNonQuery();
            page.PageData = null;
            page.ThumbData = null;
        }

        /// <summary>
        /// When no row matches, this returns null with a size of 0.
        /// </summary>
        public byte[] ReadPageData(int pageDataId, out int pageDataSize)
        {
            byte[] pageData = null;
            pageDataSize = 0;

            SQLiteCommand sqlCmd = this._dbConn.CreateCommand();
            sqlCmd.CommandText = " select PageData from PAGEDATA WHERE pagedataId = @pageDataId";
            sqlCmd.Parameters.AddWithValue("@pageDataId", pageDataId);
            SQLiteDataReader sqlDataReader = sqlCmd.ExecuteReader();
            if (sqlDataReader.Read())
            {
                // GetBytes with a null buffer returns the field's full length without copying. The
                // second call fills a buffer of that length and returns the count it copied. For a
                // 5000-byte blob, the first call gives 5000, a 5000-byte array is made, and the
                // second call copies 5000 bytes.
                pageDataSize = (int)(sqlDataReader.GetBytes(0, 0, null, 0, 0));
                
                pageData = new byte[pageDataSize];
                pageDataSize = (int) sqlDataReader.GetBytes(0, 0, pageData, 0, pageDataSize);
            }

            sqlDataReader.Close();
            return pageData;
        }

        public byte[] ReadThumbData(int pageDataId, out int thumbDataSize)
        {
            byte[] thumbData = null;
            thumbDataSize = 0;

            SQLiteCommand sqlCmd = this._dbConn.CreateCommand();
            sqlCmd.CommandText = " select PageThumbNail from PAGEDATA WHERE pagedataId = @pageDataId";
            sqlCmd.Parameters.AddWithValue("@pageDataId", pageDataId);
            SQLiteDataReader sqlDataReader = sqlCmd.ExecuteReader();
            // Cover pages are stored without a thumbnail: null and a size of 0.
            if (sqlDataReader.Read() && !sqlDataReader.IsDBNull(0))
            {
                thumbDataSize = (int)(sqlDataReader.GetBytes(0, 0, null, 0, 0));

                thumbData = new byte[thumbDataSize];
                thumbDataSize = (int)sqlDataReader.GetBytes(0, 0, thumbData, 0, thumbDataSize);
            }

            sqlDataReader.Close();
            return thumbData;
        }

    }

    /// <summary>
    /// Manages ALBUMPAGES rows. Each row points at one PAGEDATA row through PageDataId.
    /// </summary>
    public class DbAlbumPages : DbIfObject
    {
    
        public DbAlbumPages() : base("ALBUMPAGES")
        {
        }

        public void Insert(DLAlbumPage page, int albumId)
        {
            //start off by inserting the page data for the albummpage.
            int albumPageId = NextId;
            page.Id = albumPageId;
            // The page data is inserted first so that its id exists for the PageDataId column.
            // That call also clears the page's blob buffers.
            DbPageData pageData = new DbPageData();
            int pageDataId = pageData.Insert(page);
            
            // Five plain parameters, filled in placeholder order: Id, name, PageNum, AlbumId,
            // PageDataId.
            DbSqlCmd command = new DbSqlCmd(_dbConn,5, "INSERT INTO ALBUMPages (Id,name,PageNum,AlbumId,PageDataId) VALUES (?,?,?,?,?)");
            command.AddParam(page.Id);
            command.AddParam(page.Name);
            command.AddParam(page.PageNumber);
            command.AddParam(albumId);
            command.AddParam(pageDataId);
            command.ExecuteNonQuery();
        }

        public void Update(DLAlbumPage page)
        {
            DbSqlCmd command = new DbSqlCmd(_dbConn, 3, "UPDATE ALBUMPAGES SET name = ?, pageNum=? WHERE id=?");
            command.AddParam(page.Name);
            command.AddParam(page.PageNumber);
            command.AddParam(page.Id);
            command.ExecuteNonQuery();
            // The blobs are rewritten only when the page is flagged, because DbPageData.Update
            // writes whatever buffers the page holds. The flag is cleared afterwards.
            if (page.PageDataDirty)
            {
                DbPageData pageData = new DbPageData();
                pageData.Update(page);
                page.PageDataDirty = false;
            }
        }

        public void UpdatePageOrder(DLAlbumPageList pageList)
        {
            // One command serves every page. ExecuteNonQuery resets the parameter index, so each
            // iteration's three AddParam calls fill the slots from the start again.
            DbSqlCmd command = new DbSqlCmd(_dbConn, 3, "UPDATE ALBUMPAGES SET name = ?, pageNum=? WHERE id=?");
            foreach (DLAlbumPage page in pageList)
            {
                command.AddParam(page.Name);
                command.AddParam(page.PageNumber);
                command.AddParam(page.Id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes only this album's ALBUMPAGES rows. Unlike DeletePage, it leaves the PAGEDATA
        /// rows they reference untouched.
        /// </summary>
        public void Delete(int albumId)
        {
            SQLiteCommand sqlCmd = new SQLiteCommand(this._dbConn);
            sqlCmd.CommandText = "DELETE from ALBUMPAGES WHERE albumId = @albumId";
            sqlCmd.Parameters.AddWithValue("@albumId", albumId);
            sqlCmd.ExecuteNonQuery();
        }

        public void DeletePage(DLAlbumPage page)
        {
            // The PAGEDATA row is removed before the ALBUMPAGES row, using the PageDataId the page
            // already holds.
            DbPageData pageData = new DbPageData();
            pageData.Delete(page.PageDataId);

            SQLiteCommand sqlCmd = new SQLiteCommand(this._dbConn);
            sqlCmd.CommandText = "DELETE from ALBUMPAGES WHERE Id = @id";
            sqlCmd.Parameters.AddWithValue("@id", page.Id);
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Walks the pages in list order and runs the statement that matches each status. DLCurrent
        /// pages cause no database work. Every page ends as DLCurrent, including deleted ones,
        /// which stay in the list. DLAlbum.DeletePage removes its page from the list after saving.
        /// </summary>
        public void Save(DLAlbumPageList albumPages, int albumId)
        {
            foreach (DLAlbumPage page in albumPages)
            {
                switch (page.Status)
                {
                    case DLStatus.DLNew:
                        Insert(page, albumId);
                        break;

                    case DLStatus.DLDelete:
                        DeletePage(page);
                        break;

                    case DLStatus.DLUpdated:
                        Update(page);
                        break;
                }
                page.Status = DLStatus.DLCurrent;
            }
        }

        public void Read(DLAlbumPageList albumPages, DLAlbumPageList coverPages, int albumId)
        {
            SQLiteDataReader sqlDataReader = null;
            SQLiteCommand dbCmd = _dbConn.CreateCommand();

           // The inner join keeps only pages that have a PAGEDATA row. Only the thumbnail blob is
           // selected here; the full page image is not read.
           dbCmd.CommandText = "SELECT t1.Id, t1.name, t1.pageNum, t1.PageDataId, t2.PAGETHUMBNAIL " +
                "FROM   ALBUMPAGES t1, PAGEDATA t2 " +
                " WHERE  albumId = @albumId" +
                " AND  T1.PAGEDATAID = T2.PAGEDATAID " +
                " ORDER BY t1.pageNum";
           dbCmd.Parameters.AddWithValue("@albumId", albumId);
            
            sqlDataReader = dbCmd.ExecuteReader();

            while (sqlDataReader.Read())
            {
                Int32 pageId = sqlDataReader.GetInt32(0);
                String pageName = sqlDataReader.GetString(1);
                DLAlbumPage albumPage = new DLAlbumPage(pageId, pageName);
                albumPage.PageNumber = sqlDataReader.GetInt32(2);
                albumPage.PageDataId = sqlDataReader.GetInt32(3);
                
                // A NULL thumbnail gives a size of 0, and ThumbData is left as the constructor set
                // it.
                if (sqlDataReader.IsDBNull(4))
                {
                    albumPage.ThumbDataSize = 0;
                }
                else
                {
                    // Uses the same two-call GetBytes pattern: first the length, then the copy
                    // into a buffer of that length.
                    albumPage.ThumbDataSize = (int)(sqlDataReader.GetBytes(4, 0, null, 0, 0));
                    albumPage.ThumbData = new byte[albumPage.ThumbDataSize];

                    sqlDataReader.GetBytes(4, 0, albumPage.ThumbData, 0, albumPage.ThumbDataSize);
                }

                // Pages named "DVD" or "COVER" go to the cover list and all others to the main
                // list. Both lists keep pageNum order from the query.
                if (albumPage.Name == "DVD")
                {
                    coverPages.Add(albumPage);
                }
                else if (albumPage.Name == "COVER")
                {
                    coverPages.Add(albumPage);
                }
                else
                {
                    albumPages.Add(albumPage);
                }
            }

     
            sqlDataReader.Close();
        }
    }

    public class DLAlbumList : ListClass<DLAlbum>
    {
        
    }

    /// <summary>
    /// Holds one process-wide connection, created on the first GetInstance call and opened in the
    /// private constructor.
    /// </summary>
    public class DBConnection
    {
        public static DBConnection GetInstance()
        {
            if (_dbConnection == null)
            {
                _dbConnection = new DBConnection();
            }

            return _dbConnection;

        }

        public SQLiteConnection GetConnection
        {
            get { return _dbConn; }
        }

        /// <summary>
        /// Commit and Rollback use the transaction stored here, so StartTransaction must be called
        /// first.
        /// </summary>
        public void StartTransaction()
        {
            // Replaces any earlier stored transaction, so Commit and Rollback act on the most
            // recent one.
            _dbtransaction = GetConnection.BeginTransaction();
        }

        public void Commit()
        {
            _dbtransaction.Commit();
        }

        public void Rollback()
        {
            _dbtransaction.Rollback();
        }

        private DBConnection()
        {
            String constr = "data source=" + GetDatabasePath();
            _dbConn = new SQLiteConnection(constr);
            _dbConn.Open();     
        }

        /// <summary>
        /// When the database file is not in the application data folder, it is made there from
        /// the schema shipped with the program.
        /// </summary>
        private string GetDatabasePath()
        {
            // The path is the directory part of ApplicationCommonData followed by data\Elmdata.db.
            string rvResult = System.IO.Path.GetDirectoryName(ApplicationX.ApplicationCommonData) + "\\data\\Elmdata.db";
            System.IO.FileInfo file = new System.IO.FileInfo(rvResult);
            if (!file.Exists)
            {
                DbSchema.CreateDatabase(rvResult);
            }

            return rvResult;
        }

        static private DBConnection _dbConnection = null;
        private SQLiteConnection _dbConn = null;
        SQLiteTransaction _dbtransaction = null;
        private const string _dbPath = "C:\\projects\\RvSolution\\database\\ElmData.db";
    }

    /// <summary>
    /// Manages the link rows between subcategories and items.
    /// </summary>
    public class DbItemsToSubs : DbIfObject
    {
        public DbItemsToSubs(): base ("ITEMSTOSUBS")
        {
           
        }

        public Int32 Insert(Int32 subId, Int32 itemId)
        {
            // The command is created on the first Insert and reused afterwards. Each
            // ExecuteNonQuery resets its index for the next row.
            if (_sqlInsertCmd == null)
            {
                _sqlInsertCmd = new DbSqlCmd(_dbConn, 3, "INSERT INTO ITEMSTOSUBS (id,subId,itemId) VALUES (?,?,?)");
            }

            Int32 id = NextId;
            _sqlInsertCmd.AddParam(id);
            _sqlInsertCmd.AddParam(subId);
            _sqlInsertCmd.AddParam(itemId);
            _sqlInsertCmd.ExecuteNonQuery();
            return id;
        }

        /// <summary>
        /// Reads every link row and attaches each item to its subcategory by id lookups. Both lists
        /// must already be loaded through AddItem so their id maps are filled. An unknown subId
        /// gives a null sub, and AddItem on it throws NullReferenceException. An unknown itemId
        /// adds null to the subcategory.
        /// </summary>
        public void Read(ListClass<DLSubCategory> subs, DLItemList items)
        {
            SQLiteCommand sqlCmd = _dbConn.CreateCommand();
            sqlCmd.CommandText = "select subId, itemId from ItemsToSubs";
            SQLiteDataReader reader = sqlCmd.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    Int32 subId = reader.GetInt32(0);
                    Int32 itemId = reader.GetInt32(1);
                    DLItem item = items.FindItem(itemId);
                    DLSubCategory sub =  subs.FindItem(subId);
                    sub.AddItem(item);
                }
            }
            finally
            {
                // In finally, so the reader is closed and the command disposed even when a lookup
                // throws.
                reader.Close();
                sqlCmd.Dispose();
            }
        }
 
        DbSqlCmd _sqlInsertCmd = null;
     
    }


    /// <summary>
    /// A subcategory that owns a list of items, written back through DbItems.
    /// </summary>
    public class DLSubCategory : DLType
    {
        public DLSubCategory(string name, DLStatus status)
        {
            this.Name = name;
            this.Status = status;
        }

        public DLItemList Items
        {
            get { return _items; }
        }

        public void AddItem(DLItem item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Marks the item deleted, then writes the whole list through DbItems.UpdateItems with this
        /// subcategory's id. It then drops the item by position with List.RemoveAt, which leaves
        /// the item's id map entry in place.
        /// </summary>
        public void RemoveItem(int index)
        {
            DLItem item = _items[index];
            item.Status = DLStatus.DLDelete;
            DbItems dbItems = new DbItems();
            dbItems.UpdateItems(this.Id, this.Items);
            this.Items.RemoveAt(index);
        }

        /// <summary>
        /// Works like RemoveItem but finds the item by reference. List.Remove likewise leaves the
        /// id map entry.
        /// </summary>
        public void Remove(DLItem item)
        {
            item.Status = DLStatus.DLDelete;
            DbItems dbItems = new DbItems();
            dbItems.UpdateItems(this.Id, this.Items);
            this.Items.Remove(item);
        }

        public void DeleteMarkedItems()
        {
            // this method will look for any item whose status is marked to be deleted and
            // will delete it from this sub category
            DLItemList deleteList = new DLItemList();

            // Marked items are collected into a separate list because removing from Items while
            // the foreach enumerates it would throw.
            foreach (DLItem item in this.Items)
            {
                if (item.Status == DLStatus.DLDelete)
                {
                    deleteList.Add(item);
                }
            }


            // The write runs in a transaction: commit on success, or rollback and rethrow on any
            // exception. On failure the marked items stay in memory.
            DBConnection dbConnection = DBConnection.GetInstance();
                    dbConnection.StartTransaction();


                    try
                    {
                        DbItems dbItems = new DbItems();
                        dbItems.UpdateItems(this.Id, this.Items);
                        dbConnection.Commit();
                    }
                    catch
                    {
                        dbConnection.Rollback();
                        throw;
                    }

                // Runs only after a successful commit. RemoveItem takes each item out of both the
                // list and the id map.
                foreach (DLItem delItem in deleteList)
                {
                    
                    this.Items.RemoveItem(delItem, delItem.Id);
                }
         
        }

        public void ClearItems()
        {
            _items.Clear();
        }

        private DLItemList _items = new DLItemList();
    }

    /// <summary>
    /// Wraps an SQLiteCommand that uses positional ? placeholders, bound in the order the
    /// parameters were created. The constructor's plain ones come first, then any CreateBinaryParam
    /// or CreateParam calls. AddParam fills the slot at _index and advances it. ExecuteNonQuery
    /// runs the command and resets the index, so one instance can take a fresh set of values per
    /// row. AddParam calls must match the placeholder count and order.
    /// </summary>
    public class DbSqlCmd
    {
        public DbSqlCmd(SQLiteConnection dbConn, int numParams, string cmd)
        {
            _dbConn = dbConn;
            _sqlCmd = new SQLiteCommand(_dbConn);
            _sqlCmd.CommandText = cmd;
            CreateParamList(numParams);
        }
        /// <summary>
        /// The finalizer disposes the command and clears parameter values when the object is
        /// collected. The class has no Dispose method, so this happens at garbage collection.
        /// </summary>
        ~DbSqlCmd()
        {
            CleanUp();
        }

        public void CreateBinaryParam()
        {
                // Typed Binary so that byte arrays bind as blobs.
                SQLiteParameter param = new SQLiteParameter(System.Data.DbType.Binary);
                _sqlParams.Add(param);
                _sqlCmd.Parameters.Add(param);
        }

        public void CreateParam()
        {
            SQLiteParameter param = new SQLiteParameter();
            _sqlParams.Add(param);
            _sqlCmd.Parameters.Add(param);
        }

        void CreateParamList(int numParams)
        {
            for (int i = 0; i < numParams; i++)
            {
                this.CreateParam();
            }
        }

        public void AddParam(Int32 value)
        {
            // Supplying more values than there are parameters before an execute throws
            // ArgumentOutOfRangeException.
            _sqlParams[_index++].Value = value;
        }

        public void AddParam(String value)
        {
            _sqlParams[_index++].Value = value;
        }

        public void AddParam(Byte[] buffer, int size)
        {
            _sqlParams[_index].Value = buffer;
            // Size is set alongside the value, to the byte count the caller passes.
            _sqlParams[_index++].Size = size;       
        }


        public void ExecuteNonQuery()
        {
            this._sqlCmd.ExecuteNonQuery();
            // The index is reset only after a successful execute. If the command throws, the index
            // stays at the end, and the next AddParam on the same instance runs past the last
            // slot.
            _index = 0;
        }

        void CleanUp()
        {
            _sqlCmd.Dispose();
            foreach (SQLiteParameter param in _sqlParams)
            {
                param.Value = null;
            }
        }

        SQLiteConnection _dbConn;
        SQLiteCommand _sqlCmd;
        List<SQLiteParameter> _sqlParams = new List<SQLiteParameter>();
        int _index = 0;

    }

   

    public class DLItemList : ListClass<DLItem>
    {
      
    }


    /// <summary>
    /// The process-wide model singleton holding the loaded lists. It is built on the first
    /// GetInstance call, which runs the full database load.
    /// </summary>
    public class ElmDataModel
    {
        public static ElmDataModel GetInstance()
        {
            if (_model == null)
            {
                _model = new ElmDataModel();
            }

            return _model;
        }

        public DLItemList Items
        {
            get { return _items; }
        }

        public DLCategoryList Categories
        {
            get {return _categories; }
        }

        public void LoadElementData(DLItem item)
        {
            DbItems dbItems = new DbItems();
            dbItems.ReadElementData(item);
        }

        public void GetSubCategoryThumbs(Int32 subId, DLItemList list)
        {
            DbSubCategories dbSubCategories = new DbSubCategories();
            dbSubCategories.ReadSubCategory(subId, list);
        }

    #region private methods
        private ElmDataModel()
        {
            EventTimer timer = new EventTimer();
            // Subcategories load before categories because LoadCategories passes the filled
            // subcategory list to DbSubToCat.Read for linking. Albums load last. The load time is
            // logged, then the media folders are created.
            LoadVersionInfo();
            LoadSubCategories();
            LoadCategories();
            LoadAlbums();
            timer.LogTime("DB Load");
            CreateDefaulDir(System.IO.Path.GetDirectoryName(ApplicationX.ApplicationCommonData));
        }


        private void CreateDefaulDir(String appDir)
        {
            // Directory.CreateDirectory does nothing for folders that already exist, so this can
            // run on every start.
            System.IO.Directory.CreateDirectory(appDir + "\\audio");
            System.IO.Directory.CreateDirectory(appDir + "\\video");
            System.IO.Directory.CreateDirectory(appDir + "\\photo");
        }

        private void LoadItems()
        {
            DbItems dbItems = new DbItems();
            dbItems.Read(_items);
        }

    #endregion

        private void LoadVersionInfo()
        {
            DbVersionInfo dbInfo = new DbVersionInfo();
            ApplicationX.DBVersion = dbInfo.DbVersion;
            ApplicationX.DBPatchVersion = dbInfo.DbPatch;
            ApplicationX.UniqueInstallId = dbInfo.UnqiueInstallId;
            ApplicationX.Password = dbInfo.Password;
        }

        private void LoadCategories()
        {
            DbCategories dbCategories = new DbCategories();
            dbCategories.Read(_categories);
            // Links the already loaded subcategories into categories, then loads the package list.
            DbSubToCat dbSubToCat = new DbSubToCat();
            dbSubToCat.Read(_subCategories, _categories);
            DbPackages dbPackages = new DbPackages();
            dbPackages.Read(_packages);
        }

        private void LoadSubCategories()
        {
            DbSubCategories dbSubCategories = new DbSubCategories();
            dbSubCategories.Read(_subCategories);
        }

        private void LoadAlbums()
        {
            DbAlbums dbAlbums = new DbAlbums();
            dbAlbums.Read(_albums);
        }

        public DLAlbumList Albums
        {
            get { return _albums; }
        }

        /// <summary>
        /// Returns null for an unknown id, through the Hashtable indexer.
        /// </summary>
        public DLAlbum GetAlbum(Int32 albumId)
        {
            return _albums.FindItem(albumId);
        }

        public void SaveAlbums()
        {
            DbAlbums dbAlbums = new DbAlbums();
            dbAlbums.UpdateDataBase(_albums);
        }

        public Int32 AddAlbum(DLAlbum album)
        {
            DbAlbums dbAlbums = new DbAlbums();
            dbAlbums.SaveAlbum(album);
            // Registered under the Id the album has once SaveAlbum returns. A duplicate id makes
            // AddItem throw with the album already in the list.
            _albums.AddItem(album, album.Id);
            return album.Id;
        }

        public void DeleteAlbum(Int32 albumId)
        {
            DLAlbum album = _albums.FindItem(albumId);
            // An unknown id does nothing.
            if (album != null)
            {
                DbAlbums dbAlbums = new DbAlbums();
                dbAlbums.Delete(album);
                _albums.RemoveItem(album, albumId);
            }
        }

        public DLAlbum CloneAlbum(string newName, Int32 Id)
        {
                DLAlbum cloneAlbum = null;
                DLAlbum album = _albums.FindItem(Id);
                if (album != null)
                {
                    // Returns null for an unknown id. The clone is saved inside DLAlbum.CloneAlbum
                    // but is not added to _albums here.
                    cloneAlbum = album.CloneAlbum(newName);
                }

                return cloneAlbum;
        }

        public void AddCategory(DLCategory cat)
        {
            // Uses the plain List Add, so the category enters neither the id map nor the name map,
            // and FindCategory does not find it.
            _categories.Add(cat);
        }

        public void SaveCategories(DLItemList itemList)
        {
            DbCategories dbcat = new DbCategories();
         

            dbcat.UpdateCategories(_categories, itemList);
            DbPackages dbPackages = new DbPackages();
            dbPackages.UpdatePackageList(_packages);
        }

        public DLCategory FindCategory(string name)
        {
            return _categories.Find(name);
        }

        /// <summary>
        /// A linear scan that returns the first package with that name, or null if none matches.
        /// </summary>
        public DLPackage FindPackage(string name)
        {
            DLPackage rvResult = null;
            foreach (DLPackage package in _packages)
            {
                if (package.Name == name)
                {
                    rvResult = package;
                    break;
                }
            }

            return rvResult;
        }

        public void AddPackage(DLPackage pack)
        {
            _packages.Add(pack);
        }

        /// <summary>
        /// Returns the names in list order, in an array sized to Count.
        /// </summary>
        public string[] InstalledPackages()
        {
            int numItems = _packages.Count;
            int i = 0;
            string[] result = new string[numItems];
            foreach (DLPackage package in _packages)
            {
                result[i++] = package.Name;
            }

            return result;
        }

        private DLItemList _items = new DLItemList();
        private DLSubCategoryList _subCategories = new DLSubCategoryList();
        private DLCategoryList _categories = new DLCategoryList();
        private DLAlbumList _albums = new DLAlbumList();
        private DLPackageList _packages = new DLPackageList();

        private static ElmDataModel _model = null;
    }


    /// <summary>
    /// An album with an info blob and two page lists: ordinary pages numbered from 1, and cover
    /// pages.
    /// </summary>
    [Serializable()]
    public class DLAlbum : DLType
    {
        public DLAlbum(String name) : base(0, name)
        {
        }

        public DLAlbum(Int32 id, String name) : base(id, name)
        {
        }

        public DLAlbumPageList Pages
        {
            get
            {
                // The first read of Pages loads both page lists. CoverPages does not trigger the
                // load, so it stays empty until Pages is read or AddCoverPage is called.
                if (!_pagesLoaded)
                {
                    LoadAlbumPages();
                }
                return _pages; 
            }
        }

        public DLAlbumPageList CoverPages
        {
            get { return _coverPages; }
        }

        public byte[] AlbumInfoBlob
        {
            get { return _albumInfoBlob; }
            set
            {
                _albumInfoBlob = value;
            }
        }

        /// <summary>
        /// Clears both lists and resets the flag, so the next Pages access reloads from the
        /// database. Unsaved in-memory changes are lost.
        /// </summary>
        public void FlushPages()
        {
            _pages.Clear();
            _coverPages.Clear();
            _pagesLoaded = false;
        }

        public void AddPage(DLAlbumPage page)
        {
            // Numbers the page Count+1 before appending: an empty list gives 1, and three pages
            // give 4.
            page.PageNumber = _pages.Count + 1; ;
            _pages.Add(page);
        }

        public void AddCoverPage(DLAlbumPage page)
        {
            _coverPages.Add(page);
        }

        public void Save()
        {
            DbAlbums dbAlbums = new DbAlbums();
            dbAlbums.SaveAlbum(this);
        }

        public void DeletePage(int pageIndex)
        {
            // An index of Count or more is ignored.
            if (pageIndex < _pages.Count)
            {
                _pages[pageIndex].Status = DLStatus.DLDelete;

                // update logical page numbers
                for (int i = pageIndex + 1; i < _pages.Count; i++)
                {
                    // Once the page is removed, the page at i moves to i-1, and its one-based
                    // number is i. Deleting index 1 of 4 pages numbers the pages at indices 2 and
                    // 3 as 2 and 3.
                    _pages[i].PageNumber = i;
                    _pages[i].Status = DLStatus.DLUpdated;
                }

                Save();
                // The page is removed only after Save, so it is still in the list, with its delete
                // mark, while Save runs.
                _pages.RemoveAt(pageIndex);
            }
        }

        /// <summary>
        /// An index equal to Count appends. Pages are numbered from one, as AddPage numbers them:
        /// the inserted page and every page after it take their index plus one, and the later pages
        /// are marked for update. Inserting at 1 into 3 pages numbers it 2 and the pages at indices
        /// 2 and 3 as 3 and 4.
        /// </summary>
        public void InsertPage(int pageIndex, DLAlbumPage page)
        {
            if (pageIndex <= _pages.Count)
            {
                page.Status = DLStatus.DLNew;
                _pages.Insert(pageIndex, page);

                // update logical page numbers
                page.PageNumber = pageIndex + 1;
                for (int i = pageIndex+1; i < _pages.Count; i++)
                {
                    _pages[i].PageNumber = i + 1;
                    _pages[i].Status = DLStatus.DLUpdated;
                }

                Save();
            }
        }

        public void UpdatePageOrder(DLAlbumPageList newList)
        {
            DbAlbumPages dbAlbumPages = new DbAlbumPages();
            dbAlbumPages.UpdatePageOrder(newList);
            // Writes the name and number of each page in newList, then adopts newList as the page
            // list. Statuses and the cover list are unchanged.
            _pages = newList;
        }

        public DLAlbum CloneAlbum(string newName)
        {
            EventTimer timer = new EventTimer();
            DLAlbum cloneAlbum = new DLAlbum(newName);
            cloneAlbum.Status = DLStatus.DLNew;
            // Copies the info blob so that the two albums do not share one array. A null blob
            // throws at Length.
            byte[] albumData = new byte[this.AlbumInfoBlob.Length];
            this._albumInfoBlob.CopyTo(albumData,0);
            cloneAlbum.AlbumInfoBlob = albumData;
            cloneAlbum.Save();

            // loop and clone the individual pages
            foreach (DLAlbumPage page in _pages)
            {
                // Each page is cloned, the source flushed, the clone added (AddPage numbers it)
                // and saved, then the clone flushed. This happens one page at a time. The loop
                // reads _pages directly, so only pages already loaded are cloned.
                DLAlbumPage clone = page.Clone();
                page.FlushPage();
                cloneAlbum.AddPage(clone);
                cloneAlbum.Save();
                clone.FlushPage();
            }

            foreach (DLAlbumPage coverPage in _coverPages)
            {
                DLAlbumPage clone = coverPage.Clone();
                coverPage.FlushPage();
                cloneAlbum.AddCoverPage(clone);
                cloneAlbum.Save();
                clone.FlushPage();
            }

            // Forces a garbage collection once all pages have been copied.
            GC.Collect();
            timer.LogTime("Time Clone Album");
            return cloneAlbum;
        }

        public void MarkAsNew()
        {
            this.Status = DLStatus.DLNew;
            // Covers only ordinary pages; cover pages keep their status.
            foreach (DLAlbumPage page in _pages)
            {
                page.Status = DLStatus.DLNew;
            }
        }

        void LoadAlbumPages()
        {
            DbAlbumPages dbAlbumPages = new DbAlbumPages();
            // Read appends to both lists, and only then is the flag set.
            dbAlbumPages.Read(_pages, _coverPages, this.Id);
            _pagesLoaded = true;
        }

        public void InsertCoverPage(DLAlbumPage page)
        {
            page.Status = DLStatus.DLNew;
            // Cover pages take number 0, outside the one-based numbering of ordinary pages.
            page.PageNumber = 0;
            _coverPages.Add(page);
            Save();
        }

        private bool _pagesLoaded = false;
        private byte[] _albumInfoBlob = null;
        private DLAlbumPageList _pages = new DLAlbumPageList();
        private DLAlbumPageList _coverPages = new DLAlbumPageList();
    }

    public class DbImageData : DbIfObject
    {
        public DbImageData() : base("IMAGEDATA")
        {

        }

        public int Insert(DLItem item)
        {
            int imageId = NextId;
            // The slots are [plain, binary, binary], for imageId, image and thumbnail. The new id
            // is returned.
            DbSqlCmd command = new DbSqlCmd(_dbConn, 1, "INSERT INTO imageData (imageId,image,thumbnail) VALUES (?,?,?)");
            command.CreateBinaryParam();
            command.CreateBinaryParam();
            command.AddParam(imageId);
            command.AddParam(item.ElementData, item.ElementDataSize);
            command.AddParam(item.ThumbNail, item.ThumbNailSize);
            command.ExecuteNonQuery();
            return imageId;
        }

        public void InsertItems(DLItemList itemList)
        {

             // A single NextId starts the run, and later ids are counted locally. If NextId gives
             // 10, three items get 10, 11 and 12. Each item's ImageId is set after its row is
             // written.
             int imageId = NextId;
            DbSqlCmd command = new DbSqlCmd(_dbConn, 1, "INSERT INTO imageData (imageId,image,thumbnail) VALUES (?,?,?)");
            command.CreateBinaryParam();
            command.CreateBinaryParam();

            foreach (DLItem item in itemList)
            {
                command.AddParam(imageId);
                command.AddParam(item.ElementData, item.ElementDataSize);
                command.AddParam(item.ThumbNail, item.ThumbNailSize);
                command.ExecuteNonQuery();
                item.ImageId = imageId++;

            }
         
        }
        
    }

}
