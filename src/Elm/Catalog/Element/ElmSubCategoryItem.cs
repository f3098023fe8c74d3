using System;
using System.Linq;
using System.Drawing;

using Elm.Draw;
using Elm.Catalog.Core;
using Elm.Tools;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// Piccolo catalog items that are actually elements
    /// </summary>
    public class ElmSubCategoryItem : ICatalogItem<IElm>
    {
        /// <summary>
        /// The name of the element
        /// </summary>
        private String _name;

        /// <summary>
        /// The name of the element
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private String[] _tags;

        public String[] Tags
        {
            get { return _tags; }
            set { _tags = value; }
        }
        
        private IElmBuilder _elmBuilder;
        /// <summary>
        /// To keep a reference to the _builder to prevent it from garbage collection
        /// </summary>
        public IElmBuilder ElmBuilder
        {
            get { return _elmBuilder; }
            set { _elmBuilder = value; }
        }

        public IElm Element
        {
            // Every read returns a new element from the builder, never a cached one.
            get { return _elmBuilder.MakeElement(); }
        }

        private ThumbBuilder _thumbBuilder;

        public ThumbBuilder Thumbbuilder
        {
            get { return _thumbBuilder; }
            set { _thumbBuilder = value; }
        }

        /// <summary>
        /// returns the name of the element
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Catalog lists show the element name as its text.
            return this.Name;
        }

        public Image GetThumb()
        {
            // Throws if no thumbnail builder was set.
            return _thumbBuilder.Thumb;
        }
    }
}
