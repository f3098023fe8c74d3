/*
 * Supplies a panel that sizes itself automatically and hands its layout to a FlankerLayoutEngine,
 * which also determines the panel's preferred height.
 */
using System.Windows.Forms;
using System.Drawing;
using Elm.Utility;

namespace Elm.Utility
{
    public class FlankerPanel : Panel
    {
        FlankerLayoutEngine _layoutEngine = new FlankerLayoutEngine();
        public FlankerPanel()
        {
            this.AutoSize = true;
        }
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get
            {
                return _layoutEngine;
            }
        }
        /// <summary>
        /// Ignores proposedSize: the width stays the panel's current width and only the height
        /// comes from the layout engine.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            int height = _layoutEngine.GetHeight(this);
            int width = this.Width;
            return new Size(width,height);            
        }
    }
}
