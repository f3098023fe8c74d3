using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;

namespace Elm.Utility
{
    public class FlankerLayoutEngine : LayoutEngine
    {
        /// <summary>
        /// Role slots filled by InitializeControls at the start of each Layout pass and read by
        /// DoLayout, so InitializeControls must run first; left and right stay null when the parent
        /// has fewer children.
        /// </summary>
        private Control _leftControl = null;
        private Control _centerControl = null;
        private Control _rightControl = null;

        /// <summary>
        /// Returns the tallest visible child's height plus its top and bottom margins, using the
        /// preferred height for AutoSize children, or 0 when no child is visible.
        /// </summary>
        public int GetHeight(Control parent)
        {
            int height = 0;

            foreach (Control c in parent.Controls)
            {
                if (c.Visible)
                {
                    int controlHeight = c.AutoSize ? c.PreferredSize.Height : c.Height;
                    controlHeight += c.Margin.Top;
                    controlHeight += c.Margin.Bottom;

                    if (controlHeight > height)
                        height = controlHeight;
                }
            }

            return height;
        }

        private void InitializeControls(Control parent)
        {
            // Reset first so roles from an earlier pass with more children don't carry over.
            _leftControl = null;
            _centerControl = null;
            _rightControl = null;

            // With two children the second is centered and the first flanks it on the left; Layout
            // guarantees at least one child, so the final branch means three or more.
            if (parent.Controls.Count == 1)
                _centerControl = parent.Controls[0];
            else if (parent.Controls.Count == 2)
            {
                _leftControl = parent.Controls[0];
                _centerControl = parent.Controls[1];
            }
            else // we assume 3 controls or more will be layouted like this. Will ignore remaining controls, if any.
            {
                _leftControl = parent.Controls[0];
                _centerControl = parent.Controls[1];
                _rightControl = parent.Controls[2];
            }
        }

        private void DoLayout(Control parent, Rectangle displayRectangle)
        {
            // An AutoSize center takes its preferred size within the display area before its width
            // decides the flank widths.
            if (_centerControl.AutoSize)
                _centerControl.Size = _centerControl.GetPreferredSize(displayRectangle.Size);

            int centerControlWidth = _centerControl.Width + _centerControl.Margin.Left + _centerControl.Margin.Right;

            // Centers the margin-inclusive width: with X=0, Width=300 and a 100-wide center,
            // centerControlLeft is 100; a center that doesn't fit is pinned to X.
            int centerControlLeft = displayRectangle.Width > centerControlWidth ? displayRectangle.X + (displayRectangle.Width - centerControlWidth) / 2 : displayRectangle.X;
            int centerControlTop = displayRectangle.Y;

            _centerControl.Location = new Point(centerControlLeft + _centerControl.Margin.Left, centerControlTop + _centerControl.Margin.Top);

            if (_leftControl != null)
            {
                // Each flank gets the space left of the center minus its own margins, so in the
                // example both flanks are 100 wide, and each takes the center's height.
                int leftControlWidth = centerControlLeft - displayRectangle.X - _leftControl.Margin.Left - _leftControl.Margin.Right;

                if (leftControlWidth < 0)
                    leftControlWidth = 0;

                _leftControl.Size = new Size(leftControlWidth, _centerControl.Height);
                _leftControl.Location = new Point(displayRectangle.X + _leftControl.Margin.Left, 0);
            }

            if (_rightControl != null)
            {
                int rightControlWidth = centerControlLeft - displayRectangle.X - _rightControl.Margin.Left - _rightControl.Margin.Right;
                if (rightControlWidth < 0)
                    rightControlWidth = 0;

                // The right flank starts just past the center's margin box, at 200 in the example.
                int rightControlLeft = centerControlLeft + centerControlWidth;

                _rightControl.Size = new Size(rightControlWidth, _centerControl.Height);
                _rightControl.Location = new Point(rightControlLeft + _rightControl.Margin.Left, 0);
            }
        }

        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            Control parent = container as Control;
            if (parent != null)
            {
                // An empty container is left alone, which also keeps InitializeControls from
                // indexing a missing child.
                if (parent.Controls.Count > 0)
                {
                    Rectangle displayRectangle = parent.DisplayRectangle;
                    this.InitializeControls(parent);
                    this.DoLayout(parent, displayRectangle);
                }
            }

            // Returning false tells WinForms the container's parent need not lay out again.
            return false;
        }

    }
}
