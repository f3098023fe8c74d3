/*
 * ElmPath is an element holding a GDI+ GraphicsPath by reference, so a caller that changes that
 * path object changes what the element holds.
 */
using System;

using System.Drawing.Drawing2D;


namespace Elm.Draw
{
	/// <summary>
	/// 元素 : 路徑
	/// </summary>
    [Serializable]
    public class ElmPath : Element
    {
        #region Instance Variables

        /// <summary>
        /// The path passed to the constructor is stored as is, without a copy.
        /// </summary>
        GraphicsPath _path;
        #endregion Instance Variables

        public ElmPath(GraphicsPath path)
        {
            _path = path;
        }
         #region Instance Properties

         public GraphicsPath Path
        {
            get { return _path; }
            set { _path = value; }
        }
         #endregion Instance Properties

    }
}
