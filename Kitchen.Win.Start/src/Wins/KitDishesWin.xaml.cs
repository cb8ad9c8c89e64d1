/*
 * A modal dish window that loads KitDishesPage into its frame once the window has loaded. It calls
 * SetAllNotNull whenever it closes, by the Esc handler or otherwise.
 */
using System.Windows;
using System.Windows.Input;
using Kitchen.Win.Pages.KitDishes;
using static Kitchen.View.UI.Datas;

namespace Kitchen.Win.Start.Wins
{
    /// <summary>
    /// KitDishesWin.xaml 的交互逻辑
    /// </summary>
    public partial class KitDishesWin : Window
    {
        public KitDishesWin()
        {
            InitializeComponent();
            //载入完成后初始化菜单窗体
            this.Loaded += (s1, e1) =>
            {
                KitDishesType_Frame.Content = new KitDishesPage();
            };
            this.Closing += (s1, e1) =>
            {
                UIDate.SysuiData.SetAllNotNull();
            };
        }

        private void Esc_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which holds inside this mouse-down
            // handler.
            this.DragMove();
        }
    }
}
