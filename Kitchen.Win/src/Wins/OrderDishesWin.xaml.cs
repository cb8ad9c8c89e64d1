/*
 * Shows the dishes of one order in a window reused through the static OrderWin. Open creates the
 * window if needed, shows it over its owner and loads the order into UIDate.OrderDishes. The
 * three-argument overload also stores the QR scan key as CP_id, and the Closed handler releases
 * that key and clears OrderWin. Prompts animate a coloured banner, and the state buttons pass the
 * dish grid to DishesStateCom.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Kitchen.View.UI.Datas;
using System.Windows.Media.Animation;
using Kitchen.Win.Pages;
using Kitchen.Model.Dishes;
using Kitchen.Win.Command.Com;
namespace Kitchen.Win.Wins
{
    /// <summary>
    /// OrderDishesWin.xaml 的交互逻辑
    /// </summary>
    public partial class OrderDishesWin : Window
    {
        private static OrderDishesWin _OrderWin = null;
        public string CP_id { get; set; }
        public static OrderDishesWin OrderWin
        {
            get
            {
                return _OrderWin;
            }
            set
            {
                _OrderWin = value;
            }
        }
        public OrderDishesWin()
        {
            InitializeComponent();
            // The loading mask stays up until GetOrderDishes hides it, whether or not data is
            // found.
            Data_Mask.Visibility = System.Windows.Visibility.Visible;
            // Registering in the constructor keeps OrderWin set even when the window is created
            // outside Open.
            OrderWin = this;
            this.Closed += (s1, e1) =>
                {
                    OrderWin = null;
                    if (this.CP_id != null && UIDate.QRCodeListWin.ContainsKey(this.CP_id))
                        UIDate.QRCodeListWin.Remove(this.CP_id);
                };
        }
        /// <summary>
        /// 打开点菜菜品详情
        /// </summary>
        /// <param name="_OrderID">订单ID</param>
        /// <param name="_win">父窗口</param>
        public static void Open(string _OrderID, Window _win)
        {
            if (OrderWin == null)
                OrderWin = new OrderDishesWin();

            OrderWin.Owner = _win;
            OrderWin.Show();
            OrderWin.Activate();
            // This overload leaves CP_id unchanged.
            OrderWin.GetOrderDishes(_OrderID);
        }
        /// <summary>
        /// 打开点菜菜品详情
        /// </summary>
        /// <param name="_OrderID">订单ID</param>
        /// <param name="_win">父窗口</param>
        public static void Open(string _OrderID, Window _win,string _CP_id)
        {
            if (OrderWin == null)
                OrderWin = new OrderDishesWin();

            OrderWin.Owner = _win;
            OrderWin.Show();
            OrderWin.Activate();
            OrderWin.GetOrderDishes(_OrderID);
            // When the reused window switches to a different key, the old key is released before
            // the new one is stored.
            if (OrderWin.CP_id != null && OrderWin.CP_id != _CP_id && UIDate.QRCodeListWin.ContainsKey(OrderWin.CP_id))
                UIDate.QRCodeListWin.Remove(OrderWin.CP_id);
            OrderWin.CP_id = _CP_id;
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void Esc_Click(object sender, MouseButtonEventArgs e)
        {

            this.Close();
        }
        /// <summary>
        /// 获取订单的菜品
        /// </summary>
        /// <param name="_OrderID">订单ID</param>
        public void GetOrderDishes(string _OrderID)
        {
            // The result is stored in UIDate.OrderDishes rather than a field; null means no order
            // was found.
            UIDate.OrderDishes = UIDate.DishesSeleData.SelectOrderDishesList(_OrderID, UIDate.IsKichenSQL);
            if (UIDate.OrderDishes == null)
            {
                OpenPrompt("未查询到订单数据", "#CCFF0000");
                Data_Mask.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                Data_Mask.Visibility = System.Windows.Visibility.Hidden;
                // Order types "1" and "3" hide the send panel. This method never shows it again
                // for later orders.
                if (UIDate.OrderDishes.Order_Type == "1" || UIDate.OrderDishes.Order_Type == "3")
                    SendOrderDate_sp.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// 打开提示信息窗口
        /// </summary>
        /// <param name="_Described">提示信息</param>
        public void OpenPrompt(string _Described)
        {
            Prompt_Text.Text = _Described;
            // Uses a fixed default colour; the overload below takes an ARGB hex string instead.
            Prompt_Bor.Background = new SolidColorBrush(Kitchen.Win.UIHande.PublicHande.ToColor("#CC000000"));
            Prompt_Bor.Visibility = Visibility.Visible;
            // FindResource throws if the storyboard key is missing from the resources.
            Storyboard story = this.FindResource("Prompt_BorStoryBeginMargin") as Storyboard;
            story.Begin();
        }
        /// <summary>
        /// 打开提示信息窗口
        /// </summary>
        /// <param name="_Described">提示信息</param>
        public void OpenPrompt(string _Described, string _Colour)
        {
            Prompt_Text.Text = _Described;
            Prompt_Bor.Background = new SolidColorBrush(Kitchen.Win.UIHande.PublicHande.ToColor(_Colour));
            Prompt_Bor.Visibility = Visibility.Visible;
            Storyboard story = this.FindResource("Prompt_BorStoryBeginMargin") as Storyboard;
            story.Begin();
        }

        private void CookingState(object sender, RoutedEventArgs e)
        {
            (sender as Button).IsEnabled = false;
            DispatcherHelper.DoEvents();
            Border bor = (sender as Button).Content as Border;
            // The grid travels in the Border's Tag so the command can reach it; the command used
            // is the DishesStateCom resource.
            bor.Tag = Dishes_DataGrid;
            DishesStateCom.OrderClickEvents(bor, FindResource("DishesStateCom") as DishesStateCom);
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
