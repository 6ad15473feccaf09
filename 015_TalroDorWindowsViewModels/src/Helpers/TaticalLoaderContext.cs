/*
 * Wraps one chain link: Execute forwards the link's result, and Dispose disposes the link the
 * context holds, at most once.
 */
using System;
using PelbeNo.Common.Utility;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class TaticalLoaderContext : IDisposable
    {
        #region Members

        private readonly BaseChainLink _taticalLoaderStrategy;

        bool _disposed;
        #endregion

        #region Constructors

        public TaticalLoaderContext(BaseChainLink taticalLoaderStrategy)
        {
            _taticalLoaderStrategy = taticalLoaderStrategy;
        }
        #endregion

        #region Public Methods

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
                // The flag turns repeated Dispose calls into no-ops, so the link is never disposed
                // twice.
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
        #endregion
    }
}
