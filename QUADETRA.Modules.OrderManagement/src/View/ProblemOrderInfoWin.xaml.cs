/*
 * Code-behind for a window that does nothing beyond loading its XAML content in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// ProblemOrderInfoWin.xaml 的交互逻辑
    /// </summary>
    public partial class ProblemOrderInfoWin : Window
    {
        public ProblemOrderInfoWin()
        {
            InitializeComponent();
        }
    }
}
