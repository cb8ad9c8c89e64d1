/*
 * Code-behind for the recharge success window; it only builds its XAML content and closes itself
 * when the close button is clicked.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace WpfClient.Modules.Member.View
{
    /// <summary>
    /// RechargeSuccessWinView.xaml 的交互逻辑
    /// </summary>
    public partial class RechargeSuccessWinView
    {
        public RechargeSuccessWinView()
        {
            this.InitializeComponent();
          
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
            
        }
    }
}
