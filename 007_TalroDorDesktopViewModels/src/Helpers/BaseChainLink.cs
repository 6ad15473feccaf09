/*
 * Base for a step whose Execute simply runs the subclass's DoExecute; the base Dispose(bool) does
 * nothing, leaving cleanup to subclasses.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Helpers {
    public abstract class BaseChainLink : IDisposable {
        protected bool Disposed;

        protected abstract bool DoExecute();

        public BaseChainLink() { }

        public bool Execute() {
            return DoExecute();
        }

        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
