/*
 * Settings window whose frame shows the setup page on load and switches pages from navigation
 * borders. Each switch builds a new page instance, so page state is not kept between switches.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Kitchen.Win.Command.Com;
using Kitchen.Win.Pages;
using Kitchen.Win.Pages.EstimateClearDishes;
using Kitchen.Win.Pages.SetUp;
using static Kitchen.View.UI.Datas;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
namespace Kitchen.Win.Wins
{
    /// <summary>
    /// SetUpWin.xaml 的交互逻辑
    /// </summary>
    public partial class SetUpWin : Window
    {
        public SetUpWin()
        {
            InitializeComponent();
            this.Loaded += (s1, e1) =>
                    {
                        SetUp_Frame.Content = new SetUpPage();
                    };
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void Esc_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 倒计时清菜管理导航
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Border bor = sender as Border;
            // The Border's Uid picks the page: "1" shows the estimate-clear page, "2" shows the
            // setup page, and any other value changes nothing.
            switch (bor.Uid)
            {
                case "1":
                    SetUp_Frame.Content = new EstimateClearPage();
                    break;
                case "2":
                    SetUp_Frame.Content = new SetUpPage();
                    break;
                default:
                    break;
            }
        }
 
    }
}
