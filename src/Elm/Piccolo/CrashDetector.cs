/*
 * Detects overlaps between navigable nodes, and nodes placed outside the camera view, while a
 * DalnoLio node is moved, resized or rotated. Start picks the dragged node, gathers every
 * navigable node from the camera's layers and notes whether the node already overlaps. Each Drag
 * call lazily creates a changer for the session, applies the change, and undoes it if the result
 * crashes unless the starting overlap is still allowed, showing a CrashWarn either way. End closes
 * the warning, and the static helpers test a whole canvas or picture.
 */
using System.Windows.Forms;
using System.Drawing;
using Elm.Draw;

using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Util;
using System.Diagnostics;

namespace Elm.Piccolo
{
    using DalnoLio = Elm.Draw.DalnoLio;
    public class CrashDetector
    {
        private EPCanvas _canvas;
        private PNodeList _videoNodes;
        private PNode _dragNode;
        /// <summary>
        /// True when the dragged node already overlapped at Start; moves stay unchecked until the
        /// node first reaches a clean position.
        /// </summary>
        private bool _allowCrash;
        
        private DalnoLio _element;
        private CrashWarn _crashWarn;

        //暫存修改
        private IChanger _changer;

        //計時區域
        private PointF _startOffset;
        /// <summary>
        /// Accumulates the time spent in IsCrash over the detector's lifetime; ToTimeString reports
        /// it.
        /// </summary>
        private Stopwatch _timer = new Stopwatch();

        public CrashDetector(EPCanvas canvas)
        {
            _canvas = canvas;
            _videoNodes = new PNodeList();
        }

        /// <summary>
        /// Used by the SBPix overload; with _canvas null, IsCrash skips the view-bounds test.
        /// </summary>
        private CrashDetector()
        {
            _canvas = null;
            _videoNodes = new PNodeList();

        }

        #region Properties

        /// <summary>
        /// One changer per session: Start resets it, so the first Drag call after Start decides
        /// which kind is created.
        /// </summary>
        IChanger Changer
        {
            get { return _changer; }
            set { _changer = value; }
        }
        #endregion Properties
        #region Methods

        #region Interface Methods
        public void Start(PNode dragNode)
        {
            this.Changer = null;
            if (dragNode == null)
            {
                _dragNode = null;
                _element = null;
            }
            else
            {
                // Only DalnoLio nodes are tracked. For any other node _element stays null, so
                // every Drag call returns false.
                _element = _canvas.ElementNodeMap[dragNode] as DalnoLio;
                // The node is kept only if it maps to a DalnoLio; otherwise both fields stay null
                // and detection is off.
                _dragNode = _element == null ? null : dragNode;
            }

            if (_dragNode != null)
            {
                // The nodes must be loaded before IsCrash runs, because the initial overlap test
                // reads _videoNodes.
                LoadAllVideoNodes();
                _crashWarn = new CrashWarn(_dragNode);
                _allowCrash = IsCrash();
                _startOffset = _dragNode.Offset;
            }
        }

        /// <summary>
        /// A new bounds of is proposed for dragged node
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        public bool DragBounds(RectangleF bounds)
        {
            // Returning false tells the caller the detector did not handle the request, so the
            // caller applies it itself.
            if (!this.AreWeDetecting())
                return false;

            // The changer is reused for later calls in the same session; only its target bounds
            // are updated.
            if(Changer == null)
                 Changer = new BoundsChanger(DraggedNode);
            ((BoundsChanger)Changer).Bounds = bounds;
            return  this.HandleDrag();
        }

        /// <summary>
        /// Rotation request
        /// </summary>
        /// <param name="theta"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool DragRotation(float theta, float x, float y)
        {
            if (!this.AreWeDetecting())
                return false;

            // Theta and the pivot (x, y) are stored before HandleDrag, which passes them to
            // RotateBy.
            if(Changer == null)
                Changer = new RotateChanger(DraggedNode);
            ((RotateChanger)Changer).Theta = theta;
            ((RotateChanger)Changer).X = x;
            ((RotateChanger)Changer).Y = y;
            return  this.HandleDrag();
        }

