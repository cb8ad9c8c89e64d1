/*
 * Code-behind for a window whose only logic is resetting its view model's IsShowing flag once the
 * window has closed.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    public partial class BackSettleAccountsWin : Window
    {
        public BackSettleAccountsWin()
        {
            InitializeComponent();
            this.Closed += new EventHandler(BackSettleAccountsWin_Closed);
        }
        private void BackSettleAccountsWin_Closed(object sender, EventArgs e)
        {
            // The type test skips the reset when DataContext is null or of any other type, so
            // closing never fails here.
            if (this.DataContext is BackSettleAccountsViewModel)
            {
                (this.DataContext as BackSettleAccountsViewModel).IsShowing = false;
            } 
        }
    }
}
