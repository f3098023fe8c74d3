using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;

namespace Elm.Utility
{
    /// <summary>
    /// Stacks visible children top to bottom inside the parent's display rectangle, each one
    /// stretched to the full width.
    /// </summary>
    public class TopBottomLayoutEngine : LayoutEngine
    {

        /// <summary>
        /// Width is the parent's display width; height is the sum of visible child heights and the
        /// top margins that Layout puts above them.
        /// </summary>
        public Size GetSize(Control parent)
        {
            return new Size(
                    GetWidth(parent),
                    GetHeight(parent));
        }


        private int GetWidth(Control parent)
        {
            return parent.DisplayRectangle.Width;
        }

        private int GetHeight(Control parent)
        {
            int sumHeights = 0;
            foreach (Control childControl in parent.Controls)
            {
                if (childControl.Visible)
                {
                    sumHeights += childControl.Margin.Top;
                    if (childControl.AutoSize)
                    {
                        // AutoSize children count at their preferred height for the parent's size,
                        // so the sum matches what Layout gives them.
                        Size size = childControl.GetPreferredSize(parent.DisplayRectangle.Size);
                        sumHeights += (size.Height);
                    }
                    else
                    {
                        sumHeights += childControl.Height;
                    }
                }

            }

            return sumHeights;
        }

        public override bool Layout(Object container,
                        LayoutEventArgs layoutEventArgs)
        {

            // Throws NullReferenceException if the container is not a Control.
            Control parent = container as Control;

            Rectangle parentDisplayRectangle = parent.DisplayRectangle;

            Point nextControlLocation = parentDisplayRectangle.Location;

            foreach (Control childControl in parent.Controls)
            {

                if (childControl.Visible)
                {
                    Padding padding = childControl.Margin;
                
                    // Calculate the next anchor point, taking margins into account

                    nextControlLocation.Offset(padding.Left, childControl.Margin.Top);

                    // Set the next controls's 'left-top' location


                    childControl.Location = nextControlLocation;

                    // Size the control, if it should have the same width as
                    // the parent container, or if it has AutoSize on.


                    if (childControl.AutoSize)
                    {
                        childControl.Size = childControl.GetPreferredSize(parentDisplayRectangle.Size);
                    }
                    else
                    {
                        childControl.Width = parentDisplayRectangle.Width;
                    }

                    nextControlLocation.X = parentDisplayRectangle.X;
                    // Runs after the AutoSize branch too, so every child ends up at full width
                    // whatever its preferred width.
                    childControl.Width = parentDisplayRectangle.Width;
                    // Uses the height just set, so with heights 20 and 30 and top margins 2 and 4,
                    // the children land at Y 2 and 26.
                    nextControlLocation.Y += childControl.Height;
                }
            }



            // Returning false tells Windows Forms that the parent does not need to run its own
            // layout again.
            return false;
        }

    }
}
