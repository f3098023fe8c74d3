// Stand-in for Internet Explorer's DOM interop library (mshtml), which can't be had here. It
// declares only the DOM types and members the program's browser helpers (Payment.BrowseMan,
// Payment.AutomateBrowser) use. There is no page engine behind them: a real element only ever
// comes from a browser that has one, so on machines without it these types are never filled.
using System.Collections;

namespace mshtml
{
    /// <summary>Any element of a page.</summary>
    public interface IHTMLElement
    {
    }

    /// <summary>A list of page elements, looked up by name or walked in document order.</summary>
    public interface IHTMLElementCollection : IEnumerable
    {
        object item(object name, object index);
    }

    /// <summary>The page loaded in the browser.</summary>
    public interface HTMLDocument
    {
        IHTMLElementCollection all { get; }
        IHTMLElementCollection getElementsByTagName(string v);
    }

    /// <summary>An &lt;a&gt; element.</summary>
    public interface HTMLAnchorElement : IHTMLElement
    {
        string innerText { get; }
        void click();
    }

    /// <summary>A &lt;button&gt; element.</summary>
    public interface HTMLButtonElement : IHTMLElement
    {
    }

    /// <summary>The class behind an &lt;input&gt; element.</summary>
    public abstract class HTMLInputElementClass : IHTMLElement
    {
        public abstract void click();
    }

    /// <summary>The class behind an &lt;a&gt; element.</summary>
    public abstract class HTMLAnchorElementClass : IHTMLElement
    {
    }
}
