/*
 * Reports how shopping ended: the parameterless constructor marks no purchase and leaves Downloads
 * null, while passing a download list marks a purchase and keeps that list.
 */
namespace Elm.Content
{
    /// <summary>
    /// Summary description for ShoppingCompleteArgs.
    /// </summary>
    public class ShoppingCompleteArgs
    {
        private bool _purchase;
        private string[] _downloads;

        public ShoppingCompleteArgs()
        {
            _purchase = false;
        }

        /// <summary>
        /// The array reference is stored as given, so later changes by the caller show through
        /// Downloads.
        /// </summary>
        public ShoppingCompleteArgs(string[] downloads)
        {
            _purchase = true;
            _downloads = downloads;
        }

        public bool Purchase
        {
            get { return _purchase; }
            set { _purchase = value; }
        }

        public string[] Downloads
        {
            get { return _downloads; }
            set { _downloads = value; }
        }
    }
}
