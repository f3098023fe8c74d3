/*
 * Loads every category from the shared data model at construction and wraps each one in an
 * ElmCategory. GetCategoryList and Categories both hand out that same list, not a copy.
 */
using System.Collections.Generic;

namespace Elm.Catalog.Element
{
    public class ElmCategoryManager
    {
        List<IElmCategory> _categories;

        public ElmCategoryManager()
        {
            _categories = new List<IElmCategory>();
            BuildCategories();
        }

        /// <summary>
        /// Appends to the existing list, so a second call duplicates every category.
        /// </summary>
        public void BuildCategories()
        {
            Elm.DataLayer.ElmDataModel data = Elm.DataLayer.ElmDataModel.GetInstance();

            foreach (Elm.DataLayer.DLCategory dlCat in data.Categories)
            {
                ElmCategory cat = new ElmCategory(dlCat);
                _categories.Add(cat);
            }            
        }

        public List<IElmCategory> GetCategoryList()
        {
            return _categories;
        }

        public IEnumerable<IElmCategory> Categories
        {
            get { return _categories; }
        }

    }
}
