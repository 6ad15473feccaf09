/*
 * Keeps sending Kill to every queued host device view model from a thread-pool loop until each is
 * removed or the queue stops. AddToQueue signals the event so the loop wakes. Each pass copies the
 * list under the lock, sends with 25 ms between devices and waits 100 ms after the pass. An empty
 * list resets the event, so the loop blocks until the next add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchHostDeviceViewModelKillQueue : IDisposable
    {
        private const int WaitBetweenSendsMilliseconds = 25;
        private const int WaitBetweenIterationsMilliseconds = 100;
        private bool _cancelled;
        protected bool Disposed;
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(false);
        private readonly List<MatchHostDeviceViewModel> _matchHostDeviceViewModels = new List<MatchHostDeviceViewModel>();
        /// <summary>
        /// One sender is shared by every Kill call from the loop.
        /// </summary>
        private readonly ZigbeeCommandSender _zigbeeCommandSender = new ZigbeeCommandSender(20, 5);

        public MatchHostDeviceViewModelKillQueue()
        {
            // The loop starts on construction, so no separate start call is needed.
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
            lock (this)
            {
                _matchHostDeviceViewModels.Remove(matchHostDeviceViewModel);
            }
        }

        public void Stop()
        {
            _cancelled = true;
            // Setting the event wakes a blocked loop so it sees the cancel flag and exits.
            _manualResetEvent.Set();
        }

        private void SendThread()
        {
            while (!_cancelled && _manualResetEvent.WaitOne())
            {
                IEnumerable<MatchHostDeviceViewModel> matchHostDeviceViewModels;
                lock (this)
                {
                    // Copied to an array so Kill runs outside the lock; additions or removals
                    // during a pass take effect on the next pass.
                    matchHostDeviceViewModels = _matchHostDeviceViewModels.ToArray();
                }

                if (matchHostDeviceViewModels.Any())
                {
                    foreach (var matchHostDeviceViewModel in matchHostDeviceViewModels)
                    {
                        matchHostDeviceViewModel.Kill(_zigbeeCommandSender);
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
