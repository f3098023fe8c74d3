using System;
using System.IO;

namespace Elm.Utility
{
    /// <summary>
    /// File helpers that get past read-only attributes and build names that are safe on disk.
    /// </summary>
    public static class FileX
    {
        /// <summary>
        /// Creates a new folder under root named after the current time and returns its path,
        /// ending with a separator.
        /// </summary>
        public static string CreateTimeBasedDir(string root)
        {
            if (!root.EndsWith("\\") && !root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string name = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
            string dir = root + name;
            for (int n = 1; Directory.Exists(dir); n++)
            {
                dir = root + name + "_" + n.ToString();
            }
            Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Deletes the file even when it is read-only; a missing file is not an error.
        /// </summary>
        public static void StrongDelete(string fileName)
        {
            if (File.Exists(fileName))
            {
                ClearReadOnly(fileName);
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Copies the file, replacing a target that is read-only; the copy is left writable.
        /// </summary>
        public static void StrongCopy(string source, string target)
        {
            if (File.Exists(target))
            {
                ClearReadOnly(target);
            }
            File.Copy(source, target, true);
            ClearReadOnly(target);
        }

        /// <summary>
        /// Replaces every character that may not appear in a file name (such as the slashes and
        /// colons of a date and time) with '-'.
        /// </summary>
        public static string ReplaceSpecialChars(string fileName)
        {
            char[] chars = fileName.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(Path.GetInvalidFileNameChars(), chars[i]) >= 0 ||
                    "\\/:*?\"<>|".IndexOf(chars[i]) >= 0)
                {
                    chars[i] = '-';
                }
            }
            return new string(chars);
        }

        public static void ClearReadOnly(string fileName)
        {
            FileAttributes attributes = File.GetAttributes(fileName);
            if ((attributes & FileAttributes.ReadOnly) != 0)
            {
                File.SetAttributes(fileName, attributes & ~FileAttributes.ReadOnly);
            }
        }
    }
}
