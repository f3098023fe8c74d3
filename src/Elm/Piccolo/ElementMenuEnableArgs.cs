/*
 * Carries a Piccolo node and a floating-point location as a settable pair, with no checks or logic
 * in either property.
 */
using System.Drawing;
using UMD.HCIL.Piccolo;

namespace Elm.Piccolo
{
    public class ElementMenuEnableArgs
    {

        private PointF _location;

        private PNode _node;

        public PNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public PointF Location
        {
            get { return _location; }
            set { _location = value; }
        }

    }
}
