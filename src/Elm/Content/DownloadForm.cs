using System.Windows.Forms;

namespace Elm.Content
{
    /// <summary>
    /// The window ContentDownload opens for a content download.
    /// </summary>
    public class DownloadForm : Form
    {
        public DownloadForm()
        {
            this.Text = "Download";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
