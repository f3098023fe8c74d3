/*
 * Wraps a DotNetBar ButtonItem as a popup menu. Each added entry becomes a sub-item of that
 * ButtonItem. Show registers the menu as a popup with the shared DotNetBarManager from the
 * FormInformation singleton and opens it at a rounded screen point. Entries must be added before
 * Show, because Show only displays the current sub-items.
 */
using System;
using DevComponents.DotNetBar;
using System.Drawing;

namespace Elm.DotNetBar
{
    public class DnbContextMenu : IPopupMenu
    {
        private ButtonItem _menu = null;

        public DnbContextMenu()
        {
            _menu = new ButtonItem();
            // The handler is static and taken off before it is added, so the shared DotNetBar
            // manager holds one ItemClick subscription and no menu instance.
            this.GetDotNetBarManager().ItemClick -= new EventHandler(DotNetBarManager_ItemClick);
            this.GetDotNetBarManager().ItemClick += new EventHandler(DotNetBarManager_ItemClick);
        }

        #region IPopupMenu Members

        public void AddTextMenuItem(String name, String text, Image image, EventHandler handler, bool beginGroup)
        {
            ButtonItem item = new ButtonItem(name, text);
            // A null handler is allowed; the entry is still added but wires no click action.
            if (handler != null)
                item.Click += handler;
            item.Image = image;
            item.BeginGroup = beginGroup;
            _menu.SubItems.Add(item);
        }

        public void AddColorPicker(String name, String text, Image image, EventHandler handler, bool beginGroup)
        {
            ColorPickerDropDown item = new ColorPickerDropDown(name, text);
            // Turning off theme colours leaves only the picker's standard colour set.
            item.DisplayThemeColors = false;
            item.Image = image;
            item.BeginGroup = beginGroup;
            _menu.SubItems.Add(item);
            // The handler is attached only after the item is in the menu and gets the picker's
            // SelectedColorChanged event, not a Click.
            item.SelectedColorChanged += handler;
        }
        public void SetColorMenuState(bool state)
        {
            // The item is looked up by the name "ChangeColor", so the call does nothing unless an
            // entry was added under exactly that name.
            if (_menu.SubItems.Contains("ChangeColor"))
            {
                ButtonItem item = (ButtonItem)_menu.SubItems["ChangeColor"];
                if (item != null)
                    item.Visible = state;
            }
        }

        private DevComponents.DotNetBar.DotNetBarManager GetDotNetBarManager()
        {
            return FormInformation.GetInstance().DotNetBarManager;
        }

        public void Show(PointF location)
        {

            // Point.Round rounds each coordinate to the nearest integer, so (10.6, 3.2) becomes
            // (11, 3).
            Point point = Point.Round(location);

            _menu.Style = eDotNetBarStyle.VS2005;

            // The menu is registered with the shared manager before PopupMenu is called, and the
            // style is set again on every Show.
            GetDotNetBarManager().RegisterPopup(_menu);
            _menu.PopupMenu(point);
        }

        #endregion
        private static void DotNetBarManager_ItemClick(object sender, EventArgs e)
        {
        }


    }
}
