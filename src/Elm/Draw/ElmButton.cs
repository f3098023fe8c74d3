using System;

namespace Elm.Draw
{
    /// <summary>
    /// Navigation button of a page (Prev, Next, ...). It draws the image of its NavigateSet that
    /// belongs to the current navigation layer and takes the size of the set's main image.
    /// </summary>
    [Serializable]
    public class ElmButton : Element, INavigable
    {
        private NavigateSet _navigateSet;
        private NavCommand _command;
        private NavigateLayer _navigationLayer;
        private bool _pick;

        public ElmButton(NavigateSet set, NavCommand command)
            : base()
        {
            _navigateSet = set;
            _command = command;
            _navigationLayer = NavigateLayer.Main;
            if (set.Main != null)
            {
                SizeF = set.Main.Size;
            }
        }

        public NavigateSet NavigateSet
        {
            get { return _navigateSet; }
        }

        #region INavigable Members

        public NavCommand Command
        {
            get { return _command; }
        }

        public bool Pick
        {
            get { return _pick; }
            set { _pick = value; }
        }

        public NavigateLayer NavigationLayer
        {
            get { return _navigationLayer; }
            set { _navigationLayer = value; }
        }

        #endregion
    }
}
