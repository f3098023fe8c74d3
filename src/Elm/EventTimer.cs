using System.Diagnostics;

namespace Elm
{
    /// <summary>
    /// A stopwatch for timing log lines: timing starts when the timer is made, and LogTime writes
    /// the label with the milliseconds elapsed since then to the trace output.
    /// </summary>
    public class EventTimer
    {
        private Stopwatch _watch;

        public EventTimer()
        {
            _watch = Stopwatch.StartNew();
        }

        public void LogTime(string label)
        {
            Trace.WriteLine(label + " " + _watch.ElapsedMilliseconds.ToString() + " ms");
        }
    }
}
