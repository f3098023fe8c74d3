using System;
using Elm.Draw;
using System.Drawing;

namespace Elm.DotNetBar
{
    /// <summary>
    /// Adapts the abstract ElementMenu to the DotNetBar popup menu. Every call is passed on to one
    /// DnbContextMenu created in the constructor. Add calls also pass the base class's BeginGroup
    /// flag as it stands at that moment, so the flag decides grouping for each item as it is added.
    /// </summary>
    public class DnbElementMenu : ElementMenu
    {
        private DnbContextMenu _contextMenu = null;

        public DnbElementMenu(ECanvas canvas)
            : base(canvas)
        {
            _contextMenu = new DnbContextMenu();
        }

        #region ElementMenu Members

        public override void AddTextMenuItem(String name, String text, Image image, EventHandler handler)
        {
            // BeginGroup is read when the item is added; changing it later does not move items
            // that are already in the menu.
            this._contextMenu.AddTextMenuItem(name, text, image, handler, this.BeginGroup);
        }

        public override void AddColorPicker(String name, String text, Image image, System.EventHandler handler)
        {
            this._contextMenu.AddColorPicker(name, text, image, handler, this.BeginGroup);
        }
        public override void SetColorMenuState(bool state)
        {
            this._contextMenu.SetColorMenuState(state);
        }

        public override void Show(PointF location)
        {
            this._contextMenu.Show(location);
        }
        #endregion
    }
}
