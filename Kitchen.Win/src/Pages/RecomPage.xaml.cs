/*
 * Shows a paged list of kitchen dishes in one of two grids: a per-dish list when OrderType is "1"
 * or "3", or a per-order list for any other type. Assigning OD_DishesID or OrderID works out the
 * rows per page from the grid height, fetches a total count from UIDate.RecomData, sets the page
 * counters and calls GetData, which loads one page on a background thread into UIDate.RecomDishes
 * or UIDate.TakeOrderDishes. The paging, search and keypad handlers all reload by reassigning one
 * of these IDs. Other handlers save weights entered on a keypad popup and pass state or detail
 * clicks on to command objects.
 */
using Kitchen.Win.Wins;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Kitchen.Model;
using Kitchen.ServiceView;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.UIHande;
using Kitchen.Win.UserControls;
using Kitchen.Model.Dishes;
using Kitchen.Win.Command.Com;
using System.Windows.Input;
using System.ComponentModel;
using System;
using System.Windows.Threading;
using System.Security.Permissions;

namespace Kitchen.Win.Pages
{
    /// <summary>
    /// RecomPage.xaml 的交互逻辑
    /// </summary>
    public partial class RecomPage : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only in the Loaded handler, so until the page has loaded TextCode returns "" and
        /// ignores assignments.
        /// </summary>
        public static RecomPage Recom_Page;
        /// <summary>
        /// Raises the event only when something is subscribed; the XAML bindings subscribe because
        /// the constructor makes the page its own DataContext.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        #region 属性
        /// <summary>
        /// Rows per page, copied from UIDate.NoCookingDataGridCount each time OD_DishesID or
        /// OrderID is assigned, and used as both the page size and the offset step.
        /// </summary>
        public int _RowE = 0;
        public int _RowS = 0;
        public int _RowCount = 0;
       
        private int _PageNumber = 0;
        /// <summary>
        /// One-based page index; the offset passed to GetData is (PageNumber - 1) * _RowE.
        /// </summary>
        public int PageNumber
        {
            get { return _PageNumber; }
            set
            {
                _PageNumber = value;
                NotifyPropertyChanged("PageNumber");
            }
        }

        private int _TotalPageNumber = 0;
        /// <summary>
        /// Computed from the server count as ceiling(count / _RowE), so it is 0 when no rows match.
        /// </summary>
        public int TotalPageNumber
        {
            get { return _TotalPageNumber; }
            set
            {
                _TotalPageNumber = value;
                NotifyPropertyChanged("TotalPageNumber");
            }
        }


        private string _OD_DishesID;
        /// <summary>
        /// The setter reloads data even when the same value is assigned again, which is how search
        /// and paging refresh the list.
        /// </summary>
        public string OD_DishesID
        {
            get { return _OD_DishesID; }
            set
            {
                _OD_DishesID = value;
                NotifyPropertyChanged("OD_DishesID");

                // -1 means the row count has not been measured yet. Rows get 80 units each after
                // 50 are taken off the height, e.g. ActualHeight 690 gives floor(640 / 80) = 8
                // rows.
                if (UIDate.NoCookingDataGridCount == -1)
                    UIDate.NoCookingDataGridCount =
                        (int)Math.Floor((Dishes_DataGrid.ActualHeight - 50) / 80);

                _RowE = UIDate.NoCookingDataGridCount;


                double allCount;
                // Type "3" counts with FastFoodDishesID and type "1" with 未下单菜品明细总数, while any
                // other type uses the grouped count. Every query also passes the current search
                // text.
                if (OrderType == "1"||OrderType=="3")
                    allCount = UIDate.RecomData.GetCount(
                        OrderType == "3" ? Kitchen.ServiceView.DishesGrouping.Recom.CountType.FastFoodDishesID : Kitchen.ServiceView.DishesGrouping.Recom.CountType.未下单菜品明细总数,
                        UIDate.NoCookingDataGridCount, new string[] { _OD_DishesID,  UIDate.IsPassDish, UIDate.IsKichenSQL,TextCode });
                else
                    allCount = UIDate.RecomData.GetCount(Kitchen.ServiceView.DishesGrouping.Recom.CountType.已下单分组明细总数, UIDate.NoCookingDataGridCount, new string[] { _OD_DishesID,  UIDate.IsPassDish, UIDate.IsKichenSQL,TextCode });
                // Example: 17 matching rows at 8 per page give ceiling(2.125) = 3 pages.
                TotalPageNumber = (int)Math.Ceiling(allCount / _RowE);
                // With no matching rows PageNumber keeps its previous value, so the offset below
                // is computed from that old page.
                if (TotalPageNumber >= 1)
                    PageNumber = 1;

                // On page 1 with 8 rows per page this requests offset 0 and count 8.
                GetData((PageNumber - 1) * _RowE, _RowE);
                
            }
        }


