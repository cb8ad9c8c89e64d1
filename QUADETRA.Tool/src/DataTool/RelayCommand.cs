/*
 * ICommand built from delegates in two pairs: a parameterless Action with Func<bool>, and an
 * object-taking Action<object> with Predicate<object>. Which pair a call uses depends only on
 * whether its parameter is null. CanExecuteChanged is forwarded to
 * CommandManager.RequerySuggested, so bound controls re-query on WPF's schedule.
 */
using System;
using System.Windows.Input;

namespace LorveZo.Tool.DataTool
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _executeAct = null;
        private readonly Predicate<object> _canExecutePre = null;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _executeAct = execute;
            _canExecutePre = canExecute;
        }


        private readonly Action _execute;

        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // A null parameter is checked by the parameterless predicate and any other by the
            // Predicate; a missing predicate counts as executable.
            if (parameter == null)
            {
                return _canExecute == null || _canExecute();
            }

            return _canExecutePre == null || _canExecutePre(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
                return;

            // Example: a command built from an Action and invoked with a non-null parameter passes
            // CanExecute but runs nothing, because _executeAct is null.
            if (parameter == null)
            {
                if (_execute != null) _execute();
            }
            else
            {
                if (_executeAct != null) _executeAct(parameter);
            }
        }
        #endregion
    }
}