        /// <summary>
        /// Dragging request. Returns true when the detector has handled the move
        /// </summary>
        /// <param name="delta"></param>
        /// <returns>true if the detector applied the move (or undid it after a crash); false when not detecting.</returns>
        public bool DragSelection(SizeF delta)
        {
            if (!this.AreWeDetecting())
                return false;

            // Each call's delta is relative to the node's current offset, so successive calls add
            // up.
            if(Changer == null)
                Changer = new DragChanger(DraggedNode);
            ((DragChanger)Changer).Delta = delta;

            return this.HandleDrag();

        }

        /// <summary>
        /// Always returns false; its only effect is closing the warning when a session is active.
        /// </summary>
        public bool End()
        {
            bool retVal = false;
            if (AreWeDetecting())
            {
                _crashWarn.End();
            }
            return retVal;
        }

        /// <summary>
        /// Return true if any elements is chasing any other elements or outof bounds
        /// </summary>
        /// <returns></returns>
        public bool AnyCrashOnPage()
        {
            // Reloads the nodes from the canvas, then tests each against all others and the view,
            // stopping at the first crash.
            bool retVal = false;
            LoadAllVideoNodes();

            foreach (PNode node in _videoNodes)
            {
                if (IsCrash(node))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        public static bool AnyCrashOnCanvas(EPCanvas canvas)
        {
            CrashDetector detector = new CrashDetector(canvas);
            return detector.AnyCrashOnPage();
        }

        /// <summary>
        /// Builds nodes for the picture's INavigable elements on a fresh PCanvas. With no EPCanvas
        /// there is no view-bounds test, so only overlaps between elements count.
        /// </summary>
        public static bool AnyCrashOnCanvas(SBPix picture)
        {
            bool retVal = false;
            CrashDetector detector = new CrashDetector();

            PCanvas canvas = new PCanvas();
            PicRenderFactory nodeFactory = new PicRenderFactory(canvas);

            foreach (Element element in picture.Elements)
            {
                if (element is INavigable)
                {
                    detector._videoNodes.Add(nodeFactory.MakeDraw(element));
                }
            }

            foreach (PNode node in detector._videoNodes)
            {
                if (detector.IsCrash(node))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        #endregion
        #region General Methods
        private PNode DraggedNode { get { return _dragNode; } }

        /// <summary>
        /// The cost is linear in the number of loaded nodes per test; the node is skipped by
        /// reference so it never collides with itself.
        /// </summary>
        private bool IsCrash(PNode testNode)
        {
            _timer.Start();
            bool retVal = false;
            CrashBounds testBounds = new CrashBounds(testNode);

            foreach (PNode node in _videoNodes)
            {
                if (node != testNode)
                {
                    CrashBounds nodeBounds = new CrashBounds(node);
                    if (testBounds.IsCrash(nodeBounds))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            // The out-of-view test runs only when no overlap was found and a canvas is available.
            if (!retVal && _canvas != null)
            {
                RectangleF viewBounds = _canvas.PCanvas.Camera.ViewBounds;
                retVal = testBounds.IsOutOfBounds(viewBounds);
            }
            _timer.Stop();
            return retVal;
        }

        /// <summary>
        /// The list is cleared and refilled from every camera layer through NavigableFilter, so it
        /// reflects the canvas as it is now.
        /// </summary>
        private void LoadAllVideoNodes()
        {
            NavigableFilter filter = new NavigableFilter(_canvas);

            _videoNodes.Clear();
            for(int i=0; i < _canvas.PCanvas.Camera.LayerCount; i++)
                _canvas.PCanvas.Camera.LayersReference[i].GetAllNodes(filter, _videoNodes);

        }

        private bool IsCrash()
        {
            return this.IsCrash(DraggedNode);
        }

        private bool AreWeDetecting()
        {
            return _element != null;
        }

        // 先判斷是否正在拖曳的物件是否小於 10 X 10  pix.
        private bool BoundsOk(RectangleF bounds)
        {
            return bounds.Width > 10 && bounds.Height > 10;
        }

        /// <summary>
        /// The change is applied first so the crash test sees the new geometry. Example: a node
        /// that starts overlapping may keep moving while it still overlaps; its first clean move
        /// clears _allowCrash, and from then on any move into an overlap is reverted while the
        /// warning is shown. Always returns true to mark the request as handled.
        /// </summary>
        private bool HandleDrag()
        {
            Changer.ApplyChange();
            if (this.IsCrash())
            {
                if (!_allowCrash)
                    Changer.RemoveChange();
                _crashWarn.Show();
            }
            else
            {
                _allowCrash = false;
                _crashWarn.Hide();
            }
            return true;
        }

        public string ToTimeString()
        {
            return "CrashTime=" + _timer.ElapsedMilliseconds.ToString() + "msec.";
        }

        #endregion


        #endregion

        #region Change Handlers

        /// <summary>
        /// ApplyChange must come before RemoveChange; RemoveChange restores the state saved by the
        /// most recent ApplyChange.
        /// </summary>
        public interface IChanger
        {
            void ApplyChange();
            void RemoveChange();
        }

        class BoundsChanger : IChanger
        {
            private PNode _node;
            private RectangleF _saveBounds;
            private RectangleF _bounds;

            public BoundsChanger(PNode node)         
            {
                _node = node;
            }

            #region Properties

            public RectangleF Bounds
            {
                get { return _bounds; }
                set { _bounds = value; }
            }
            #endregion Properties
            #region IChanger Members

            public void ApplyChange()
            {
                // The bounds are saved on every apply, so RemoveChange reverts only the latest
                // step, not the whole session.
                _saveBounds = _node.Bounds;
                _node.Bounds = Bounds;
            }

            public void RemoveChange()
            {
                _node.Bounds = _saveBounds;
            }
            #endregion
        }

        class RotateChanger : IChanger
        {
            private PNode _node;
            private float _x;
            private float _y;
            private float _theta;
            private PMatrix _matrix;

            private float _saveX;
            private float _saveY;
            private float _saveTheta;

            public RotateChanger(PNode node)
            {
                _node = node;
            }

            #region Properties

            public float X
            {
                get { return _x; }
                set { _x = value; }
            }

            public float Y
            {
                get { return _y; }
                set { _y = value; }
            }

            public float Theta
            {
                get { return _theta; }
                set { _theta = value; }
            }
            #endregion Properties

            #region IChanger Members
            public void ApplyChange()
            {
                // MatrixReference is the node's live matrix, which RotateBy changes, so a clone is
                // kept to restore it.
                _matrix = (PMatrix)_node.MatrixReference.Clone();
                _saveX = _node.X;
                _saveY = _node.Y;
                _saveTheta = _node.Rotation;
                _node.RotateBy(_theta, _x, _y);
            }

            public void RemoveChange()
            {
                // X and Y are restored before the matrix, so the saved transform is the last thing
                // set.
                _node.X = _saveX;
                _node.Y = _saveY;
                _node.Matrix = _matrix;
            }
            #endregion
        }


        class DragChanger : IChanger
        {
            private PNode _node;
            private SizeF _delta;
            private PointF _saveOffset;

            private PointF _stateOffset;
            private bool _stateSaved;

            public DragChanger(PNode node)
            {
                _node = node;
            }

            #region Properties
            public SizeF Delta
            {
                get { return _delta; }
                set { _delta = value; }
            }

            #endregion Properties
            #region IChanger Members

            public void ApplyChange()
            {
                // The offset is saved before each move, so undoing returns the node to where it
                // was just before this step.
                _saveOffset = _node.Offset;
                _node.OffsetBy(Delta.Width, Delta.Height);

            }

            public void RemoveChange()
            {
                _node.Offset = _saveOffset;
            }
            #endregion
        }
        #endregion


    }
}
