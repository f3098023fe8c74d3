/*
 * Holds the ContentItem array given to its constructor by reference, and its CodeNames property
 * returns null.
 */
namespace Elm.Content {
    public class ContentItemCollection {
        ContentItem[] _items;

        public ContentItemCollection(ContentItem[] items) {
          _items = items;
        }

        public string[] CodeNames { 
          get {
            return null;
          }
        }
    }
}
