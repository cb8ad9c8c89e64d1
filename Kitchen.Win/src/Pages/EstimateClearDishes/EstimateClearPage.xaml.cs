/*
 * Lists dishes that can be marked sold out, paged into a grid whose page size follows the viewer's
 * size, and lets the user toggle a dish's sold-out flag on the server. A query runs when the type
 * selection changes, on the search button or keypad confirm, and one second after typing stops.
 * Each query fetches ECList on a worker thread while Data_Mask covers the page. Setting ECList
 * resets paging to page 1 and fills DataList, the bound page view, which the next and previous
 * handlers refill from ECList. Queries and toggles do nothing while UIDate.IsOnline is false.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using Kitchen.Model.Table;
using static Kitchen.View.UI.Datas;
using UHandle = Kitchen.Win.UIHande;
using System.Windows;
using Kitchen.Win.Wins;
using Kitchen.Win.Pages.NotCooking;
using System.Threading;
using System.Windows.Threading;

namespace Kitchen.Win.Pages.EstimateClearDishes
{
    /// <summary>
    /// EstimateClearPage.xaml 的交互逻辑
    /// </summary>
    public partial class EstimateClearPage : System.Windows.Controls.Page, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

       
        /// <summary>
        /// 估清菜品集合属性
        /// </summary>
        private ObservableCollection<MEstimateClear> _ECList;
        /// <summary>
        /// Setting the full list recomputes the page count and loads the first page into DataList
        /// through the Dispatcher, since the query's worker thread calls this setter. Example: 25
        /// dishes with DataNum 12 give Ceiling(25 / 12.0) = 3 pages, and the first 12 are shown.
        /// </summary>
        public ObservableCollection<MEstimateClear> ECList
        {
            get { return _ECList; }
            set
            {
                _ECList = value;
                // A null list leaves DataList unchanged but still resets PageNumber to 1.
                if (value != null)
                {
                    this.TotalPageNumber =(int)Math.Ceiling(value.Count / this.DataNum);
                    if (value.Count <= DataNum)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.DataList.Clear();
                            for (int i = 0; i < value.Count; i++)
                            {
                                this.DataList.Add(value[i]);
                            }
                        }), null);
                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.DataList.Clear();
                            for (int i = 0; i < DataNum; i++)
                            {
                                this.DataList.Add(value[i]);
                            }
                        }), null);
                    }
                }
                this.PageNumber = 1;
                NotifyPropertyChanged("ECList");
            }
        }


        /// <summary>
        /// 菜品类型集合属性
        /// </summary>
        private ObservableCollection<MDishesType> _DTList;
        public ObservableCollection<MDishesType> DTList
        {
            get { return _DTList; }
            set
            {
                _DTList = value;
                NotifyPropertyChanged("DTList");
            }
        }
        /// <summary>
        /// 显示的数据集
        /// </summary>
        private ObservableCollection<MEstimateClear> _DataList = new ObservableCollection<MEstimateClear>();
        public ObservableCollection<MEstimateClear> DataList
        {
            get { return _DataList; }
            set
            {
                _DataList = value;
                NotifyPropertyChanged("DataList");
            }
        }

        /// <summary>
        /// Items per page, set on Loaded from the viewer size. As a double it keeps the page-count
        /// division fractional, so Ceiling rounds a partial page up.
        /// </summary>
        private double DataNum;
        /// <summary>
        /// 当前页码
        /// </summary>
        private int _PageNumber;
        public int PageNumber
        {
            get { return _PageNumber; }
            set
            {
                _PageNumber = value;
                NotifyPropertyChanged("PageNumber");
            }
        }
        /// <summary>
        /// 总页数
        /// </summary>
        private int _TotalPageNumber;

        public int TotalPageNumber
        {
            get { return _TotalPageNumber; }
            set
            {
                _TotalPageNumber = value;
                NotifyPropertyChanged("TotalPageNumber");
            }
        }

        #endregion

        #region XAML Page
        /// <summary>
        /// The one-second tick stops the timer and then queries with the current search text.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();

        public EstimateClearPage()
        {
            InitializeComponent();

            // The page binds to its own properties.
            this.DataContext = this;
            
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler((s1, e1) =>
            {
                timer.Stop();
                if (!timer.IsEnabled)
                    SetDishesTypesSPBor(sn_name_Text.Text);
            });

            this.Loaded += new RoutedEventHandler((s1, e1) =>
            {
                // Each cell is taken as 220 wide and 120 high. Example: a 900 x 400 viewer gives
                // Floor(4.09) * Floor(3.33) = 4 * 3 = 12 items per page.
                DataNum = Math.Floor(ECList_SV.ActualWidth / 220) * Math.Floor(ECList_SV.ActualHeight / 120);
                // Example: a type list 700 wide gives (700 - 100) / 100 = 6, which is passed to
                // GetDishesType.
                int PageRowsNum = (int)(DishesTypes_ListBox.ActualWidth - 100) / 100;
                DTList = UIDate.SysuiData.GetDishesType(PageRowsNum);
                // An entry with id "0" is put first. Selecting it raises SelectionChanged, which
                // runs the first query.
                DTList.Insert(0, new MDishesType() { id = "0", name = "全部" });
                this.DishesTypes_ListBox.SelectedIndex = 0;

            });
        }

        /// <summary>
        /// 设置估清数据集
        /// </summary>
        /// <param name="_sn_Name"></param>
        private void SetDishesTypesSPBor(string _sn_Name)
        {
            if (!UIDate.IsOnline) return;
            this.Data_Mask.Visibility = System.Windows.Visibility.Visible;
            // The selected type id is read on the UI thread before the worker starts. Any
            // selection that is not an MDishesType sends an empty type.
            string _type = "";
            if (this.DishesTypes_ListBox.SelectedItem is MDishesType)
                _type = (this.DishesTypes_ListBox.SelectedItem as MDishesType).id;
            // The worker assigns ECList, whose setter fills the page, then hides the mask through
            // the Dispatcher.
            Thread th = new Thread(new ThreadStart(() =>
            {
                ECList = UIDate.IS.GetAllDishesEC(UIDate.Address, "initGoodsList",
                    _sn_Name, _type);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Data_Mask.Visibility = System.Windows.Visibility.Collapsed;

                }), null);
            }));
            th.Start();
        }
        /// <summary>
        /// 点击菜品类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DishesTypes_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetDishesTypesSPBor(this.sn_name_Text.Text);
        }
        /// <summary>
        /// 通过菜品名称查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sn_name_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetDishesTypesSPBor(this.sn_name_Text.Text);
        }
        /// <summary>确认键
        /// 通过菜品名称查询
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void SysDigitalKey_YesKey(object arg1, object arg2)
        {
            SetDishesTypesSPBor(this.sn_name_Text.Text);
        }
        /// <summary>
        /// 点击估清菜品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ECList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clicking a dish toggles its sold-out state on the server. CGoodsDisabled_is_done "1"
            // sends an empty value to clear it, and anything else sends "1".
            if (!UIDate.IsOnline) return;
            MEstimateClear _ec = this.ECList_ListBox.SelectedItem as MEstimateClear;
            if (_ec == null)
                return;
            this.Data_Mask.Visibility = System.Windows.Visibility.Visible;
            Thread th = new Thread(new ThreadStart(() =>
            {
                UHandle.Root<object> _root;
                if (_ec.CGoodsDisabled_is_done.ToString() == "1")
                {
                    //取消估清
                    _root = UIDate.IS.UpdateDishesSoldAll(UIDate.Address, "disable", _ec.CGood_id, "");
                }
                else
                {
                    //点击估清
                    _root = UIDate.IS.UpdateDishesSoldAll(UIDate.Address, "disable", _ec.CGood_id, "1");
                }
                // On success the list is queried again on the UI thread, which also returns paging
                // to page 1. On failure a message box shows the server's message if a response
                // came back. The mask is hidden in both cases.
                if (_root != null && _root.result)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.SetDishesTypesSPBor(this.sn_name_Text.Text);
                    }), null);

                }
                else
                {
                    MessageBox.Show("估清失败！\r\n" + (_root != null ? _root.msg : ""));
                }
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Data_Mask.Visibility = System.Windows.Visibility.Collapsed;

                }), null);
            }));
            th.Start();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPage_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Moves forward and copies at most DataNum items starting at index (PageNumber - 1) *
            // DataNum. Example: page 3 of 25 items with DataNum 12 starts at index 24 and shows
            // one item.
            if (this.PageNumber < TotalPageNumber)
            {
                this.PageNumber++;
                DataList.Clear();
                int i = 0;
                for (int j = (this.PageNumber - 1) * ((int)DataNum); j < ECList.Count; j++)
                {
                    i++; DataList.Add(ECList[j]);
                    if (i == DataNum)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviousPage_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Does the same copy for the previous page; page 1 is the lower bound.
            if (this.PageNumber > 1)
            {
                this.PageNumber--;
                DataList.Clear();
                int i = 0;
                for (int j = (this.PageNumber - 1) * ((int)DataNum); j < ECList.Count; j++)
                {
                    i++; DataList.Add(ECList[j]);
                    if (i == DataNum)
                        break;
                }
            }
        }
        /// <summary>
        /// 菜品类型列表，上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviousPageType(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Type_SV.PageUp();
        }
        /// <summary>
        /// 菜品类型列表，下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPageType(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Type_SV.PageDown();
        }
        /// <summary>
        /// 开关小键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Key_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!this.Popup_Key.IsOpen)
                this.Popup_Key.IsOpen = true;
            else
                this.Popup_Key.IsOpen = false;
        }
        /// <summary>
        /// 输入菜品名称查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sn_name_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Restarting on every keystroke delays the query until one second after the last
            // change.
            timer.Stop();
            timer.Start();
        }
        #endregion
    }
}
