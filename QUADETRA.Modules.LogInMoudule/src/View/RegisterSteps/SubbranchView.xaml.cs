/*
 * Checks whether a typed account name is usable once typing pauses for 1.5 seconds, then shows the
 * outcome in a label. Keystrokes restart a one-shot timer, whose callback returns to the UI
 * thread, rejects the administrator account from the RegisteredCompleteViewModel singleton, then
 * asks the view model.
 */
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View.RegisterSteps
{
    /// <summary>
    /// SubbranchView.xaml 的交互逻辑
    /// </summary>
    public partial class SubbranchView : UserControl
    {
        public SubbranchView()
        {
            InitializeComponent();
            DataContext = new SubbranchViewModel();
        }

        System.Threading.Timer timer = null;

        private void Account_OnTextChanged(object sender, TextChangedEventArgs e)
        {
           
            if (timer != null)
            {
                // Each keystroke pushes the single firing back to 1500 ms; a period of -1 means it
                // never repeats.
                timer.Change(1500, -1);
            }
            else
            {
                timer = new System.Threading.Timer(OnTimerCallBack, TxtAccount.Text, 1500, -1);
            }
        }

        private void OnTimerCallBack(object state)
        {
            // The timer fires on a thread-pool thread, and the controls may only be touched on the
            // UI thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var model = DataContext as SubbranchViewModel;
                if (model == null) return;

                if (Singleton<RegisteredCompleteViewModel>.Instance.AdministratorAccount == TxtAccount.Text)
                {
                    LblAccount.Text = "不能与总部账号相同";
                    timer = null;
                    return;
                }
                bool result = model.IsAccounteRegistered(TxtAccount.Text);
                LblAccount.Text = result ? "此账号已被注册" : "帐号可用";
                // Clearing the field makes the next keystroke start a new timer.
                timer = null;
            }));
        }
    }
}
