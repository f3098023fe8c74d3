using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elm.Draw
{
    /// <summary>
    /// Defines the menu interface that a canvas element uses to build and show its context menu. A
    /// concrete subclass supplies the toolkit. The base class keeps the canvas and a BeginGroup
    /// flag, which subclasses read when an item is added.
    /// </summary>
    public abstract class ElementMenu
    {
        #region Members

        private ECanvas _canvas = null;
        private bool _beginGroup = false;

        #endregion Members

        #region Abstract Interface

        public abstract void AddTextMenuItem(String name, String text, Image image, EventHandler handler);
        public abstract void AddColorPicker(String name, String text, Image image, EventHandler handler);
        public abstract void SetColorMenuState(bool state);
        public abstract void Show(PointF location);

        #endregion Abstract Interface

        public ElementMenu(ECanvas canvas)
        {
            _canvas = canvas;
        }

        /// <summary>
        /// The flag stays set until it is changed, so every item added while it is true starts a
        /// new group.
        /// </summary>
        public bool BeginGroup
        {
            get { return _beginGroup; }
            set { _beginGroup = value; }
        }

    }
}
