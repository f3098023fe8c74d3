/*
 * Extends Piccolo's selection handler for the editor canvas. A right-click clears the selection
 * and raises ElementMenuEnable with the view position and picked node, and clicks on the canvas
 * background node skip base selection and never start a drag. Dragging goes through a
 * CrashDetector that is started on the picked node, gets first say over each delta, and is ended
 * before the canvas is told the selection moved. Selected nodes get bounds handles whose resize
 * and rotation callbacks are forwarded to the registered resize callback and the Rotation event.
 */
using System;
using System.Windows.Forms;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Event;
using UMD.HCIL.PiccoloX.Nodes;
using UMD.HCIL.PiccoloX.Components;
using UMD.HCIL.PiccoloX.Events;

using Elm.Draw;
using Elm.Piccolo;


namespace Elm.Piccolo
{
    class PicSelectionEventHandlerX : PSelectionEventHandler
    {
        public delegate void HandleElementMenuEnable(Object sender, ElementMenuEnableArgs args);
        public delegate void HandleElementMenuDisable(Object sender, ElementMenuEnableArgs args);
        
        public delegate void RotationHandler(Object sender, RotationHandlerArgs args);
        public delegate void OnPNodeResize(Object sender, ResizingArgs args);

        
        RotationBoundsHandles _rotationHandle;
      
        ElementMenu _contextMenu;

        OnPNodeResize _resizeProc;

        ECanvas _canvas;

        CrashDetector _crashDetector;

        private PNode draggedNode;

        protected virtual PNode DraggedNode
        {
            get { return draggedNode; }
            set { draggedNode = value; }
        }

        /// <summary>
        /// The same node is passed as both base arguments; the constructor also enables dropping on
        /// the canvas and binds the detector to it.
        /// </summary>
        public PicSelectionEventHandlerX(PNode selectableParent, ECanvas canvas): base(selectableParent,selectableParent)
        {
            _canvas = canvas;
            _canvas.AllowDrop = true;
            _crashDetector = new CrashDetector(_canvas);
        }

        public override void OnMouseDown(object sender, PInputEventArgs e)
        {
            // The selection is cleared before the menu event is raised; the click still reaches
            // base handling below unless it hit the background.
            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.PointF location = e.Camera.LocalToView(e.CanvasPosition);

              this. UnselectAll();

                OnElementMenuEnable(location, e.PickedNode);

              
            }

            // Base selection handling never runs for the background node.
            if (e.PickedNode != _canvas.BackgroundNode)
            {
            base.OnMouseDown(sender, e);
            }

            if (e.PickedNode != null)
            {
                Console.WriteLine("PickedNode: " + e.PickedNode.Offset);  
            }
            

         

            _canvas.PCanvas.Focus();
         

        }


        /// <summary>
        /// A drag starts only when base allows it, the picked node is not the top camera and it is
        /// not the background node.
        /// </summary>
        protected override bool ShouldStartDragInteraction(PInputEventArgs e)
        {
            bool result = base.ShouldStartDragInteraction(e);

            if (result)
                result = e.PickedNode != e.TopCamera;

            if (e.PickedNode == _canvas.BackgroundNode)
            {
                result = false;
            }
            
            return result;
        }

        /// <summary>
        /// Base runs first, then the detector is started on the node, then the node is recorded;
        /// OnDrag moves nothing while DraggedNode is null.
        /// </summary>
        protected override void OnStartDrag(object sender, PInputEventArgs e)
        {
            base.OnStartDrag(sender, e);
            this._crashDetector.Start(e.PickedNode);
            this.DraggedNode = e.PickedNode;
        }

        protected override void OnDrag(object sender, PInputEventArgs e)
        {
            // The detector sees every drag event, even while DraggedNode is null.
            bool handledByDetector = this._crashDetector.DragSelection(e.Delta);
            // A move is skipped when the detector handles it or when the canvas delta is zero on
            // both axes.
            if ((this.DraggedNode != null) && (handledByDetector == false))
            {
                System.Drawing.SizeF sizeF = e.CanvasDelta;
                if (sizeF.Width != 0 || e.CanvasDelta.Height != 0)
                {
                    base.OnDrag(sender, e);

                }
            }
        }

        /// <summary>
        /// Ends the detector and clears the dragged node before telling the canvas about the move;
        /// the backing field is cleared directly, bypassing any override of DraggedNode.
        /// </summary>
        protected override void OnEndDrag(object sender, PInputEventArgs e)
        {
            this._crashDetector.End();
            this.draggedNode = null;
            this._canvas.OnMoved(this);
            base.OnEndDrag(sender, e);
            
        }


        #region ElementMenu Delegate methods

        public event HandleElementMenuEnable ElementMenuEnable;
        /// <summary>
        /// Raised only when a handler is attached; the args carry the view-space location and the
        /// picked node, which may be null.
        /// </summary>
        void OnElementMenuEnable(System.Drawing.PointF location, PNode pickedNode)
        {
            if (ElementMenuEnable != null)
            {
                ElementMenuEnableArgs args = new ElementMenuEnableArgs();
                args.Location = location;
                args.Node = pickedNode;

                ElementMenuEnable(this, args);

               
            }
        }

        public event HandleElementMenuEnable ElementMenuDisable;

        void OnElementMenuDisable()
        {
            if (_contextMenu != null)
            {
               _contextMenu = null;
            }
        }

        #endregion

        #region PNode resize callbacks

        /// <summary>
        /// Only one callback is kept; a later call replaces the earlier one.
        /// </summary>
        public void SetOnPNodeResizeCallback(OnPNodeResize resizeProc)
        {
            _resizeProc = resizeProc;
        }

        /// <summary>
        /// Handed to the bounds handles in DecorateSelectedNode; does nothing while no callback is
        /// set.
        /// </summary>
        public void Resizing(Object sender, ResizingArgs args)
        {
            if (_resizeProc != null)
            {
                _resizeProc(sender, args);
            }
        }

        #endregion

        /// <summary>
        /// Base is not called, so these handles take the place of the default ones; rotation is
        /// subscribed only when AddBoundsHandlesToX returns a handle, and _rotationHandle keeps
        /// just the latest one.
        /// </summary>
        public override void DecorateSelectedNode(PNode node)
        {
             _rotationHandle = PicBoundsHandleX.AddBoundsHandlesToX(node, Resizing,_canvas);

             if (_rotationHandle != null)
             {
                _rotationHandle.Rotation += OnRotation; 
             }
        }

        #region Rotation

        public event RotationHandler Rotation;

        /// <summary>
        /// Forwards the original sender, the rotation handle, unchanged.
        /// </summary>
        void OnRotation(Object sender, RotationHandlerArgs args)
        {
            if (Rotation != null)
            {
                Rotation(sender, args);
            }

        }

        #endregion

      
    }
}
