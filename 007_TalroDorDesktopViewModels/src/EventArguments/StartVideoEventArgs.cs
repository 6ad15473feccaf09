/*
 * Event data carrying a video source string. The first IsFirst call clears an internal flag and
 * returns true; later calls find the flag cleared and return false.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class StartVideoEventArgs : EventArgs
    {
        private bool _isFirst = true;

        public StartVideoEventArgs(string source)
        {
            Source = source;
        }

        public string Source { get; private set; }

        public bool IsFirst()
        {
            if (!_isFirst) return false;

            lock (this)
            {
                if (_isFirst) _isFirst = false;
            }

            return true;
        }
    }
}
