/*
 * A scrolling panel that stacks added controls from top to bottom in a single column.
 */
using System.Windows.Forms;

namespace Elm.Content
{
    public class DownloadItemPanel : Panel
    {
        private int _nextY;
        private int _nextX;
        private int _gap = 10;

        public DownloadItemPanel()
        {
            this.AutoScroll = true;
            _nextY = 0;
        }

        /// <summary>
        /// Each control is placed at the current offset and sized to the panel width less 30; a
        /// 40-high control at 0 moves the next one to 50.
        /// </summary>
        public void AddControl(Control control)
        {
            control.Location = new System.Drawing.Point(_nextX, _nextY);
            control.Width = this.Width - 30;
            this.Controls.Add(control);

            _nextY += control.Height;
            _nextY += _gap;
        }
    }
}
