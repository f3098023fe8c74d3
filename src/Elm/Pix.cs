/*
 * Pix is an item with a name and an integer id. SBPixGroup adds an ordered list of Page objects
 * that can be added, inserted, removed, tested and enumerated.
 */
using System;
using Elm;
using UMD.HCIL.Piccolo.Nodes;
using System.Collections.Generic;

namespace Elm
{
    public class Pix
    {
        private string _name;
        private int _id;

        public Pix(string name)
        {
            // An empty name becomes "unknown", while null is kept as null; the Name setter and the
            // parameterless constructor skip this substitution.
            _name = (name == string.Empty) ? "unknown": name;
        }

        public Pix(int id, string name)
        {
            _name = (name == string.Empty) ? "unknown": name;
            _id = id;
        }

        public Pix()
        { }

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
    }

    public class SBPixGroup : Pix
    {
        private List<Page> _list = new List<Page>();

        public SBPixGroup(string name)
            : base(name)
        { }
        
        public void Add(Page pix)
        {
            // Duplicates are allowed, so the same page can appear more than once.
            _list.Add(pix);
        }

        public void InsertItem(int index, Page pix)
        {
            _list.Insert(index, pix);
        }

        public void ClearPages()
        {
            _list.Clear();
        }

        /// <summary>
        /// Null returns false without touching the list; otherwise only the first matching page is
        /// removed.
        /// </summary>
        public bool Remove(Page pix)
        {
            if (pix == null)
            {
                return false;
            }

            return _list.Remove(pix);
        }

        public bool Contains(Page pix)
        {
            if (pix == null)
            {
                return false;
            }

            return _list.Contains(pix);
        }

        /// <summary>
        /// Items are yielded one at a time, so changing the list while a loop is running makes the
        /// list's enumerator throw; callers cannot change the list through this.
        /// </summary>
        public IEnumerable<Page> Pix
        {
            get
            {
                foreach (Page p in _list)
                {
                    yield return p;
                }
            }
        }
    }
}
