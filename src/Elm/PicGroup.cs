/*
 * A Piccolo PNode subclass that adds no behavior; constructing it only runs PNode's constructor.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;

namespace Elm {
  class PicGroup : PNode {
    public PicGroup() {

    }
  }
}
