/*
 * Pairs one filter string with a bindable Selected flag and reports every change of that flag to a
 * callback given at construction.
 */
using System;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class FilterViewModel : BaseViewModel<FilterViewModel>
    {
        Action<bool> _selectedChangedCallback;

        public FilterViewModel(string filter,Action<bool> selectedChangedCallback)
        {
            Filter = filter;
            _selectedChangedCallback = selectedChangedCallback;
        }

        public string Filter
        {
            get { return GetValue(c => c.Filter); }
            set { SetValue(c => c.Filter, value); }
        }

        public bool Selected
        {
            get { return GetValue(c => c.Selected); }
            set 
            { 
                SetValue(c => c.Selected, value);
                // Runs after the value is stored, on every set, so the callback receives the new
                // state.
                _selectedChangedCallback.Invoke(value);
            }
        }


        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a repeated call return early. The callback
            // reference is dropped only when disposing is true, before the base class finishes.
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
