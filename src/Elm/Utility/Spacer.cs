using System.Windows.Forms;

namespace Elm.Utility
{
    /// <summary>
    /// An empty control that only keeps a gap between its neighbours in a layout panel.
    /// </summary>
    public class Spacer : Control
    {
        public Spacer()
        {
            TabStop = false;
        }
    }
}
