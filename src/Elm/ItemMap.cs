using System;
using System.Collections;

namespace Elm
{
    /// <summary>
    /// The file map of an exported album: each media file the album refers to, by its original
    /// full path, and the name its copy has inside the export.
    /// </summary>
    [Serializable]
    public class ItemMap
    {
        private Hashtable _map = new Hashtable();

        public ItemMap()
        {
        }

        public void Add(string originalName, string newName)
        {
            _map[originalName] = newName;
        }

        public bool Contains(string originalName)
        {
            return _map.ContainsKey(originalName);
        }

        /// <summary>
        /// The new name of a file, or null when the file is not in the map.
        /// </summary>
        public object Find(string originalName)
        {
            return _map[originalName];
        }
    }
}
