using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Event;
using Elm.Piccolo;
using Elm.Draw;


namespace Elm
{
    /// <summary>
    /// Carries the array of canvas elements for a canvas event; it stays null until Elements is
    /// set.
    /// </summary>
    public class ECanvasEventArgs
    {
        private Element[] _elements = null;
        public Element[] Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }
    }
}
