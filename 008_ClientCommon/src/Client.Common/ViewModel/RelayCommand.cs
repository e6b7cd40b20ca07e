/*
 * An ICommand made from delegates: Execute calls the execute delegate with the parameter, and
 * CanExecute returns true when no predicate was given.
 */
using System;
using System.Windows.Input;

namespace Client.Common.ViewModel
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Parameterless delegates are adapted by ignoring the parameter; a null canExecute stays
        /// null, so the command remains always executable.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute = null) : this(obj => execute(), canExecute == null ? (Func<object, bool>)null : obj => canExecute())
        {
        }

        /// <summary>
        /// Handlers go to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// input and focus events, and this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