        private string _OrderID;
        public string OrderID
        {
            get { return _OrderID; }
            set
            {
                _OrderID = value;
                // An empty ID is stored but raises no notification and triggers no reload.
                if(value=="")
                    return;
                NotifyPropertyChanged("OrderID");

                // Measures the order grid instead of the dish grid, because only that grid is
                // visible in order mode.
                if (UIDate.NoCookingDataGridCount == -1)
                    UIDate.NoCookingDataGridCount =
                        (int)Math.Floor((TakeOutOrderDishes_DataGrid.ActualHeight - 50) / 80);

                _RowE = UIDate.NoCookingDataGridCount;

                double allCount = UIDate.RecomData.GetCount(Kitchen.ServiceView.DishesGrouping.Recom.CountType.按序号已下单分组明细总数, UIDate.NoCookingDataGridCount, new string[] { _OrderID, UIDate.IsPassDish, UIDate.IsKichenSQL,TextCode });
                TotalPageNumber = (int)Math.Ceiling(allCount / _RowE);

                // TakeOrderDishes still holds the page loaded last time. Past page 1 the current
                // page is kept, but the code steps back one page if that page held at most one
                // row. When nothing is loaded yet, or PageNumber is 1 or lower, it resets to page
                // 1.
                if (TotalPageNumber >= 1)
                {
                    if (UIDate.TakeOrderDishes != null && PageNumber > 1)
                    {
                        if (UIDate.TakeOrderDishes.Count <= 1)
                        {
                            PageNumber--;
                        }
                    }
                    else
                    {
                        PageNumber = 1;
                    }
                }


                GetData((PageNumber - 1) * _RowE, _RowE);
            }
        }

        private string _tableName;

        /// <summary>
        /// The setter also copies the name into TakeDishesStateCom.Table_Name and raises no change
        /// notification.
        /// </summary>
        public string Table_Name
        {
            get { return _tableName; }
            set
            {
                TakeDishesStateCom.Table_Name = value;
                _tableName = value;
            }
        }

        /// <summary>
        /// Filled by GetData on its worker thread, so its change notification is raised from that
        /// thread.
        /// </summary>
        private int _OvertimeDishesNameCount=0;
        /// <summary>
        /// 超时菜品数量
        /// </summary>
        public int OvertimeDishesNameCount
        {
            get { return _OvertimeDishesNameCount; }
            set
            {
                _OvertimeDishesNameCount = value;
                NotifyPropertyChanged("OvertimeDishesNameCount");
            }
        }

        private string _OrderType = "1";

        /// <summary>
        /// Switching modes only swaps which grid is visible and does not reload anything; a caller
        /// must assign OD_DishesID or OrderID afterwards. In order mode the overtime panel is
        /// hidden only when IsPassDish is "1"; otherwise its visibility is left as it was.
        /// </summary>
        public string OrderType
        {
            get { return _OrderType; }
            set
            {
                _OrderType = value;
                if (value == "1"||value=="3")
                {
                    Dishes_DataGrid.Visibility = Visibility.Visible;
                    TakeOutOrderDishes_DataGrid.Visibility = Visibility.Hidden;
                    OvertimeNum_Sp.Visibility =Visibility.Visible;
                }
                else
                {
                    Dishes_DataGrid.Visibility = Visibility.Hidden;
                    TakeOutOrderDishes_DataGrid.Visibility = Visibility.Visible;
                    if (UIDate.IsPassDish == "1")
                        OvertimeNum_Sp.Visibility = Visibility.Hidden;
                }
                NotifyPropertyChanged("OrderType");
            }
        }
        /// <summary>
        /// Plain filter values with no notification. GetData reads them when its thread runs, so
        /// they must be set before OD_DishesID triggers a reload.
        /// </summary>
        private string _OD_SpecsID;
        public string OD_SpecsID
        {
            get { return _OD_SpecsID; }
            set { _OD_SpecsID = value; }
        }

        private string _OD_DishesRemarks;
        public string OD_DishesRemarks
        {
            get { return _OD_DishesRemarks; }
            set { _OD_DishesRemarks = value; }
        }


