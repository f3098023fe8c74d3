/*
 * ElmImage variant that returns the requested insert size unchanged, so a border is placed at the
 * size it is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Elm.Draw
{
    [Serializable]
    public class ElmBorder : ElmImage
    {
        public ElmBorder(Image image)
            : base(image)
        {
        }

        protected override Size SetDefaultInsertSize(Size size)
        {
            return size;
        }

    }


}
