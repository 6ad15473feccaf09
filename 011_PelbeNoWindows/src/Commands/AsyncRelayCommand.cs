/*
 * Wraps an asynchronous delegate as a WPF command that reports itself unavailable while a run is
 * still in progress. The inner RelayCommand supplies only the predicate and the requery
 * subscription, and its own execute action does nothing. ExecuteAsync sets the busy flag, asks for
 * a requery, awaits the delegate, then clears the flag and asks for a requery again.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PelbeNo.Windows.Commands
{
    public class AsyncRelayCommand : AsyncRelayCommand<object>
    {
        public AsyncRelayCommand(Func<object, Task> executeMethod)
            : base(executeMethod)
        {
        }

        public AsyncRelayCommand(Func<object, Task> executeMethod, Predicate<object> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }
    }

    public class AsyncRelayCommand<T> : ICommand
    {
        private readonly RelayCommand<T> _relayCommand;
        private readonly Func<T, Task> _executeMethod;
        private bool _isExecuting;

        /// <summary>
        /// The always-true default keeps the inner predicate non-null, so CanExecuteChanged
        /// handlers still get attached to CommandManager.RequerySuggested.
        /// </summary>
        public AsyncRelayCommand(Func<T, Task> executeMethod)
            : this(executeMethod, _ => true)
        {
        }

        public AsyncRelayCommand(Func<T, Task> executeMethod, Predicate<T> canExecuteMethod)
        {
            _executeMethod = executeMethod;
            _relayCommand = new RelayCommand<T>(_ => { }, canExecuteMethod);
        }

        public bool CanExecute(object parameter)
        {
            return !_isExecuting && _relayCommand.CanExecute((T)parameter);
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync((T)parameter);
        }

        public async Task ExecuteAsync(T parameter)
        {
            try
            {
                _isExecuting = true;
                RelayCommand.FireCanExecuteChanged();
                await _executeMethod(parameter);
            }
            finally
            {
                // This runs even when the awaited task faults, so the command does not stay
                // disabled after a failed run.
                _isExecuting = false;
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add => _relayCommand.CanExecuteChanged += value;
            remove => _relayCommand.CanExecuteChanged -= value;
        }
    }
}
