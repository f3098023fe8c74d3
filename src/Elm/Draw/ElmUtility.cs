/*
 * Filters elements down to those implementing INavigable and puts them in a new list in input
 * order. An empty input gives an empty list.
 */
using System.Collections.Generic;
using Elm.Draw;

namespace Elm.Draw {
  public class ElmUtility {
    public static ICollection<Element> GetNavigable(IEnumerable<Element> elements) {
      var rc = new List<Element>();
      foreach (var elem in elements) {
        if (elem is INavigable) {
          rc.Add(elem);
        }
      }
      return rc;
    }
  }
} //__END_NAMESPACE__
