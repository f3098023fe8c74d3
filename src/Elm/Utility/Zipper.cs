using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Elm.Utility
{
    /// <summary>
    /// Zip archives of whole folders (SharpZipLib). Entry names are relative to the folder.
    /// </summary>
    public class Zipper
    {
        public Zipper()
        {
        }

        public void CreateZipFile(string zipFileName, string sourceDir)
        {
            CreateZipFile(zipFileName, sourceDir, null);
        }

        /// <summary>
        /// Zips every file under sourceDir. A non-empty password encrypts the entries.
        /// </summary>
        public void CreateZipFile(string zipFileName, string sourceDir, string password)
        {
            FastZip zip = new FastZip();
            if (!String.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            zip.CreateZip(LocalPath(zipFileName), LocalPath(sourceDir), true, null);
        }

        /// <summary>
        /// Extracts every entry of the archive into outDir, keeping the folders of the archive.
        /// </summary>
        public void ExtractZipFile(string zipFileName, string outDir)
        {
            FastZip zip = new FastZip();
            zip.ExtractZip(LocalPath(zipFileName), LocalPath(outDir), null);
        }

        /// <summary>
        /// Callers build paths with '\'; where that is not the separator it is turned into the
        /// one in use, so the archive gets plain relative entry names.
        /// </summary>
        private static string LocalPath(string path)
        {
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }
            return path;
        }
    }
}
