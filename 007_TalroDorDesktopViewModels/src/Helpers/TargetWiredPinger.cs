/*
 * Polls wired targets one at a time in round-robin on a thread-pool worker started by the
 * constructor, and raises TargetStatusChanged after each poll. A manual-reset event gates the
 * loop: it starts signalled, so polling runs before StartPinger is ever called, and StopPinger
 * pauses the worker at its next wait.
 */
using System;
using System.Linq;
using System.Threading;
using PelbeNo.Windows.Collections;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class TargetWiredPinger : IDisposable
    {
        /// <summary>
        /// Passed to Thread.Sleep, so the pause between polls is 3000 milliseconds.
        /// </summary>
        private const int PingerSleepSeconds = 3000;
        private readonly ConcurrentObservableCollection<TargetWiredViewModel> _targetWiredViewModels;
        private bool _disposed;
        private int _index = -1;
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(true);

        public TargetWiredPinger(ConcurrentObservableCollection<TargetWiredViewModel> targetWiredViewModels)
        {
            _targetWiredViewModels = targetWiredViewModels;
            ThreadPool.QueueUserWorkItem(Pinger);
        }

        public event EventHandler TargetStatusChanged;

        private int NextIndex
        {
            get
            {
                // Wraps to 0 once past the end, also after the collection has shrunk; with 3 items
                // the sequence is 0, 1, 2, 0.
                if (++_index >= _targetWiredViewModels.Count)
                {
                    _index = 0;
                }

                return _index;
            }
        }

        public void StartPinger()
        {
            _manualResetEvent.Set();
        }

        public void StopPinger()
        {
            _manualResetEvent.Reset();
        }

        private void Pinger(object state)
        {
            while (!_disposed)
            {
                _manualResetEvent.WaitOne();

                if (_targetWiredViewModels.Any())
                {
                    _targetWiredViewModels[NextIndex].RetrieveVersionAndSetConnectionStatus();
                    // Raised on the worker thread after each single poll, not once per full round,
                    // so UI handlers must marshal back themselves.
                    TargetStatusChanged?.Invoke(this, EventArgs.Empty);
                }

                Thread.Sleep(PingerSleepSeconds);
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // _disposed is set under lock(this); the worker reads it only at the top of each
                // pass.
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    StopPinger();
                    _manualResetEvent.Dispose();
                }

                _disposed = true;
            }
        }

        #endregion
    }
}
