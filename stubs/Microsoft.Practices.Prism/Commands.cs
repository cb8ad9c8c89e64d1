// Stand-in for Prism 4's Microsoft.Practices.Prism.Commands: DelegateCommand and DelegateCommand<T>,
// ICommand implementations that run the delegate they are given.
namespace Microsoft.Practices.Prism.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>Command without a parameter that calls its execute delegate.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;

        public DelegateCommand(Action executeMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }
            this.executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return true;
        }

        public void Execute()
        {
            this.executeMethod();
        }

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute();
        }
    }

    /// <summary>Command that calls its execute delegate with the command parameter cast to T.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }
            this.executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return true;
        }

        public void Execute(T parameter)
        {
            this.executeMethod(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute(parameter == null ? default(T) : (T)parameter);
        }
    }
}
