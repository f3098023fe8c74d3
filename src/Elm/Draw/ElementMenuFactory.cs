/*
 * Assembles a fresh context menu on each call: Edit Text only for text elements, four stacking
 * items, Mirror and Flip only for mirrorable elements, a colour picker enabled only for die cuts,
 * and Delete last. Every item except Edit Text and the picker goes through AddCommandItem, which
 * runs a named command on the canvas's Commander.
 */
using System;
using System.Drawing;

using DevComponents.DotNetBar;

namespace Elm.Draw
{
    /// <summary>
    /// Builds the right-click menu of a canvas element. Each item runs the command that the Edit
    /// menu runs for the same change; subclasses only choose the menu type.
    /// </summary>
    public abstract class ElementMenuFactory
    {
        private ECanvas _canvas = null;

        public ElementMenuFactory(ECanvas canvas)
        {
            _canvas = canvas;
        }

        /// <summary>
        /// Subclasses return the concrete menu. It is requested once per ShowElementMenu call and
        /// given the canvas passed to the constructor.
        /// </summary>
        protected abstract ElementMenu NewElementMenu(ECanvas canvas);

        /// <summary>
        /// A new menu is built for every call, because its items act on the given element.
        /// </summary>
        public void ShowElementMenu(Element elm, Point screenPt)
        {
            ElementMenu menu = NewElementMenu(_canvas);

            ElmText text = elm as ElmText;
            if (text != null)
            {
                menu.AddTextMenuItem("EditText", "Edit Text...", null,
                    delegate(object sender, EventArgs e) { _canvas.EditText(text); });
                // The flag stays set until it is cleared, so each group resets it right after its
                // first item.
                menu.BeginGroup = true;
            }

            AddCommandItem(menu, "BringToFront", "Bring To Front", "MoveElementToFont", elm);
            menu.BeginGroup = false;
            AddCommandItem(menu, "SendToBack", "Send To Back", "MoveElementToBack", elm);
            AddCommandItem(menu, "MoveForward", "Move Forward", "MoveElementForeward", elm);
            AddCommandItem(menu, "MoveBackward", "Move Backward", "MoveElementBackward", elm);

            if (elm is IMirrorable)
            {
                menu.BeginGroup = true;
                // Mirror and Flip run the same command and differ only in the MirrorType. The pair
                // is passed as an object[] so AddCommandItem hands it over as two arguments.
                AddCommandItem(menu, "Mirror", "Mirror", "MirrorElement", new object[] { elm, MirrorType.MirrorX });
                menu.BeginGroup = false;
                AddCommandItem(menu, "Flip", "Flip", "MirrorElement", new object[] { elm, MirrorType.MirrorY });
            }

            menu.BeginGroup = true;
            menu.AddColorPicker("ChangeColor", "Change Color", null,
                delegate(object sender, EventArgs e)
                {
                    Color color = ((ColorPickerDropDown)sender).SelectedColor;
                    // The colour is read from the picker that raised the event, and elm is
                    // captured for this call only.
                    _canvas.Commander.Execute("ChangeDieCutColor", elm, color);
                });
            // The colour picker only applies to die cuts.
            menu.SetColorMenuState(elm is ElmDieCut);

            AddCommandItem(menu, "Delete", "Delete", "RemoveElement", elm);

            menu.Show(screenPt);
        }

        private void AddCommandItem(ElementMenu menu, string name, string text, string command, object args)
        {
            // Only Delete gets an icon.
            Image image = (name == "Delete") ? Elm.Properties.Resources.Delete : null;
            menu.AddTextMenuItem(name, text, image,
                delegate(object sender, EventArgs e)
                {
                    // An object[] is taken as the full argument list, while any other value, such
                    // as a lone element, is passed as a single argument.
                    object[] list = args as object[];
                    if (list != null)
                        _canvas.Commander.Execute(command, list);
                    else
                        _canvas.Commander.Execute(command, args);
                });
        }
    }
}
