using System;
using System.Windows.Input;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// ICommand that runs a delegate. The can-execute check is optional and can be replaced later
    /// through SetCanExecute; WPF re-queries it on the CommandManager's RequerySuggested.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// A null predicate means the command can always execute.
        /// </summary>
        public void SetCanExecute(Predicate<object> canExecute)
        {
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
