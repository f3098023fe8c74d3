/*
 * Manages a warning overlay image that is added as a hidden child of a given Piccolo node. Show
 * makes it visible and centers it on the parent. Hide only hides it after repeated calls, and End
 * detaches it. The counter shared by Show and Hide makes the overlay go away only after a run of
 * Hide calls with no Show in between.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;

namespace Elm.Piccolo
{
    class CrashWarn
    {
        PNode _node;
        PNode _crashWarning;
        int _disableCount;

        public CrashWarn(PNode node)
        {
            _node = node;
            InitializeCrashNode();
        }

        public bool Warn
        {
            set
            {
                if (value) Show(); else Hide();
            }
        }

        public void Show()
        {
            _disableCount = 0;
            _crashWarning.Visible = true;
            CenterNode(_node, _crashWarning);
        }

        /// <summary>
        /// The test uses the count from before the increment, so calls at 0 through 3 do nothing
        /// and the fifth call in a row hides the overlay and resets the count.
        /// </summary>
        public void Hide()
        {
            if (_disableCount++ > 3)
            {
                _disableCount = 0;
                _crashWarning.Visible = false;
            }
        }

        /// <summary>
        /// Show and Hide use the overlay with no null check, so they must not be called after End;
        /// calling End twice is harmless.
        /// </summary>
        public void End()
        {
            if (_crashWarning != null)
            {
                _node.RemoveChild(_crashWarning);
                _crashWarning = null;
                _node = null;
            }
        }

        private void InitializeCrashNode()
        {
             _crashWarning = NewCrashNode();
             _crashWarning.Visible = false;
             _node.AddChild(_crashWarning);
        }

        private PNode NewCrashNode()
        {
            System.Drawing.Image image = Elm.Properties.Resources.no_video_overlay;
            return new PImage(image);
        }

        private void CenterNode(PNode parent, PNode child)
        {
            // For parent bounds of 200x100 at the origin and a 50x20 overlay, the offset is (75,
            // 40).
            System.Drawing.PointF center = PUtil.CenterOfRectangle(parent.Bounds);
            System.Drawing.PointF offset = new System.Drawing.PointF(center.X-child.Bounds.Width/2f, center.Y-child.Bounds.Height/2f);
            child.SetOffset(offset.X, offset.Y);
        }
    }
}
