/*
 * Runs a singly linked chain of steps in which each link does its own work and passes control to
 * the next link only on success, so the chain stops at the first failure. Links are joined with
 * SetNext or SetLast, and disposing a link also disposes every link after it.
 */
using System;

namespace PelbeNo.Common.Utility
{
    public abstract class BaseChainLink : IDisposable
    {
        private BaseChainLink _next;

        public bool Execute()
        {
            if (!DoExecute())
            {
                return false;
            }

            // A missing next link marks the end of the chain, so it reports true.
            return _next?.Execute() ?? true;
        }

        protected abstract bool DoExecute();

        public BaseChainLink SetNext(BaseChainLink baseChainLink)
        {
            _next = baseChainLink;
            // Returns the argument rather than this, so a.SetNext(b).SetNext(c) builds a, b, c.
            // Any link previously after this one is dropped.
            return baseChainLink;
        }

        public BaseChainLink SetLast(BaseChainLink baseChainLink)
        {
            // Walks to the current tail first, so the new link is appended after all existing
            // links.
            GetLastChainLinkRecursive(this)._next = baseChainLink;
            return baseChainLink;
        }

        private static BaseChainLink GetLastChainLinkRecursive(BaseChainLink baseChainLink)
        {
            return baseChainLink._next != null ? GetLastChainLinkRecursive(baseChainLink._next) : baseChainLink;
        }

        #region IDisposable Support

        protected bool Disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                // A second Dispose call returns here.
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    if (_next != null)
                    {
                        _next.Dispose();
                    }
                }


                Disposed = true;
            }
        }

        #endregion
    }
}
