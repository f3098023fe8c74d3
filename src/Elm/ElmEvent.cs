/*
 * Carries drawing-element changes from whoever makes them to subscribers. ElmTrigger exposes one
 * event per kind of change, and each On method raises it only when a handler is attached, building
 * the matching argument object. ElmEventArgs holds either one element, with a move or order
 * detail, or an element array, while ElmEventSelectArgs holds a selection list. RemoveAll detaches
 * the handlers of four events at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Elm.Draw;

namespace Elm
{
    public class ElmEventArgs
    {
        /// <summary>
        /// Each constructor fills only some fields, and the rest keep their defaults: null
        /// elements, PointF.Empty locations and ElementOrder.FRONT, the enum's zero value.
        /// </summary>
        public readonly Elm.Draw.Element Elm;
        public readonly Elm.Draw.Element[] Elms;
        public readonly ElmTrigger.ElementOrder Order;
        public readonly PointF OldLocation;
        public readonly PointF NewLocation;

        public ElmEventArgs(Elm.Draw.Element elm)
        {
            Elm = elm;
        }

        /// <summary>
        /// NewLocation is read from the element when the args are built, so build them after the
        /// move. For example, moving from 10,20 to 50,20 gives OldLocation 10,20 and NewLocation
        /// 50,20.
        /// </summary>
        public ElmEventArgs(Elm.Draw.Element elm, PointF oldLocation)
        {
            Elm = elm;
            this.OldLocation = oldLocation;
            this.NewLocation = elm.LocationF;
        }

        public ElmEventArgs(Elm.Draw.Element elm, ElmTrigger.ElementOrder order)
        {
            Elm = elm;
            Order = order;
        }

        public ElmEventArgs(Elm.Draw.Element[] elms)
        {
            Elms = elms;
        }
    }

    public class ElmEventSelectArgs
    {
        /// <summary>
        /// Holds a copy of the elements passed in; a null element array makes the array constructor
        /// throw NullReferenceException.
        /// </summary>
        public IList<Elm.Draw.Element> _selList = null;

        public ElmEventSelectArgs(Elm.Draw.Element elm)
        {
            _selList = new List<Elm.Draw.Element>();
            _selList.Add(elm);
        }

        public ElmEventSelectArgs(Elm.Draw.Element[] elms)
        {
            _selList = new List<Elm.Draw.Element>();
            for (int i = 0; i < elms.Length; i++)
                _selList.Add(elms[i]);
        }

        /// <summary>
        /// Returns a new array on each read, so changes to it leave the selection unchanged.
        /// </summary>
        public Elm.Draw.Element[] SelectedArray 
        {
            get
            {
                Elm.Draw.Element[] elms = new Elm.Draw.Element[_selList.Count];
                _selList.CopyTo(elms, 0);
                return elms;
            }
        }

        /// <summary>
        /// Unlike SelectedArray, yields the held list itself.
        /// </summary>
        public IEnumerable<Elm.Draw.Element> Selected
        {
            get
            {
                return _selList;
            }
        }
    }

    public class ElmTrigger
    {
        public enum ElementOrder { FRONT, BACK, UP, DOWN };

        public delegate void HandleAddElement(ElmEventArgs e);
        public event HandleAddElement AddElement;
        public void OnAddElement(Elm.Draw.Element elm)
        {
            if (AddElement != null)
            {
                AddElement(new ElmEventArgs(elm));
            }
        }

        public delegate void HandleAddNewElement(ElmEventArgs e);
        public event HandleAddNewElement AddNewElement;
        public void OnAddNewElement(Elm.Draw.Element elm)
        {
            if (AddNewElement != null)
            {
                AddNewElement(new ElmEventArgs(elm));
            }
        }

        public delegate void HandleDelElements(ElmEventArgs e);
        public event HandleDelElements DelElements;
        public void OnDelElements(Elm.Draw.Element[] elms)
        {
            if (DelElements != null)
            {
                DelElements(new ElmEventArgs(elms));
            }
        }

        public delegate void HandleSelectElementChange(ElmEventSelectArgs e);
        public event HandleSelectElementChange SelectElementChange;
        /// <summary>
        /// Single-element and multi-element selection changes both raise SelectElementChange;
        /// handlers tell them apart only by the number of elements in the list.
        /// </summary>
        public void OnSelectElementChange(Elm.Draw.Element elm)
        {
            if (SelectElementChange != null)
            {
                SelectElementChange(new ElmEventSelectArgs(elm));
            }
        }

        public void OnSelectElementsChange(Elm.Draw.Element[] elms)
        {
            if (SelectElementChange != null)
            {
                SelectElementChange(new ElmEventSelectArgs(elms));
            }
        }

        public delegate void HandleModifyElements(ElmEventArgs e);
        public event HandleModifyElements ModifyElements;
        public void OnModifyElements(Elm.Draw.Element[] elms)
        {
            if (ModifyElements != null)
            {
                ModifyElements(new ElmEventArgs(elms));
            }
        }

        public delegate void HandleResizeElement(ElmEventArgs e);
        public event HandleResizeElement ResizeElement;
        public void OnResizeElement(Elm.Draw.Element elm)
        {
            if (ResizeElement != null)
            {
                ResizeElement(new ElmEventArgs(elm));
            }
        }

        public delegate void HandleChangeElementOrder(ElmEventArgs e);
        public event HandleChangeElementOrder ChangeElementOrder;
        /// <summary>
        /// Passes the caller's args through unchanged, so the caller builds them, for example with
        /// the element-and-order constructor.
        /// </summary>
        public void OnChangeElementOrder(ElmEventArgs args)
        {
            if (ChangeElementOrder != null)
            {
                ChangeElementOrder(args);
            }
        }

        public delegate void HandleChangeElementRotation(ElmEventArgs e);
        public event HandleChangeElementRotation ChangeElementRotation;
        public void OnChangeElemenRotation(ElmEventArgs args)
        {
            if (ChangeElementRotation != null)
            {
                ChangeElementRotation(args);
            }
        }

        public delegate void HandleElementMoved(object sender, ElmEventArgs e);
        public event HandleElementMoved ElementMoved;
        /// <summary>
        /// The only event here with a sender argument; the caller's sender is passed on as given.
        /// </summary>
        public void OnElementMoved(object sender, ElmEventArgs e)
        {
            if (ElementMoved != null)
            {
                ElementMoved(sender, e);
            }
        }

        /// <summary>
        /// Drops every handler of DelElements, SelectElementChange, ModifyElements and AddElement;
        /// AddNewElement, ResizeElement, ChangeElementOrder, ChangeElementRotation and ElementMoved
        /// keep theirs.
        /// </summary>
        public void RemoveAll()
        {
            DelElements = null;
            SelectElementChange = null;
            ModifyElements = null;
            AddElement = null;
        }

    }
}
