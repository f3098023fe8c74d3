using System;

using Elm.Draw;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using System.Drawing;


namespace Elm.Draw
{
    public class ETextImage : PNode
    {
        string _text;
        Image _image;
        PNode _ichild;
        PNode _tchild;

        /// <summary>
        /// Image and text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="image"></param>
        public ETextImage(string text, Image image)
        {
            _text = text;
            _image = image;

            // Init runs first because the bounds below come from the children's union.
            this.Init();

            RectangleF bounds = this.UnionOfChildrenBounds;
            // The bounds shrink by 5 on every side. For example, a 200x100 union at (0,0) becomes
            // 190x90 at (5,5).
            bounds.Inflate(-5, -5);
            this.Bounds = bounds;

            // Brings the text to the front so it draws over the image.
            _tchild.MoveToFront();
        }     

        public override void LayoutChildren()
        {
            // Offset plus X puts the text's left edge at 100 and its top at 100 in parent
            // coordinates.
            _tchild.Offset = new PointF(100 - _tchild.X, 100 - _tchild.Y);
            Console.WriteLine(string.Format("Text Loc: {0} {0} {1}", 1, 2));
        }

        private void Init()
        {
            // Clearing first keeps repeated Init calls from stacking children.
            this.RemoveAllChildren();

            _ichild = new PImage(_image);
            _ichild.Pickable = false;
            this.AddChild(_ichild);

            _tchild = new PText(_text);
            _tchild.Pickable = false;
            this.AddChild(_tchild);
        }
    }
}
