/*
 * Keeps reference-counted entries keyed by name, each with a size fixed when the name is first
 * added, and uses them to estimate an album's total size and to check that each name exists as a
 * file on disk. AddReference creates an entry at count one or bumps the count of an existing one,
 * and RemoveReference lowers it and drops the entry once it reaches zero. Later AddReference calls
 * for a known name keep the first size. Both classes are marked Serializable, so the map of
 * entries can be serialized along with the album.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace Elm
{
    [Serializable]
    public class AlbumRefData
    {
        string _name;
        int _size;
        int _refCount;

        public int RefCount
        {
            get { return _refCount; }
            set { _refCount = value; }
        }

        public int Size
        {
            get { return _size; }
        }

        public string Name
        {
            get { return _name; }
        }

        public AlbumRefData(string name, int size)
        {
            _name = name;
            _size = size;
        }
    }

    [Serializable]
    public class AlbumInfo
    {
        /// <summary>
        /// Fixed estimates for the size calculation, for example 3 pages give 3 * 100000 + 500000 =
        /// 800000 before any entry sizes are added.
        /// </summary>
        private const int SizePerPage = 100000;
        private const int CoverPagesSize = 500000;
        
        private Hashtable _objectMap = new Hashtable();
        
        public AlbumInfo()
        {
        }

        public bool IsNewAlbumItem(string name)
        {
            bool fNew = true;

            if (_objectMap.Contains(name))
            {
                fNew = false;
            }

            return fNew;
        }

        public void AddReference(string name, int size)
        {
            AlbumRefData refData;

            // An unknown name gets a new entry at count zero that the increment below raises to
            // one; a known name keeps its stored size and only gains a count.
            if (_objectMap.Contains(name))
            {
                refData = (AlbumRefData)(_objectMap[name]);
            }
            else
            {
                refData = new AlbumRefData(name, size);
                _objectMap.Add(name, refData);
            }

           
            refData.RefCount++;
        }

        /// <summary>
        /// A name that is not in the map is ignored, so an extra remove does nothing.
        /// </summary>
        public void RemoveReference(string name, int size)
        {
            if (_objectMap.Contains(name))
            {
                AlbumRefData refData = (AlbumRefData)(_objectMap[name]);
                refData.RefCount--;

                // Once the count reaches zero the entry is removed, so a later AddReference for
                // the name starts a new entry with a fresh size.
                if (refData.RefCount <= 0)
                {
                    _objectMap.Remove(name);
                }
            }
        }

        /// <summary>
        /// The page part is worked out in int before it becomes float; each entry adds its size
        /// once, however high its reference count.
        /// </summary>
        public float GetAlbumSize(int pages)
        {
            // start with the known size 
            float size = pages * SizePerPage + CoverPagesSize;

            // add size of each file on disk
            foreach (DictionaryEntry dictionaryEntry in _objectMap)
            {
                AlbumRefData refData = dictionaryEntry.Value as AlbumRefData;
                size += refData.Size;
            }

            return size;
        }

        /// <summary>
        /// Treats each entry's name as a file path; every missing file is reported to errlog and to
        /// Trace, and the check goes on through all entries.
        /// </summary>
        public void ValidateReferences(IErrorLog errlog)
        {
            System.Diagnostics.Trace.WriteLine("Validating References");

            foreach (DictionaryEntry dictionaryEntry in _objectMap)
            {
                AlbumRefData refData = dictionaryEntry.Value as AlbumRefData;

                FileInfo file = new FileInfo(refData.Name);

                if (!file.Exists)
                {
                    string error = "Can't find the file \"" + refData.Name + "\".";
                    errlog.AddErrorMessage(error);

                    System.Diagnostics.Trace.WriteLine(error);
                }
            }

            System.Diagnostics.Trace.WriteLine("Reference checking Complete");

        }
    }
}
