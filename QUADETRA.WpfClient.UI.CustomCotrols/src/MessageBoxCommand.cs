/*
 * An ICommand that runs a supplied delegate, with an optional predicate deciding whether it can
 * run.
 */
using System;
using System.Windows.Input;
// ReSharper disable once CheckNamespace
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class MessageBoxCommand : ICommand
    {
        private readonly Action<object> _command;

        private readonly Func<object, bool> _canExecute;

        public MessageBoxCommand(Action<object> command, Func<object, bool> canExecute = null)
        {
            // A null action is rejected at once, so Execute never has to check it.
            if (command == null)
                throw new ArgumentNullException("command");

            _canExecute = canExecute;
            _command = command;
        }

        public void Execute(object parameter)
        {
            _command(parameter);
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null) return true;

            return _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested makes WPF ask CanExecute again when it
            // sees input or focus changes, without the command raising anything itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
