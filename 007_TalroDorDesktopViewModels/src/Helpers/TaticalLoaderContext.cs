/*
 * Owns the head link of a loader chain, runs it through Execute and disposes it. Disposal locks,
 * returns at once on repeated calls, disposes the link only on the managed path and suppresses
 * finalization.
 */
using System;
using PelbeNo.Common.Utility;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class TaticalLoaderContext : IDisposable
    {
        private readonly BaseChainLink _taticalLoaderStrategy;
        private bool _disposed;

        public TaticalLoaderContext(BaseChainLink taticalLoaderStrategy)
        {
            _taticalLoaderStrategy = taticalLoaderStrategy;
        }

        public bool Execute()
        {
            return _taticalLoaderStrategy.Execute();
        }

        public void Dispose()
        {
            Dipose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dipose(bool disposing)
        {
            lock (this)
            {
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _taticalLoaderStrategy.Dispose();
                }

                _disposed = true;
            }
        }
    }
}
