/*
 * NavigateSet pairs a navigation command with four images, one for each of the main, clear, focus
 * and select layers. GetLayer maps a NavigateLayer value to its image, and VerifyNavigateSet
 * accepts a set only when all four images are present.
 */
using System;
using System.Drawing;

namespace Elm.Draw
{
    [Serializable]
    public class NavigateSet
    {
        private NavCommand _command;

        private Image _main;
        private Image _clear;
        private Image _focus;
        private Image _select;

        public NavigateSet(NavCommand command, Image main, Image clear, Image focus, Image select)
        {
            _command = command;
            _main = main;
            _clear = clear;
            _focus = focus;
            _select = select;
        }

        /// <summary>
        /// Returns null for a value outside the four handled layers, and for a handled layer whose
        /// image is unset.
        /// </summary>
        public Image GetLayer(NavigateLayer layer)
        {
            Image retVal = null;
            switch (layer)
            {
                case NavigateLayer.Main:
                    retVal = this.Main; break;
                case NavigateLayer.Focus:
                    retVal = this.Focus; break;
                case NavigateLayer.Select:
                    retVal = this.Select; break;
                case NavigateLayer.Clear:
                    retVal = this.Clear; break;
            }
            return retVal;
        }

        #region Properties

        public NavCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public Image Main
        {
            get { return _main; }
            set { _main = value; }
        }

        public Image Clear
        {
            get { return _clear; }
            set { _clear = value; }
        }

        public Image Focus
        {
            get { return _focus; }
            set { _focus = value; }
        }

        public Image Select
        {
            get { return _select; }
            set { _select = value; }
        }
        #endregion Properties

        #region Functions
        /// <summary>
        /// Passing a null set throws NullReferenceException on the first property read.
        /// </summary>
        public static bool VerifyNavigateSet(NavigateSet set)
        {
            bool hasMain = set.Main != null;
            bool hasClear = set.Clear != null;
            bool hasFocus = set.Focus != null;
            bool hasSelect = set.Select != null;

            // A set missing even one layer fails; for example main, clear and focus set with
            // select null gives false.
            return hasMain && hasClear && hasFocus && hasSelect;
        }
        #endregion Functions
    }

}
