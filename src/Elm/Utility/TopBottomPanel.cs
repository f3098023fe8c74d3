/*
 * An auto-sizing panel whose layout and preferred size both come from a TopBottomLayoutEngine it
 * owns.
 */
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;

namespace Elm.Utility
{
    public class TopBottomPanel : Panel
    {
        TopBottomLayoutEngine _layoutEngine = new TopBottomLayoutEngine();

        public TopBottomPanel()
        {
            AutoSize = true;
        }

        public override LayoutEngine LayoutEngine
        {
            get
            {
                return _layoutEngine;
            }
        }

        /// <summary>
        /// The proposed size is ignored; the engine computes the size from the panel alone.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return _layoutEngine.GetSize(this);
        }
    }
}
