/*
 * Delegate-based WPF commands made of an execute action and an optional predicate, with
 * availability refreshed through CommandManager's requery cycle. The non-generic class adds a
 * static way to force a requery of every command and a shared, permanently disabled command.
 */
using System;
using System.Windows.Input;
using PelbeNo.Windows.Utility;

namespace PelbeNo.Windows.Commands
{
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute)
            : base(execute)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
            : base(execute, canExecute)
        {
        }

        public static void FireCanExecuteChanged()
        {
            // Runs through UiThread.Invoke. AsyncRelayCommand calls this before and after each
            // awaited run.
            UiThread.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        /// <summary>
        /// A single shared instance whose predicate always returns false.
        /// </summary>
        public static RelayCommand DisabledCommand = new RelayCommand(p => { }, p => false);
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // A null execute action is rejected here. A null predicate is allowed and means the
            // command is always executable.
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute;
        }

        public virtual bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add 
            {
                // With no predicate the answer never changes, so handlers are never attached to
                // RequerySuggested.
                if (_canExecute == null) return;
                CommandManager.RequerySuggested += value; 
            }
            remove 
            {
                if (_canExecute == null) return;
                CommandManager.RequerySuggested -= value;
            }
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
