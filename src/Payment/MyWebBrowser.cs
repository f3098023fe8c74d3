/*
 * A WebBrowser subclass that adds nothing; its constructor only runs the base one.
 */
using System.Windows.Forms;

namespace Payment
{
    public class MyWebBrowser : WebBrowser
    {
        public MyWebBrowser()
        {
        }
    }
}
