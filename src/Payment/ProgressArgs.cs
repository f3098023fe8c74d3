/*
 * Event data for progress: whether the work is downloading or installing, a done flag, a percent
 * and byte counts, all public fields with no checks.
 */
using System;
using System.Windows.Forms;

namespace Payment
{
    public class ProgressArgs : EventArgs
    {
        public enum CurrentState
        {
            Downloading = 0,
            Installing = 1
        }

        public CurrentState State;
        public bool Done;
        public int Percent;
        public int TotalBytes;
        public int TransferedBytes;
    }
}
