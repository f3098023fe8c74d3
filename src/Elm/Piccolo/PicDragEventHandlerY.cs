/*
 * A Piccolo drag handler that adds nothing to PDragEventHandler, so dragging behaves exactly as
 * the base class does.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Activities;
using UMD.HCIL.Piccolo.Util;
using UMD.HCIL.Piccolo.Nodes;
using System.Windows.Forms;
using UMD.HCIL.PiccoloX;

namespace Elm.Piccolo {
  public class PicDragEventHandlerY : PDragEventHandler {
    public PicDragEventHandlerY() {
      }
  }
}
