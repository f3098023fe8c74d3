/*
 * An ElmImage that also carries a foreground Color. Both constructors leave the color at its
 * default value.
 */
using System;
using System.Drawing;

namespace Elm.Draw {
  [Serializable]
  public class ElmDieCut : ElmImage {
    private Color _foreColor;
    public ElmDieCut() {
    }

    public ElmDieCut(Image image) : base(image) {
    }

    public Color ForeColor {
      get {
        return _foreColor;
      }
      set {
        _foreColor = value;
      }
    }
  }
}
