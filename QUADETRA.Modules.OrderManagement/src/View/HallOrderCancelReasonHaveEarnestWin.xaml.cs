/*
 * Code-behind for a window with no logic of its own; its constructor only loads the content
 * defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// HallOrderCancelReasonHaveEarnestWin.xaml 的交互逻辑
    /// </summary>
    public partial class HallOrderCancelReasonHaveEarnestWin : Window
    {
        public HallOrderCancelReasonHaveEarnestWin()
        {
            InitializeComponent();
        }
    }
}
