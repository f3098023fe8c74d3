/*
 * Composes an image and a text caption into one Piccolo node. The constructor builds both
 * children, sets its own bounds to their union shrunk by 5 pixels on every side, and raises the
 * text above the image. Neither child is pickable, so picks land on this node.
 */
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
        PNode _imageNode;
        PNode _textNode;

        /// <summary>
        /// Image and text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="image"></param>
        public ETextImage(string text, Image image)
        {
            _text = text;
            _image = image;

            // Init has to run before UnionOfChildrenBounds is read, because the union comes from
            // the children it creates.
            this.Init();

            RectangleF bounds = this.UnionOfChildrenBounds;
            bounds.Inflate(-5, -5);
            this.Bounds = bounds;

            _textNode.MoveToFront();
        }     

        public override void LayoutChildren()
        {
            // Offset plus the node's own X and Y equals 100, so the text is drawn at (100, 100) in
            // this node's coordinates whatever its local position.
            _textNode.Offset = new PointF(100 - _textNode.X, 100 - _textNode.Y);
            Console.WriteLine(string.Format("Text Loc: {0} {0} {1}", 1, 2));
        }

        private void Init()
        {
            // Clearing first lets Init rebuild the children without stacking duplicates.
            this.RemoveAllChildren();

            _imageNode = new PImage(_image);
            _imageNode.Pickable = false;
            this.AddChild(_imageNode);

            _textNode = new PText(_text);
            _textNode.Pickable = false;
            this.AddChild(_textNode);
        }
    }
}
