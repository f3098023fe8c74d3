/*
 * An element holding an ordered list of child elements. Add appends, allowing duplicates, and
 * Elements yields the children lazily without exposing the list itself.
 */
using System;
using System.Collections.Generic;
using Elm.Draw;

namespace Elm {
  [Serializable]
  public class ElmGroup: Element {
    private List<Element> _list = new List<Element>();

    public virtual void Add(Element elm) {
      _list.Add(elm);
    }

    public IEnumerable<Element> Elements {
      get {
        foreach (var element in _list) {
          yield return element;
        }
      }
    }

  } //__END_CLASS__
}
