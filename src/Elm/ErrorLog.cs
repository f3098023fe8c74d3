using System.Collections.Generic;
using System.Text;

namespace Elm
{
    /// <summary>
    /// Collects the error and warning messages of a long task, such as building the DVD files.
    /// </summary>
    public interface IErrorLog
    {
        void AddErrorMessage(string message);
        void AddErrors(IErrorLog errorLog);
        bool HasError();
        bool HasWarning();
    }

    public class ErrorLog : IErrorLog
    {
        private List<string> _errors = new List<string>();
        private List<string> _warnings = new List<string>();

        public void AddErrorMessage(string message)
        {
            _errors.Add(message);
        }

        /// <summary>
        /// Copies the messages of another log into this one.
        /// </summary>
        public void AddErrors(IErrorLog errorLog)
        {
            ErrorLog other = errorLog as ErrorLog;
            if (other != null)
            {
                _errors.AddRange(other._errors);
                _warnings.AddRange(other._warnings);
            }
        }

        public bool HasError()
        {
            return _errors.Count > 0;
        }

        public bool HasWarning()
        {
            return _warnings.Count > 0;
        }

        /// <summary>
        /// All messages, one a line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in _errors)
            {
                sb.AppendLine(s);
            }
            foreach (string s in _warnings)
            {
                sb.AppendLine(s);
            }
            return sb.ToString();
        }
    }
}
