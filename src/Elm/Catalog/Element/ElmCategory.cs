using System.Collections.Generic;
using Elm.DataLayer;
using Elm.Tools;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// Element category built from a data layer category
    /// </summary>
    public class ElmCategory : IElmCategory
    {
        private DLCategory _category;

        public ElmCategory(DLCategory category)
        {
            _category = category;
         }

        #region IElmCategory Members

        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName
        {
            get { return _category.Name; }
        }
        /// <summary>
        /// enumerate through Subcategories in current category
        /// </summary>
        public IEnumerable<ElmSubCategory> SubCategories
        {
            // This getter is lazy. Each enumeration builds new ElmSubCategory objects from the
            // current Subcategories list, so results are not shared between two enumerations.
            get 
            {
                List<DLSubCategory> subCategories = _category.Subcategories;
                // A null Subcategories list throws here, but only when enumeration starts, not
                // when the property is read.
                foreach (DLSubCategory subcategory in subCategories)
                {
                   yield return NewSubCategory(subcategory);
                }
            }
        }

        /// <summary>
        /// Each DLItem becomes one entry holding its name, a builder for its elm object and a
        /// builder for its thumbnail bytes. The entries keep the DLItem order.
        /// </summary>
        private ElmSubCategory NewSubCategory(DLSubCategory subCategory)
        {
            ElmSubCategory subCat = new ElmSubCategory(subCategory);
            subCat.Name = subCategory.Name;
            //iterate over the DLItems and create an ElmSubCategoryItem for each
            foreach (DLItem dlItem in subCategory.Items)
            {
                ElmSubCategoryItem elmSubCategoryItem = new ElmSubCategoryItem();
                elmSubCategoryItem.Name = dlItem.Name;
                //this is imp part:
                //instruct how to create a elm object for the dlitem
                ElmDbbuilder elmBuilder = new ElmDbbuilder(dlItem);
                //instruct how to retrieve the image from DLObject thumb data
                ByteThumbBuilder thumbBuilder = new ByteThumbBuilder(dlItem.ThumbNail);
                
                elmSubCategoryItem.ElmBuilder = elmBuilder;
                elmSubCategoryItem.Thumbbuilder = thumbBuilder;

                subCat.Add(elmSubCategoryItem);
            }//close foreach

            return subCat;
        }


        #endregion
    }

}
