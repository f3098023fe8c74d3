/*
 * Keeps one pick collection each for albums, pages and drawing elements, and subscribes to each
 * collection's pick-change trigger in the constructor. The three handlers share one name, and the
 * delegate type of each subscription decides which overload is bound.
 */
using System.Windows.Forms;
using Elm;
using Draw = Elm.Draw;

namespace BraneDor
{
    public class AlbumTree
    {
        private TreeAlbumCollection _albumCollection;
        private TreePageCollection _pageCollection;
        private TreeElementCollection _elementCollection;

        public AlbumTree()
        {
            _albumCollection = new TreeAlbumCollection();
            _pageCollection = new TreePageCollection();
            _elementCollection = new TreeElementCollection();

            // PickTrigger<SBPixAlbum>.PickChangeHandler accepts only the PickArgs<SBPixAlbum>
            // overload, so each of these three lines binds its own handler even though the method
            // names match.
            _albumCollection.Trigger.PickChange += new PickTrigger<SBPixAlbum>.PickChangeHandler( Trigger_PickChange );
            _pageCollection.Trigger.PickChange += new PickTrigger<Page>.PickChangeHandler( Trigger_PickChange );
            _elementCollection.Trigger.PickChange += new PickTrigger<Draw.Element>.PickChangeHandler( Trigger_PickChange );
        }

        private void Trigger_PickChange( object sender, PickArgs<SBPixAlbum> args )
        {

        }
        private void Trigger_PickChange( object sender, PickArgs<Page> args )
        {

        }
        private void Trigger_PickChange( object sender, PickArgs<Draw.Element> args )
        {

        }

    }
    /// <summary>
    /// This class and the two below add nothing to PickCollection; each only closes its type
    /// argument and has an empty constructor.
    /// </summary>
    public class TreeAlbumCollection : PickCollection<SBPixAlbum>
    {
        public TreeAlbumCollection()
        {
        }
    }
    public class TreePageCollection : PickCollection<Page>
    {
        public TreePageCollection()
        {
        }
    }

    public class TreeElementCollection : PickCollection<Draw.Element>
    {
        public TreeElementCollection()
        {
        }
    }
}
