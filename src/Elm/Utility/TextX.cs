/*
 * Wraps a message in double quotes; a null message gives just the two quotes.
 */
namespace Elm.Utility
{
    public class TextX
    {
        public static string QuoteIt(string message)
        {
            return "\"" + message + "\"";
        }
    }
}
