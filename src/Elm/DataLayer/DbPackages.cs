/*
 * Maps DLPackage objects to PACKAGES rows. Read loads every row as DLCurrent. Save dispatches on
 * status to Insert, Update or Delete and then marks the package current, and UpdatePackageList
 * runs Save over a whole list. Unlike DbAlbums.SaveAlbum, these methods open no transaction of
 * their own.
 */
using System.Data.SQLite;

namespace Elm.DataLayer
{
    public class DbPackages : DbIfObject
    {
        public DbPackages() : base("PACKAGES") { }

        /// <summary>
        /// Insert a package
        /// </summary>
        /// <param name="package"></param>
        public void Insert(DLPackage package)
        {
            package.Id = NextId;
            // The id from NextId is stored on the package before the row is written, so callers
            // see the new id afterward.
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 2, "INSERT INTO PACKAGES (Id,name) VALUES (?,?)");
            cmd.AddParam(package.Id);
            cmd.AddParam(package.Name);
            cmd.ExecuteNonQuery();
        }

        public void Update(DLPackage package)
        {
            // Parameters are added in placeholder order: name first, then Id for the WHERE clause.
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 2, "UPDATE PACKAGES SET name = ? WHERE Id=?");
            cmd.AddParam(package.Name);
            cmd.AddParam(package.Id);
            cmd.ExecuteNonQuery();
        }
        
        public void Delete(int Id)
        {
            SQLiteCommand cmd = new SQLiteCommand(_dbConn);
            // Removes only the package row; no other table is touched.
            cmd.CommandText = "DELETE from PACKAGES WHERE Id =" + Id.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Read all packages from the database.
        /// </summary>
        /// <param name="packageList"></param>
        public void Read(DLPackageList packageList)
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select Id ,name from packages";
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int id = reader.GetInt32(0);
                string name = reader.GetString(1);
                DLPackage package = new DLPackage(id,name);
                package.Status = DLStatus.DLCurrent;
                packageList.AddItem(package, id);
            }
            reader.Close();
        }

        /// <summary>
        /// Save a package
        /// </summary>
        /// <param name="package"></param>
        public void Save(DLPackage package)
        {
            // DLCurrent packages match no case and are not written.
            switch (package.Status)
            {
                case DLStatus.DLNew:
                    Insert(package);
                    break;
                case DLStatus.DLDelete:
                    Delete(package.Id);
                    break;
                case DLStatus.DLUpdated:
                    Update(package);
                    break;
            }
            package.Status = DLStatus.DLCurrent;
        }

      
        public void UpdatePackageList(DLPackageList packageList)
        {
            foreach (DLPackage package in packageList)
            {
                // Each package is saved on its own. An exception stops the loop, leaving earlier
                // packages written and marked current and later ones unchanged.
                Save(package);
            }
        }
    }
}
