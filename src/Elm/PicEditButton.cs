/*
 * PicEditButton is a Piccolo image node that shows a navigation set's main image on the edit
 * canvas. A double-click raises Navigate with NavCommand.Next, and Highlight switches a green
 * overlay on or off.
 */
using System.Drawing;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Event;

namespace Elm
{
    class PicEditButton : PImage, IHighLight
    {
        public event NavigateHandler Navigate;
        public delegate void NavigateHandler(object sender, Elm.Draw.NavigatEventArgs args);
        /// <summary>
        /// Only set.Main is used, as the displayed image; the canvas argument is not stored.
        /// </summary>
        public PicEditButton(Elm.Draw.NavigateSet set, EPCanvas ecanvas)
            : base(set.Main)
        {
            this.Pickable = false;
        }

        public void OnNavigate()
        {
            // With no subscribers the event field is null, so the check keeps a double-click from
            // throwing.
            if(Navigate != null)
                Navigate(this, new Elm.Draw.NavigatEventArgs(Elm.Draw.NavCommand.Next));
        }
        public override void OnDoubleClick(PInputEventArgs e)
        {
            this.OnNavigate();
            base.OnDoubleClick(e);
        }

        private bool _highlight;
        public bool Highlight
        {
            get { return _highlight; }
            set
            {
                // A repaint is requested only when the value actually changes; setting the same
                // value twice does nothing.
                if (value && !_highlight)
			    {
                    _highlight = true;
                    this.Repaint();
			    }
                else if (!value && _highlight)
                {
                    _highlight = false;
                    this.Repaint();
                }
            }
        }
        protected override void Paint(UMD.HCIL.Piccolo.Util.PPaintContext paintContext)
        {
 	        base.Paint(paintContext);
            if (_highlight)
            {
                Graphics g = paintContext.Graphics;
                using (SolidBrush p = new SolidBrush(Color.Green))
                {
                    // The fill is drawn after the base image, so a highlighted button shows solid
                    // green over the whole area given by FullBounds' width and height, starting at
                    // the local origin.
                    g.FillRectangle(p, 0, 0, this.FullBounds.Width, this.FullBounds.Height);
                }
            }
        }

    }
}
