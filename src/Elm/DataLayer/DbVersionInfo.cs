/*
 * Holds the single version_info record. The constructor reads its first row into four string
 * fields at once, the properties read and change them in memory, and UpdateVersionInfo writes all
 * four back. The UPDATE has no WHERE clause, so it rewrites every row of the table.
 */
using System.Data.SQLite;

namespace Elm.DataLayer
{
    /// <summary>
    /// Class for version info.  This is one record class.
    /// 
    /// </summary>
    public class DbVersionInfo : DbIfObject
    {
        private string _dbVersion;
        private string _dbPatch;
        private string _unqiueInstallId;
        private string _password;

        public DbVersionInfo()
            : base ("VERSIONINFO")
        {
            // Loading in the constructor means each new DbVersionInfo queries the database once,
            // before any property is read.
            LoadVersionInfo();
        }

        public string DbVersion
        {
            get { return _dbVersion; }
            set { _dbVersion = value; }
        }

        public string DbPatch
        {
            get { return _dbPatch; }
            set { _dbPatch = value; }
        }

        public string UnqiueInstallId
        {
            get { return _unqiueInstallId; }
            set { _unqiueInstallId = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Record is initialized when the database is built.  This
        /// sets the original values.
        /// </summary>
        public void UpdateVersionInfo()
        {
            // Parameters are bound in the order of the SET list: version, patch, install id,
            // password.
            DbSqlCmd cmd = new DbSqlCmd(_dbConn, 4, "UPDATE VERSION_INFO SET DB_version =?, db_patch_version =?, unique_install_id=?, password=?");
            cmd.AddParam(DbVersion);
            cmd.AddParam(DbPatch);
            cmd.AddParam(UnqiueInstallId);
            cmd.AddParam(Password);
            cmd.ExecuteNonQuery();
        }

        private void LoadVersionInfo()
        {
            SQLiteCommand cmd = _dbConn.CreateCommand();
            cmd.CommandText = "select db_version,db_patch_version,unique_install_id,password from version_info ";
            SQLiteDataReader reader = cmd.ExecuteReader();

            try
            {
                // Only the first row is used. With no row, all four fields stay null.
                if (reader.Read())
                {
                    _dbVersion = reader.GetString(0);
                    _dbPatch = reader.GetString(1);
                    _unqiueInstallId = reader.GetString(2);
                    _password = reader.GetString(3);
                }
            }
            finally
            {
                // Closed in finally, so an exception from GetString still releases the reader.
                reader.Close();
            }
        }
    }
}
