using System;
using Elm.Catalog.Core;
using Elm.DataLayer;
using Elm.Utility;
using Elm.Draw;

namespace Elm.Catalog.Element
{
    public class ElmSubCategory : Catalog<IElm>
    {
        private DLSubCategory _dlSub;
        #region Types
        public enum Types { Image, Background, Text, Frame, FrameImage, Navigation, Video, Photo };

        public static string GetTypeName(Types type)
        {
            // The "G" format gives the member name, so Types.FrameImage becomes "FrameImage",
            // which GetType parses back.
            return type.ToString("G");
        }

        public static Types GetType(string typeName)
        {
            // This lookup is case-sensitive. It throws on an unknown name or on null.
            return (Types)Enum.Parse(typeof(Types), typeName);
        }
        #endregion

        /// <summary>
        /// This ele category is always created via ElmCategory
        /// to ensure that the logic pertaining to ElmCategory is applied
        /// excplicitly. Since ElmCategory knows about it's SubCategories we can
        /// delegate the construction properly.
        /// </summary>
        /// <param name="dlSubCategory"></param>
        public ElmSubCategory(DLSubCategory dlSubCategory)
        {
            _dlSub = dlSubCategory;
           
        }


        public DLSubCategory GetDataObject
        {
            get { return _dlSub; }
        }
		
    }
}
