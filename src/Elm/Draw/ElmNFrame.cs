/*
 * A group that holds frame, photo and background images and accepts dropped elements through
 * IElmHolder. An ElmFrameImage replaces Frame, any other ElmImage replaces Photo, and every other
 * element is refused.
 */
using System;
using System.Drawing;
using Elm.Draw;

namespace Elm.Draw {
  [Serializable]
  public class ElmNFrame: ElmGroup, IElmHolder {
    private Image _frame;
    private Image _photo;
    private Image _background;

    public ElmNFrame(Image frame, Image photo, Image background) {
      Frame = frame;
      Photo = photo;
      Background = background;
    }

    /// <summary>
    /// Adds to the child list only and does not change the three images.
    /// </summary>
    public override void Add(Element elm) {
      base.Add(elm);
    }


    public Image Photo {
      get { return _photo; }
      set { _photo = value; }
    }

    public Image Frame {
      get { return _frame; }
      set { _frame = value; }
    }

    public Image Background {
      get { return _background; }
      set { _background = value; }
    }

    #region IElmHolder Members

    public bool AllowsElement(Element elm) {
      return elm is ElmImage || elm is ElmFrameImage;
    }
    /// <summary>
    /// True indicates that Photo has been updated
    /// </summary>
    /// <param name="elm"></param>
    /// <returns></returns>

    public bool AddElement(Element elm) {
      bool rc = false;

      if (AllowsElement(elm)) {
        // Tested first, so the else branch only ever casts an ElmImage.
        if (elm is ElmFrameImage) {
          Frame = ((ElmFrameImage) elm).Image; 
        } else {
          Photo = ((ElmImage) elm).Image;
          // Only a photo change returns true. A frame change or a refused element returns false.
          rc = true;
        }
      }
      return rc;
    }
    #endregion
  } //__END_CLASS__
}
