/*
 * Code-behind for a password-editing window that MEF creates as a new, non-shared instance each
 * time. The imported DataSource property reads and writes DataContext, so XAML bindings see the
 * view model. The handlers close the window or move keyboard focus between password fields.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel;

namespace WpfClient.Modules.Member.View
{
    /// <summary>
    /// EditPwdWinView.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EditPwdWinView : Window
    {
        public EditPwdWinView()
        {
            InitializeComponent();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        [Import]
        public EditPwdWinViewModel DataSource
        {
            get { return (EditPwdWinViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Checking ALiPay moves focus to passwordForget, and checking WXPay moves it to
        /// passwordOld, so typing can start at once in the field for that option.
        /// </summary>
        private void ALiPay_Checked(object sender, RoutedEventArgs e)
        {
            if (ALiPay.IsChecked.Value)
            {
                passwordForget.Focus();
            }
        }

        private void WXPay_Checked(object sender, RoutedEventArgs e)
        {
            if (WXPay.IsChecked.Value)
            {
                passwordOld.Focus();
            }
        }
    }
}
