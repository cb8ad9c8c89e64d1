// Stand-in for the Blend SDK's Microsoft.Expression.Interactions: ActionCommand, an ICommand that
// runs a delegate.
using System;
using System.Windows.Input;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>A command that always can execute and runs the given delegate.</summary>
    public sealed class ActionCommand : ICommand
    {
        private readonly Action action;
        private readonly Action<object> objectAction;

        public ActionCommand(Action action)
        {
            this.action = action;
        }

        public ActionCommand(Action<object> objectAction)
        {
            this.objectAction = objectAction;
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        public void Execute()
        {
            Execute(null);
        }

        public void Execute(object parameter)
        {
            if (objectAction != null)
            {
                objectAction(parameter);
            }
            else if (action != null)
            {
                action();
            }
        }
    }
}
