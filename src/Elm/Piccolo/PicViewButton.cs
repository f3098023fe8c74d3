using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using Elm.Draw;
using Elm.Piccolo;

namespace Elm.Piccolo
{
    /// <summary>
    /// A Piccolo node that acts as a view button. It always shows its main image and adds its focus
    /// image as a second child while highlighted. Navigate is wired to the canvas's OnNavigate when
    /// the button is built, and OnNavigate raises it with NavCommand.Next.
    /// </summary>
    public class PicViewButton : PNode, IHighLight
    {
        private bool _highlight = false;
        private PImage _focusNode = null;

        #region Constructors and Finalizers

        public PicViewButton(NavigateSet set, VCanvas canvas)
        {
            // Add our handler to the navigate event
            Navigate += new NavigateHandler(canvas.OnNavigate);
            PImage mainNode = new PImage(set.Main);
            this.AddChild(mainNode);
            // The focus image is created here but attached only on highlight, and is then added
            // after the main image, so Piccolo draws it on top.
            this._focusNode = new PImage(set.Focus);
        }

        #endregion Constructors and Finalizers
        #region ElementEvents

        public event NavigateHandler Navigate;

        #endregion ElementEvents
        #region ElementEventHandlers

        public void OnNavigate()
        {
            if (Navigate != null)
                Navigate(this, new NavigatEventArgs(NavCommand.Next));
        }

        #endregion ElementEventHandlers
        public bool Highlight
        {
            set
            {
                // Only a change of state touches the children, so setting the same value twice
                // does not add or remove the focus image a second time.
                if (value == true && _highlight == false)
                {
                    _highlight = true;
                    this.AddChild(_focusNode);
                    this.Repaint();
                }
                else if (value == false && _highlight == true)
                {
                    _highlight = false;
                    this.RemoveChild(_focusNode);
                }
            }
            get { return _highlight; }
        }

        public delegate void NavigateHandler(object sender, NavigatEventArgs args);
    }
}