        /// <summary>
        /// Reads and writes the text of the search box nested inside Con_Text on the loaded page
        /// instance.
        /// </summary>
        public static string TextCode
        {
            get
            {
                if (Recom_Page == null)
                    return "";
                return Recom_Page.Con_Text.Con_Text.Text;
            }
            set
            {
                if (Recom_Page != null)
                    Recom_Page.Con_Text.Con_Text.Text = value;
            }
        }
        #endregion


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The Loaded handler measures the row count every time, replacing any value computed
        /// earlier, and registers this instance as Recom_Page.
        /// </summary>
        public RecomPage()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += (s1, e1) =>
            {
                Recom_Page = this;
                UIDate.NoCookingDataGridCount =
                    (int)Math.Floor((Dishes_DataGrid.ActualHeight - 50) / 80);
                // When the camera timer flag is on, this selects the first capture device.
                if (Camera._TimeOpen)
                    Camera.videoCapDevices.SelectedIndex = 0;
            };
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private void GetData(int RowS, int RowE)
        {
            // The search text is read here on the UI thread because WPF controls cannot be read
            // from the worker thread started below.
            string _code = TextCode;
            // The worker reads OrderType, the IDs and the filters when it runs, not when it is
            // queued. If two loads overlap, whichever finishes last decides what is left in
            // UIDate.
            Thread th1 = new Thread(delegate()
            {
                if (OrderType == "1" || OrderType == "3")
                {
                    UIDate.RecomDishes =
                        UIDate.DishesSeleData.SelectDishes(OD_DishesID, RowS.ToString(),
                            RowE.ToString(), UIDate.IsKichenSQL, _code, OD_SpecsID, OD_DishesRemarks);

                    OvertimeDishesNameCount =
                        UIDate.SysuiData.OvertimeDishesNameCount(OD_DishesID, 1, UIDate.IsKichenSQL,OD_SpecsID,OD_DishesRemarks);
                }
                else
                {
                    UIDate.TakeOrderDishes = UIDate.DishesSeleData.SelectTakeDishesList(OrderID, RowS.ToString(),
                            RowE.ToString(), UIDate.IsPassDish, UIDate.IsKichenSQL, _code);

                    OvertimeDishesNameCount =
                        UIDate.SysuiData.OvertimeDishesNameCount(OrderID, 2, UIDate.IsKichenSQL,OD_DishesID,OD_DishesRemarks);
                }
            });
            // The thread is named after the dish ID, uses the STA apartment, and runs as a
            // background thread so it does not keep the process alive on exit.
            th1.Name = string.Format("获取ID：{0} 数据集", OD_DishesID);
            th1.SetApartmentState(ApartmentState.STA);
            th1.IsBackground = true;
            th1.Start();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private void GetDataFunc(object para)
        {
            // If para is not a TempData, _data is null and the first member access throws
            // NullReferenceException.
            TempData _data = para as TempData;
            if (OrderType == "1"||OrderType=="3")
            {
                UIDate.RecomDishes =
                    UIDate.DishesSeleData.SelectDishes(OD_DishesID, _data.RowS.ToString(),
                        _data.RowE.ToString(), UIDate.IsKichenSQL, _data.ECode, OD_SpecsID, OD_DishesRemarks);

                OvertimeDishesNameCount =
                    UIDate.SysuiData.OvertimeDishesNameCount(OD_DishesID, 1, UIDate.IsKichenSQL,OD_SpecsID,OD_DishesRemarks);
            }
            else
            {
                UIDate.TakeOrderDishes = UIDate.DishesSeleData.SelectTakeDishesList(OrderID, _data.RowS.ToString(),
                        _data.RowE.ToString(), UIDate.IsPassDish, UIDate.IsKichenSQL, _data.ECode);

                OvertimeDishesNameCount =
                    UIDate.SysuiData.OvertimeDishesNameCount(OrderID, 2, UIDate.IsKichenSQL,OD_DishesID,OD_DishesRemarks);
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        private void NextPage_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Stops at the last page; otherwise it advances and loads the page at the new offset.
            if (PageNumber == TotalPageNumber)
                return;
            PageNumber++;
            GetData((PageNumber - 1) * _RowE, _RowE);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private void PreviousPage_Bor_MouseLeftButtonUp(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // Stops at page 1; otherwise it goes back one page and reloads.
            if (PageNumber == 1)
                return;
            PageNumber--;
            GetData((PageNumber - 1) * _RowE, _RowE);
        }

        /// <summary>
        /// The button is disabled and DoEvents lets the disabled look render before the blocking
        /// state change runs. The Border's Tag is set to the grid so the command can reach it.
        /// </summary>
        private void CookingState(object sender, RoutedEventArgs e)
        {
            (sender as Button).IsEnabled = false;
            DispatcherHelper.DoEvents();
            Border _bor = (sender as Button).Content as Border;
            _bor.Tag = Dishes_DataGrid;
            DishesStateCom.ClickEvents(_bor, FindResource("DishesStateCom") as DishesStateCom);
            (sender as Button).IsEnabled = true;
            DispatcherHelper.DoEvents();
        }
        private void TakeCookingState(object sender, RoutedEventArgs e)
        {
            (sender as Button).IsEnabled = false;
            DispatcherHelper.DoEvents();
            Border _bor = (sender as Button).Content as Border;
            _bor.Tag = TakeOutOrderDishes_DataGrid;
            // Unlike CookingState, this handler takes its command object from the order grid's
            // resources and does not pump the dispatcher after re-enabling the button.
            TakeDishesStateCom.ClickEvents(_bor, TakeOutOrderDishes_DataGrid.FindResource("TakeStateCom") as TakeDishesStateCom);
            (sender as Button).IsEnabled = true;
        }

        #region 触发菜品称重事件
        /// <summary>
        /// The Border's Tag holds the keypad popup, and the popup's Tag holds the dish row. A
        /// measure of "0" is cleared so the keypad opens empty.
        /// </summary>
        void Key_Bor_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((sender as Border).Tag as System.Windows.Controls.Primitives.Popup).IsOpen = true;
            if (((sender as Border).Tag as System.Windows.Controls.Primitives.Popup).Tag is MDishes
                )
            {
                if ((((sender as Border).Tag as System.Windows.Controls.Primitives.Popup).Tag as MDishes).OD_DishesMeasure == "0")
                    (((sender as Border).Tag as System.Windows.Controls.Primitives.Popup).Tag as MDishes).OD_DishesMeasure = "";
            }

            // Marking the event handled stops it from bubbling to parent elements.
            e.Handled = true;
        }



        /// <summary>
        /// The popup is closed first, and empty or non-numeric input is then ignored without any
        /// update.
        /// </summary>
        private void SysDigitalKey_YesKey(object sender, object obj)
        {
            (sender as System.Windows.Controls.Primitives.Popup).IsOpen = false;
            MDishes mdh = (sender as System.Windows.Controls.Primitives.Popup).Tag as MDishes;
            if ((obj as TextBox).Text == "")
                return;
            double dh;
            if (!double.TryParse((obj as TextBox).Text, out dh))
                return;
            // A local update result of 1 or more counts as success. Only then, and only when
            // online, is the weight also sent to the ordering system.
            if (UIDate.SysuiData.UpdateDishesMeasure(mdh.OD_ID, dh) >= 1)
            {
                HomeMainWin.homeMainWin.OpenPrompt(string.Format("菜品【{0}】称重成功", mdh.OD_DishesName));
                if (UIDate.IsOnline)
                {
                    if ((obj as TextBox).Text.Length < 1)
                        (obj as TextBox).Text = "0";
                    // If the remote update fails, a message box is shown, but the local weight
                    // already saved is kept.
                    if (UIDate.IS.UpdateDishesMeasure(UIDate.Address, "weight",
                                                                    mdh.OD_ID, dh.ToString()) <= 0)
                    {
                        MessageBox.Show("更新重量到点餐系统失败！");
                    }
                }
            }
            else
            {
                HomeMainWin.homeMainWin.OpenPrompt(string.Format("菜品【{0}】重量配置失败", mdh.OD_DishesName), "#CCFF0000");
            }
        }
        /// <summary>
        /// The same weighing flow as SysDigitalKey_YesKey, applied to an order row instead of a
        /// dish row.
        /// </summary>
        private void TaskSysDigitalKey_YesKey(object sender, object obj)
        {
            (sender as System.Windows.Controls.Primitives.Popup).IsOpen = false;
            TakeOutOrderDishes mdh = (sender as System.Windows.Controls.Primitives.Popup).Tag as TakeOutOrderDishes;
            if ((obj as TextBox).Text == "")
                return;
            double dh;
            if (!double.TryParse((obj as TextBox).Text, out dh))
                return;
            if (UIDate.SysuiData.UpdateDishesMeasure(mdh.OD_ID, dh) >= 1)
            {
                HomeMainWin.homeMainWin.OpenPrompt(string.Format("菜品【{0}】重量配置成功", mdh.OD_DishesName));
                if (UIDate.IsOnline)
                {
                    if ((obj as TextBox).Text.Length < 1)
                        (obj as TextBox).Text = "0";
                    if (UIDate.IS.UpdateDishesMeasure(UIDate.Address, "weight",
                                                                    mdh.OD_ID, dh.ToString()) <= 0)
                    {
                        MessageBox.Show("更新重量到点餐系统失败！");
                    }
                }
            }
            else
            {
                HomeMainWin.homeMainWin.OpenPrompt(string.Format("菜品【{0}】重量配置失败", mdh.OD_DishesName), "#CCFF0000");
            }
        }
        #endregion
        #region 触发菜品详情事件
        /// <summary>
        /// Passes the clicked dish to the DishesCom resource's detail handler and stops the click
        /// from bubbling further.
        /// </summary>
        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            (Dishes_DataGrid.FindResource("DishesCom") as DishesCom).NocookingClickEvent((sender as StackPanel).Tag as MDishes);
            e.Handled = true;
        }

        private void TaskStackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Order row details open only when IsPassDish is "0".
            if (UIDate.IsPassDish == "0")
                (TakeOutOrderDishes_DataGrid.FindResource("TakeDishesCom") as TakeDishesCom).ClickEvent((sender as StackPanel).Tag as TakeOutOrderDishes);
        }
        #endregion


