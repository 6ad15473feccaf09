/*
 * Base for filter view models that report their selection: setting Selected stores the value and
 * then passes the new value to the callback given at construction.
 */
using System;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BaseFilterViewModel<T> : BaseViewModel<T> where T : BaseFilterViewModel<T>
    {
        private Action<bool> _selectedChangedCallback;

        protected BaseFilterViewModel(Action<bool> selectedChangedCallback)
        {
            _selectedChangedCallback = selectedChangedCallback;
        }

        public bool Selected
        {
            get => GetValue<bool>(c => c.Selected);
            set 
            {
                SetValue(c => c.Selected, value);
                _selectedChangedCallback?.Invoke(value);
            }
        }

        /// <summary>
        /// Under a lock on the instance, returns early if already disposed, and drops the callback
        /// when disposing so later Selected changes invoke nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    _selectedChangedCallback = null;
                }

                base.Dispose(disposing);
            }
        }
    }
}
