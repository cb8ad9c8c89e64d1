/*
 * Shows the dishes behind a scanned news QR code in one reusable window. Open loads the dish
 * records for the given id list. If there are none, it marks the news as read, reloads the news
 * list and releases the key. Otherwise it shows the window with a reformatted title, the dish list
 * and the id count. The static NewsWind holds the open instance, and N_ID is the scan key it keeps
 * in UIDate.QRCodeListWin, released when the key is replaced or the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Kitchen.Win.Pages;
using Kitchen.Model.Dishes;
using FirstFloor.ModernUI.Windows.Controls;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.UIHande;
using FirstFloor.ModernUI.Windows;
namespace Kitchen.Win.Wins
{
    /// <summary>
    /// OpenNewsWind.xaml 的交互逻辑
    /// </summary>
    public partial class OpenNewsWind : Window, INotifyPropertyChanged
    {

        private static OpenNewsWind _NewsWind = null;
        private List<string> OD_IDList;
        private string N_ID;
        /// <summary>
        /// Static backing field for Titles, shared by every instance. The bound title refreshes
        /// through PropertyChanged.
        /// </summary>
        private static string _Titles = null;
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// 消息主题
        /// </summary>
        public string Titles
        {
            set
            {
                _Titles = value;
                NotifyPropertyChanged("Titles");
            }
            get
            {
                return _Titles;
            }
        }
        /// <summary>
        /// 实例化后的实例
        /// </summary>
        public static OpenNewsWind NewsWind
        {
            get
            {
                return _NewsWind;
            }
            set
            {
                _NewsWind = value;
            }
        }
        public OpenNewsWind()
        {
            InitializeComponent();
            // Binding to the window itself lets the XAML read Titles.
            this.DataContext = this;
            this.Closing += (s1, e1) =>
            {
                // Clearing the static lets the next Open build a new window, and removing N_ID
                // lets the same code be scanned again.
                NewsWind = null;
                if (UIDate.QRCodeListWin.ContainsKey(this.N_ID))
                    UIDate.QRCodeListWin.Remove(this.N_ID);
            };
        }
        /// <summary>
        /// 打开消息订单窗口
        /// </summary>
        /// <param name="_win">主窗口</param>
        /// <param name="_OD_IDList">消息ID集合</param>
        /// <param name="_Titles">消息主题</param>
        /// <param name="_N_ID">消息ID</param>
        public static void Open(Window _win, List<string> _OD_IDList, string _Titles, string _N_ID)
        {
            List<MNewsDishes> d = UIDate.PutDishesData.GetDishesNews(_OD_IDList);

            if (d.Count < 1)
            {
                HomeMainWin.homeMainWin.OpenPrompt("无数据！");
                UIDate.NewsList = null;
                UIDate.SysuiData.SetNewsIsRead(_N_ID);
                UIDate.NewsCount = 0;
                UIDate.NewsList = UIDate.SysuiData.GetNewsList();
                if (UIDate.QRCodeListWin.ContainsKey(_N_ID))
                    UIDate.QRCodeListWin.Remove(_N_ID);
                return;
            }
            if (NewsWind == null)
                NewsWind = new OpenNewsWind();

            NewsWind.Owner = _win;
            NewsWind.Show();
            NewsWind.Activate();
            // Example: "[u][b][size=16]Msg[/size][/b][/u]" becomes "[b][size=20]Msg[/size][/b]",
            // dropping the underline and enlarging the text.
            NewsWind.Titles = _Titles.Replace("[size=16]", "[size=20]").Replace("[u]", "").Replace("[/u]", "");
            NewsWind.NewsDishes_ListBox.ItemsSource = d;
            NewsWind.OD_IDList = _OD_IDList;
            // When the reused window switches to a different key, the old key is released before
            // the new one is stored.
            if (NewsWind.N_ID != null && NewsWind.N_ID != _N_ID && UIDate.QRCodeListWin.ContainsKey(NewsWind.N_ID))
                UIDate.QRCodeListWin.Remove(NewsWind.N_ID);
            NewsWind.N_ID = _N_ID;
            // Sum shows the number of ids passed in, not the number of dish records loaded.
            NewsWind.Sum.Text = _OD_IDList.Count.ToString();
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void Esc_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 拖动窗口
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void Cooking_But_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // These two buttons page the SV viewer down and up.
            SV.PageDown();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            SV.PageUp();
        }
    }
}
