using System;
using System.Threading;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// The two gates of a download-and-verify link: the resend request that wakes the gun ID resend
    /// thread, and the integrity report gate (open until reset) that holds the integrity checks while a
    /// resend runs. Dispose releases every waiter, and ResendGunIdsWaitOne then returns false.
    /// </summary>
    public sealed class ResetEventRestrictor : IDisposable
    {
        private readonly object _lock = new object();
        private bool _resendGunIds;
        private bool _integrityReportOpen = true;
        private bool _disposed;

        public void ResendGunIdsSet()
        {
            lock (_lock)
            {
                _resendGunIds = true;
                Monitor.PulseAll(_lock);
            }
        }

        public void ResendGunIdsReset()
        {
            lock (_lock)
                _resendGunIds = false;
        }

        /// <summary>
        /// Blocks until a resend is requested; false once disposed.
        /// </summary>
        public bool ResendGunIdsWaitOne()
        {
            lock (_lock)
            {
                while (!_resendGunIds && !_disposed)
                    Monitor.Wait(_lock);
                return !_disposed;
            }
        }

        public void IntegrityReportSet()
        {
            lock (_lock)
            {
                _integrityReportOpen = true;
                Monitor.PulseAll(_lock);
            }
        }

        public void IntegrityReportReset()
        {
            lock (_lock)
                _integrityReportOpen = false;
        }

        public void IntegrityReportWaitOne()
        {
            lock (_lock)
            {
                while (!_integrityReportOpen && !_disposed)
                    Monitor.Wait(_lock);
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
                Monitor.PulseAll(_lock);
            }
        }
    }
}
