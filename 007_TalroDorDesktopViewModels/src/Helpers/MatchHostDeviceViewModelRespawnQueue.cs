/*
 * Keeps sending Respawn, with a null argument, to every queued host device view model from a
 * thread-pool loop until each is removed or the queue stops. Each pass works on a copy of the list
 * taken under the lock, waiting 25 ms between devices and 100 ms after the pass. An empty list
 * resets the event, so the loop waits for the next AddToQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchHostDeviceViewModelRespawnQueue : IDisposable
    {
        private const int WaitBetweenSendsMilliseconds = 25;
        private const int WaitBetweenIterationsMilliseconds = 100;
        private bool _cancelled;
        protected bool Disposed;
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(false);
        private readonly List<MatchHostDeviceViewModel> _matchHostDeviceViewModels = new List<MatchHostDeviceViewModel>();

        public MatchHostDeviceViewModelRespawnQueue()
        {
            // Starts the loop at construction.
            ThreadPool.QueueUserWorkItem(s => SendThread());
        }

        public void AddToQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            lock (this)
            {
                _matchHostDeviceViewModels.Add(matchHostDeviceViewModel);
            }
            _manualResetEvent.Set();
        }

        public void RemoveFromQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Removing a device that is not queued does nothing.
            lock (this)
            {
                _matchHostDeviceViewModels.Remove(matchHostDeviceViewModel);
            }
        }

        public void Stop()
        {
            _cancelled = true;
            // Wakes a waiting loop so it rechecks the cancel flag.
            _manualResetEvent.Set();
        }

        private void SendThread()
        {
            while (!_cancelled && _manualResetEvent.WaitOne())
            {
                IEnumerable<MatchHostDeviceViewModel> matchHostDeviceViewModels;
                lock (this)
                {
                    matchHostDeviceViewModels = _matchHostDeviceViewModels.ToArray();
                }

                if (matchHostDeviceViewModels.Any())
                {
                    foreach (var matchHostDeviceViewModel in matchHostDeviceViewModels)
                    {
                        matchHostDeviceViewModel.Respawn(null);
                        Thread.Sleep(WaitBetweenSendsMilliseconds);
                    }

                    Thread.Sleep(WaitBetweenIterationsMilliseconds);
                }
                else
                {
                    _manualResetEvent.Reset();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                // Repeated Dispose calls return here; the first call sets the cancel flag and
                // disposes the event.
                if (Disposed) return;

                if (disposing)
                {
                    _cancelled = true;
                    _manualResetEvent.Dispose();
                }
                Disposed = true;
            }
        }
    }
}
