/*
 * Holds the account names shown when registration finishes, plus a command that closes the hosting
 * window. AdministratorAccount is set by the administrator step's Commit through the shared
 * Instance. Setters raise change notifications only when the value actually changes.
 * LoginCashCommand takes a control as its parameter, finds the Window that contains it and closes
 * that window; if no window is found, it does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using LorveZo.Tool.Extension;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    /// <summary>
    /// The Singleton base lets other steps write to the same object through Instance.
    /// </summary>
    public class RegisteredCompleteViewModel : Singleton<RegisteredCompleteViewModel>
    {
        private string _administratorAccount;
        private string _firstSubbranchAccount;

        public string AdministratorAccount
        {
            get
            {
                return _administratorAccount;
            }
            set
            {
                if (_administratorAccount != value)
                {
                    _administratorAccount = value;
                    RaisePropertyChanged(() => AdministratorAccount);
                }
            }
        }

        public string FirstSubbranchAccount
        {
            get
            {
                return _firstSubbranchAccount;
            }
            set
            {
                if (_firstSubbranchAccount != value)
                {
                    _firstSubbranchAccount = value;
                    RaisePropertyChanged(() => FirstSubbranchAccount);
                }
            }
        }

        public bool RegisterComplete { get; set; }

        #region Commands

        public ICommand LoginCashCommand { get; set; }

        #endregion

        public RegisteredCompleteViewModel()
        {
            LoginCashCommand = new DelegateCommand<Control>(LoginCash);
        }

        #region Command Handle

        /// <summary>
        /// Closing the window is the whole action; no login request is made here.
        /// </summary>
        private void LoginCash(Control source)
        {
            var window = source.FindVisualAncestor<Window>();
            if (window != null)
            {
                window.Close();
            }
        }

        #endregion
    }
}
