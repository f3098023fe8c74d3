/*
 * Gives read-only access to a WebBrowser, a PictureBox, a PleaseWaitControl and a scripting
 * object.
 */
using System.Windows.Forms;

namespace Payment
{
    public interface IBrowseControls
    {
        WebBrowser  WebBrowser { get; }
        PictureBox  Blocker { get; }
        PleaseWaitControl StatusControl { get; }
        object ObjectForScripting { get; }
    }
}
