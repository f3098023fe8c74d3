using System.IO;
using System.Data.SQLite;

namespace Elm.DataLayer
{
    /// <summary>
    /// Makes the program's database from the schema and first rows shipped with the program
    /// (Elmdata.sql beside this file, embedded in the program as the resource Elm.DataLayer.Elmdata.sql).
    /// </summary>
    public static class DbSchema
    {
        public static void CreateDatabase(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            string script;
            using (Stream stream = typeof(DbSchema).Assembly.GetManifestResourceStream("Elm.DataLayer.Elmdata.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                script = reader.ReadToEnd();
            }

            using (SQLiteConnection conn = new SQLiteConnection("data source=" + path))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = script;
                    cmd.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }
    }
}
