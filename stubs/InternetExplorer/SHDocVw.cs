// Stand-in for Internet Explorer's browser control interop library (SHDocVw), which can't be had
// here. It declares only what Payment.BrowseMan uses: the browser's ActiveX face and the page
// document it holds. Only a browser with an IE engine hands out such an object.
namespace SHDocVw
{
    /// <summary>The IE browser object behind a Windows Forms WebBrowser.</summary>
    public interface WebBrowser
    {
        /// <summary>The loaded page, an mshtml.HTMLDocument.</summary>
        object Document { get; }
    }
}
