/*
 * Builds the Piccolo scene for one picture by turning its elements into nodes on the canvas layer
 * or on a separate button layer attached to the camera. Load needs a picture before anything else,
 * since GetCanvasSize throws until _picture is set. It then clears both layers, sets each
 * navigable element's layer and adds the nodes. MakeElmButton and MakeDalnoLio pick each image
 * according to that navigation layer, so the NavigateLayer property decides what navigable
 * elements look like. ShowNavigate and ShowDrawing select which kinds of element are drawn at all.
 */
using System;
using System.Drawing;

using Elm.Draw;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;


namespace Elm.Piccolo
{
    using DalnoLio = Elm.Draw.DalnoLio;
    public class PicRenderFactory : PicCanvasFactory
    {
        public PicRenderFactory(PCanvas canvas) : base(canvas) 
        {
            _canvas = canvas;
            _showNavigate = true;
            _showDrawing = true;

            // Must follow the assignment of _canvas, because AddButtonLayer attaches the layer to
            // that canvas's camera.
            AddButtonLayer();

            // Focus draws in full red and Select in the darker 192 red, which keeps the two states
            // visually apart.
            _highlightColor = Color.FromArgb(255, 0, 0);
            _selectColor = Color.FromArgb(192, 0, 0);
        }


        #region Properties

        public bool ShowNavigate
        {
            get { return _showNavigate; }
            set { _showNavigate = value; }
        }

        public bool ShowDrawing
        {
            get { return _showDrawing; }
            set { _showDrawing = value; }
        }

        public PCanvas Canvas
        {
            get { return _canvas; }
            set
            {
                // The button layer moves to the new canvas's camera.
                _canvas.Camera.LayersReference.Remove(_buttonLayer);
                _canvas = value;
                _canvas.Camera.AddLayer(_buttonLayer);
            }
        }

        public NavigateLayer NavigateLayer
        {
            get { return _navigateLayer; }
            set { _navigateLayer = value; }
        }

#endregion

        #region private methods

        private void AddButtonLayer()
        {
            _buttonLayer = new PLayer();
            _buttonLayer.Pickable = false;
            _canvas.Camera.AddLayer(_buttonLayer);
        }
        #endregion

        #region overrides of Factory Methods

         /// <summary>
        /// Convert an Image into a PNode
        /// If elm is a clickable item, make an image to highlight it.
        /// </summary>
        public override PNode MakeElmButton(ElmButton elm)
        {
            // The button's image is the entry for its current navigation layer in its NavigateSet.
            NavigateLayer layer = elm.NavigationLayer;
            NavigateSet set = elm.NavigateSet;
            Image image = set.GetLayer(layer);
            return new PImage(image);
        }

        public override PNode MakeDalnoLio(DalnoLio elm)
        {
            NavigateLayer navLayer = elm.NavigationLayer;
            Image image = null;

            // Any layer value outside these four leaves image null.
            if (navLayer == NavigateLayer.Clear)
            {
                image = DalnoLio.MakeClearImage(elm.SizeF);
            }
            else if (navLayer == NavigateLayer.Focus)
            {
                image = DalnoLio.MakeHighlightImage(elm.SizeF, _highlightColor);
            }
            else if (navLayer == NavigateLayer.Select)
            {
                image = DalnoLio.MakeHighlightImage(elm.SizeF, _selectColor);
            }
            else if (navLayer == NavigateLayer.Normal)
            {
                image = elm.VideoSource.Image;
            }

            return new PImage(image);
        }
        #endregion

        /// <summary>
        /// Adds a 720 by 540 empty node and a 2000 by 1000 filled rectangle, both sent to the back.
        /// The rectangle moves back last, so it ends up behind the node as the outermost
        /// background.
        /// </summary>
        public void LoadOuterBack()
        {
            PNode node;

            node = new PNode();
            node.Bounds = new RectangleF(0, 0, GetOuterBackWidth(), GetOuterBackHeight()); 
            _canvas.Layer.AddChild(node);
            node.MoveToBack();

            PPath rect = PPath.CreateRectangle(0,0,2000,1000);
            rect.Brush = Brushes.AliceBlue;			
            rect.Pen =new Pen(Brushes.BurlyWood);
            _canvas.Layer.AddChild(rect);
            rect.MoveToBack();
        }

        private int GetOuterBackWidth()
        {
            return 720;
        }

        private int GetOuterBackHeight()
        {
            return 540;
        }

        /// <summary>
        /// Replaces the canvas contents with the given picture, sizing the canvas from it and
        /// clearing previous nodes through Reset.
        /// </summary>
        public void Load(SBPix picture)
        {
            _picture = picture;

            _canvas.Size = GetCanvasSize();
            _canvas.Location = new Point(0, 0);
            Reset();

            bool foundBack = false;
            
            foreach (Element el in picture.Elements)
            {
                // Add the visual parts of the clickable elements to the _buttonLayer, 
                //so that the links between our elements don't prevent clicking.
                bool isNavigableElm   = el is INavigable && ShowNavigate;
                bool isNotNavigableElm = !(el is INavigable) && ShowDrawing;

                // Set before MakeDraw so the node gets the image for the factory's current
                // navigation layer.
                if (isNavigableElm)
                {
                    (el as INavigable).NavigationLayer = NavigateLayer;
                }

                if (isNavigableElm || isNotNavigableElm)
                {
                    PNode node = MakeDraw(el);
                  

                    node.MoveToFront();

                    if (el is ElmButton)
                    {
                        _buttonLayer.AddChild(node);
                    }
                    else
                        _canvas.Layer.AddChild(node);



                    // A sequence order of 0 marks the background element, which is sent behind the
                    // other nodes of its own layer. Only drawn elements count, so one skipped by
                    // ShowNavigate or ShowDrawing does not set foundBack.
                    if (el.RequiredSequenceOrder == 0)
                    {
                        node.MoveToBack();
                        foundBack = true;
                    }
                }

 
            }

            // Without a background element, an empty node spanning the canvas is added. For a
            // picture of 800 by 600, this gives bounds of 0, 0, 800, 600.
            if (!foundBack)
            {
                PNode node = new PNode();
                node.Bounds = new RectangleF(0, 0, _canvas.Size.Width, _canvas.Size.Height);
                this._canvas.Layer.AddChild(node);
            }
        }


        /// <summary>
        /// Empties both layers but keeps the button layer attached to the camera.
        /// </summary>
        public void Reset()
        {
            _canvas.Layer.RemoveAllChildren();
            _buttonLayer.RemoveAllChildren();
        }




        /// <summary>
        /// Throws InvalidOperationException if no picture has been given through Load.
        /// </summary>
        protected override Size GetCanvasSize()
        {
            if (_picture == null)
            {
                string message = "Need to initilaize _picture";

                throw new InvalidOperationException(message);
            }

            return _picture.Size;


        }

        #region Private Vars


        PCanvas _canvas;
        SBPix _picture;
        bool _showNavigate;
        bool _showDrawing;
        NavigateLayer _navigateLayer;
        PLayer _buttonLayer;

        Color _highlightColor;
        Color _selectColor;

        #endregion
    }
}
