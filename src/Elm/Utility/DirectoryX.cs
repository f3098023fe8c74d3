using System.IO;

namespace Elm.Utility
{
    /// <summary>
    /// Folder helpers that get past read-only attributes.
    /// </summary>
    public static class DirectoryX
    {
        /// <summary>
        /// Deletes every file in the folder, read-only ones too, and with recursive also the
        /// files and folders below it. The folder itself stays.
        /// </summary>
        public static void StrongDeleteAllFiles(string dir, bool recursive)
        {
            foreach (string file in Directory.GetFiles(dir))
            {
                FileX.StrongDelete(file);
            }
            if (recursive)
            {
                foreach (string sub in Directory.GetDirectories(dir))
                {
                    StrongDeleteAllFiles(sub, true);
                    Directory.Delete(sub);
                }
            }
        }
    }
}
