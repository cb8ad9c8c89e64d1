/*
 * Window code-behind that, after the window closes, sets IsShowing to false on a
 * HallOrderCancelReasonViewModel data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// HallOrderCancelReasonWin.xaml 的交互逻辑
    /// </summary>
    public partial class HallOrderCancelReasonWin : Window
    {
        public HallOrderCancelReasonWin()
        {
            InitializeComponent();
            // Closed fires after the window is gone, which keeps the view model's flag in step; a
            // null DataContext, or one of another type, is left untouched.
            this.Closed += new EventHandler(HallOrderCancelReasonWin_Closed);
        }
        private void HallOrderCancelReasonWin_Closed(object sender, EventArgs e)
        {
            if (this.DataContext is HallOrderCancelReasonViewModel)
            {
                (this.DataContext as HallOrderCancelReasonViewModel).IsShowing = false;
            } 
        }
    }
}
