/*
 * A serializable picture holding a name, a size, a dirty flag and an ordered list of drawing
 * elements. A later position in the list is further front, as MoveToFront and MoveToBack show.
 * Add, MoveToBack and MoveBackward keep an element whose RequiredSequenceOrder is 0 ahead of the
 * others at index 0. ParamString flattens the name and each element's own parameters into one
 * string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

namespace Elm
{
    // Picture Data
    [Serializable()]
    public class SBPix
    {

        private string _name;
        private bool _dirty;
        private Size _size;
        /// <summary>
        /// Elements in stack order, back first.
        /// </summary>
        List<Draw.Element> _list = new List<Draw.Element>();

        public SBPix(string name, Size size)
        {
            // Only an empty name becomes "unknown". A null name is kept as null, and the Name
            // setter applies no such rule.
            _name = name == string.Empty ? "unknown" : name;
            _size = size;
        }

        public SBPix(string name)
        {
            _name = name == string.Empty ? "unknown" : name;
            _size = new Size(ElementConfig.DefaultPictureWidth, ElementConfig.DefaultPictureHeight);
        }

        [OnDeserialized()]
        void OnDeserialized(StreamingContext context)
        {
        }
    
        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }

        public void Clear()
        {
            _list.Clear();
        }

        public int ElementCount
        {
            get { return _list.Count; }
        }

        public void Add(Draw.Element elm)
        {
            if (elm.RequiredSequenceOrder == 0)
            {
                // An element with order 0 goes to index 0, ahead of anything added earlier.
                _list.Insert(0, elm);
                return;
            }
            _list.Add(elm);
        }

        public void Remove(Draw.Element elm)
        {
            if (_list.Contains(elm))
            {
                _list.Remove(elm);
            }
        }

        public void MoveToFront(Draw.Element elm)
        {
            if (_list.Contains(elm))
            {
                _list.Remove(elm);
                _list.Add(elm);
            }
        }

        public void MoveToBack(Draw.Element elm)
        {
            if (_list.Contains(elm))
            {
                _list.Remove(elm);
                // Stops behind an order-0 element at index 0: sending b back in [bg, a, b] gives
                // [bg, b, a].
                if (_list.Count > 0 && _list[0].RequiredSequenceOrder == 0)
                {
                    _list.Insert(1, elm);
                    return;
                }
                _list.Insert(0, elm);
            }
        }

        public void MoveForeward(Draw.Element elm)
        {
            if (_list.Contains(elm))
            {
                int i = _list.IndexOf(elm);
                // Swaps with the next element, and the last one stays put. Moving a in [a, b, c]
                // gives [b, a, c].
                int j = i + 1;
                if (j < _list.Count)
                {
                    _list.Remove(elm);
                    _list.Insert(j, elm);
                }
            }
        }

        public void MoveBackward(Draw.Element elm)
        {
            if (_list.Contains(elm))
            {
                int i = _list.IndexOf(elm);
                int j = i - 1;
                // Will not take index 0 from an order-0 element there, so in [bg, a], a stays put.
                bool blockedSequence = j == 0 && _list[0].RequiredSequenceOrder == 0;
                if (j >= 0 && !blockedSequence)
                {
                    _list.Remove(elm);
                    _list.Insert(j, elm);
                }
            }
        }

        public IEnumerable<Draw.Element> Elements
        {
            get
            {
                // Lazy iterator over the live list. Adding, removing or reordering while a caller
                // enumerates makes the next step throw InvalidOperationException.
                foreach (Draw.Element e in _list)
                {
                    yield return e;
                }
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public virtual string ParamString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Example with two elements: SBPix=pic,{p1},{p2}, with a trailing comma after the
                // last element.
                sb.Append("SBPix=" + Name);
                sb.Append(',');
                foreach (Draw.Element elm in Elements)
                {
                    sb.Append('{');
                    sb.Append(elm.ParamString);
                    sb.Append('}');
                    sb.Append(',');
                }
                return sb.ToString();
            }
        }
    }
}