        #region 键盘输入
        /// <summary>
        /// Toggles the keypad popup open or closed on each click.
        /// </summary>
        private void Search_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!Popup_Key.IsOpen)
                Popup_Key.IsOpen = true;
            else
                Popup_Key.IsOpen = false;
        }
        #endregion


        /// <summary>
        /// 回车触发查询
        /// </summary>
        private void EnterKeyAction(object sender, ExecutedRoutedEventArgs e)
        {
            // Enter runs the same path as the search button, passing null event args.
            Search_But_Click(sender, null);
        }

        /// <summary>
        /// Reassigning the current ID reruns its setter, which picks up the new search text,
        /// recounts and reloads the list.
        /// </summary>
        private void Search_But_Click(object sender, RoutedEventArgs e)
        {
            if (OrderType == "1" || OrderType == "3")
            {
                Recom_Page.OD_DishesID = OD_DishesID;
            }
            else
            {
                Recom_Page.OrderID = OrderID;
            }
        }

        /// <summary>
        /// Confirming on the search keypad refreshes the list exactly as the search button does.
        /// </summary>
        private void ConTextSysDigitalKey_YesKey(object arg1, object arg2)
        {
            if (OrderType == "1" || OrderType == "3")
            {
                Recom_Page.OD_DishesID = OD_DishesID;
            }
            else
            {
                Recom_Page.OrderID = OrderID;
            }
        }


        /// <summary>
        /// Deletes every passed dish, refreshes the main page, and then shows a confirmation
        /// prompt.
        /// </summary>
        private void BtnClearDishes_OnClick(object sender, RoutedEventArgs e)
        {
            UIDate.DishesSeleData.DeleteAllPassedDishes();            
            UIHande.Sys.RefreshMainPage();
            HomeMainWin.homeMainWin.OpenPrompt("已清空所有已传菜品");
        }
    }

    /// <summary>
    /// Holds the offset, row count and search code that GetDataFunc receives as a single object.
    /// </summary>
    internal class TempData
    {
        public int RowS { get; set; }
        public int RowE { get; set; }
        public string ECode { get; set; }
    }


    /// <summary>
    /// DoEvents queues ExitFrames at Background priority and pushes a nested frame. The dispatcher
    /// runs all pending higher-priority work, such as rendering and input, before that callback
    /// ends the frame. InvalidOperationException, which PushFrame throws when dispatcher processing
    /// is suspended or shutting down, is swallowed, so the call then returns without pumping.
    /// </summary>
    public static class DispatcherHelper
    {
        [SecurityPermissionAttribute(SecurityAction.Demand, UnmanagedCode = true)]
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();



            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);

            try
            {

                Dispatcher.PushFrame(frame);

            }

            catch (InvalidOperationException)
            {

            }
        }

        /// <summary>
        /// Setting Continue to false ends the nested PushFrame loop. The null return value is
        /// ignored.
        /// </summary>
        private static object ExitFrames(object frame)
        {

            ((DispatcherFrame)frame).Continue = false;



            return null;
        }

    }
}
