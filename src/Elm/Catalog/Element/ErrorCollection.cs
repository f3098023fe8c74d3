using System.Collections.Generic;

namespace Elm.Catalog.Element
{
    /// <summary>
    /// The problems met while loading files into the catalogue: for each, the file and what went
    /// wrong.
    /// </summary>
    public class ErrorCollection
    {
        private List<string> _errors = new List<string>();

        public void Add(string location, string message)
        {
            _errors.Add(location + ": " + message);
        }

        public int Count
        {
            get { return _errors.Count; }
        }

        /// <summary>
        /// The errors as display lines, "file: message".
        /// </summary>
        public string[] GetErrors
        {
            get { return _errors.ToArray(); }
        }
    }
}
