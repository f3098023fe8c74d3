/*
 * Keeps one shared registry that maps names to Windows Forms controls, so code can register a
 * control under a name and later fetch it through the single instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BraneDor;

namespace BraneDor
{
    class CreateControlList
    {
        private static CreateControlList _createList = new CreateControlList();
        private CreateControlList()
        {

        }
        public static CreateControlList GetInstance()
        {
            return _createList;
        }
        private Hashtable _controlMap = new Hashtable();
        public void AddControl(string name, Control control)
        {
            // Assigning by index replaces any control already stored under the same name.
            _controlMap[name] = control;
        }
        public Control GetControl(string name)
        {
            // An unregistered name yields null.
            Control control = null;
            if (_controlMap.Contains(name))
            {
                control = (Control)_controlMap[name];
            }
            return control;
        }
    }
}
