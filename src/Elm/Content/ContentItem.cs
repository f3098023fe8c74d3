/*
 * Pairs a code name with a display name as two separately settable strings; nothing checks or
 * defaults them, so both start as null.
 */
using System.ComponentModel;
using System.Drawing.Imaging;

namespace Elm.Content
{
    public class ContentItem
    {
        private string _codeName;
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; }
        }
        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
    }
}
