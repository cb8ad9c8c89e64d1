/*
 * Pages the take-away/dine-in order list and feeds the selected order to the recommendation page.
 * GetData compares the server's order count with the cached _Count: a changed count reloads the
 * current page, or jumps to page 1 if the page total moved; an unchanged count only refreshes the
 * selected order's not-cooked count. Every list reload writes to the shared UIDate.TakeList, and
 * GetNo1Row then pushes the selected row's name, type and ID to RecomPage.Recom_Page. The static
 * LoadedBo makes only the first Loaded in the process do a server query; later loads reuse the
 * cached list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Kitchen.Model.DishesGrouping;
using static Kitchen.View.UI.Datas;

namespace Kitchen.Win.Pages.RecomP
{
    /// <summary>
    /// TakeListPage.xaml 的交互逻辑
    /// </summary>
    public partial class TakeListPage : Page , INotifyPropertyChanged
    {
        /// <summary>
        /// 当前页码
        /// </summary>
        private Int32 _PageNumber;
        /// <summary>
        /// 总页数
        /// </summary>
        private Int32 _TotalPageNumber;
        /// <summary>
        /// 属性改变事件
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public Int32 PageNumber { get { return _PageNumber; } set { _PageNumber = value; NotifyPropertyChanged("PageNumber"); } }

        /// <summary>
        /// 总页数
        /// </summary>
        public Int32 TotalPageNumber { get { return _TotalPageNumber; } set { _TotalPageNumber = value; NotifyPropertyChanged("TotalPageNumber"); } }

        /// <summary>
        /// Last order count seen from the server; a difference from a new count is what triggers a
        /// list reload.
        /// </summary>
        public int _Count = 0;
        /// <summary>
        /// 初始化是允许刷新数据
        /// </summary>
        private static bool LoadedBo = false;

        public TakeListPage()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += (s1, e1) =>
            {
                // Resetting the cached count makes the next GetData(false) call see a change and
                // reload, unless the new count is also 0, which reloads anyway.
                _Count = 0;
                GetData(LoadedBo);
                LoadedBo = true;
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 从服务器端获取数据
        /// bo 判断是否是第一次加载页面
        /// </summary>
        public void GetData(bool bo)
        {
            if (bo == false)
            {
                // The selection is captured before any reload so it can be restored or clamped
                // afterwards.
                var start = Recom_ListBox.SelectedIndex;//获取当前选中行
                var newCount = UIDate.RecomData.GetCount(Kitchen.ServiceView.DishesGrouping.Recom.CountType.TakeOrder,  UIDate.ListGroupingHeightConut, UIDate.IsPassDish) ;//获取当前数据总量
                if (start == -1)
                {
                    Recom_ListBox.SelectedIndex = 0;//默认第一行
                }
                // A count of 0 is always treated as changed, so an emptied list is reloaded and
                // cleared every time.
                if (_Count != newCount || newCount ==0)//如果当前数据总量有更新则查询最新数据
                {
                    _Count = newCount;
                    // Guards the division below; note that _Count has already been updated, so a
                    // later call with the same count takes the no-change branch.
                    if (UIDate.ListGroupingHeightConut == 0) return;
                    // Example: 23 orders with 10 rows per page gives Ceiling(2.3) = 3 pages.
                    var newTP = (int)System.Math.Ceiling(Convert.ToDouble(_Count) / UIDate.ListGroupingHeightConut);//计算当前总页数
                    #region
                    // Same page total: reload the current page at offset (PageNumber - 1) * size,
                    // e.g. page 2 of size 10 fetches from "10".
                    if (TotalPageNumber == newTP)//对比原来数据总页数是否相等
                    {
                        //相等
                        UIDate.TakeList = UIDate.RecomData.SelecrTakeLsit(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString(), UIDate.IsKichenSQL, UIDate.IsPassDish);//获取当前数据[堂食外带]
                        TotalPageNumber = newTP;//重新赋值总页数
                        // The selected row fell past the end of the reloaded page (an order left),
                        // so the selection moves to the last remaining row.
                        if (start >= UIDate.TakeList.Count)
                        {
                            Recom_ListBox.SelectedIndex = UIDate.TakeList.Count - 1;
                            GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
                        }
                        else
                        {
                            // If the selection is empty after the reload, the index captured
                            // before it is put back.
                            if (Recom_ListBox.SelectedIndex == -1)
                            {
                                Recom_ListBox.SelectedIndex = start;
                                GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
                            }
                        }
                    }
                    else//不相等
                    {
                        //不相等,全部刷新
                        TotalPageNumber = newTP;//重新赋值总页数
                        // The page total changed, so the view goes back to page 1 (offset "0") and
                        // selects its first row.
                        PageNumber = 1; //获取第一页数据
                        UIDate.TakeList = UIDate.RecomData.SelecrTakeLsit(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString(), UIDate.IsKichenSQL, UIDate.IsPassDish); //获取当前数据
                        if (UIDate.TakeList.Count == 0)
                        {
                            // With no orders left, the detail dishes of the last selection are
                            // cleared too.
                            UIDate.TakeOrderDishes.Clear();
                        }
                        Recom_ListBox.SelectedIndex = 0;
                        GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
                    }
                    TotalPageNumber = newTP;//刷新总页数

                    #endregion
                }
                else//当前数据总量没有变化
                {
                    // Count unchanged: only the selected order's not-cooked count is refreshed in
                    // place, without refetching the list.
                    if (Recom_ListBox.SelectedItem != null)
                    {
                        var id = (Recom_ListBox.SelectedItem as TakeList).Order_ID;
                        (Recom_ListBox.SelectedItem as TakeList).NotCookingCount = UIDate.RecomData.GetUnCookDishesCountA(id, 0);//更新当前选中单号的未起菜数
                    }
                    //不需要刷新
                }
            }
            else
            {
                // Later loads reuse the cached list and just re-push the current selection to the
                // recommendation page.
                if (UIDate.TakeList != null && UIDate.TakeList.Count >= 1)
                {
                    GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
                }
                else
                {
                    // The recommendation page's pager is zeroed only when this page is the one
                    // shown in the not-cooking frame.
                    if (UIDate.NotCookingFrameList == this)
                    {
                        RecomPage.Recom_Page.PageNumber = 0;
                        RecomPage.Recom_Page.TotalPageNumber = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 将选中行的数据传给推荐页[订单名称，订单类型，订单号]
        /// </summary>
        /// <param name="tl"></param>
        private void GetNo1Row(TakeList tl)
        {
            // No selected row: the recommendation pager is zeroed, again only while this page is
            // the active frame.
            if (tl == null)
            {
                if (UIDate.NotCookingFrameList == this)
                {
                    RecomPage.Recom_Page.PageNumber = 0;
                    RecomPage.Recom_Page.TotalPageNumber = 0;
                }
            }
            else
            {
                // Order details are pushed only while the frame holds the shared Take page
                // instance; OrderType is set to "2" for these rows.
                if (UIDate.NotCookingFrameList == Command.Com.NotGroupingBackgroundCom.Take)
                {
                    RecomPage.Recom_Page.Table_Name = tl.Order_Name;
                    RecomPage.Recom_Page.OrderType = "2";
                    RecomPage.Recom_Page.OrderID = tl.Order_ID;
                }
            }
        }
        #region 翻页

        private void NextPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Fetches at offset PageNumber * size before incrementing, e.g. page 1 of size 10
            // loads from "10" and becomes page 2.
            if (PageNumber + 1 > TotalPageNumber) return;
            UIDate.TakeList = UIDate.RecomData.SelecrTakeLsit(((PageNumber * UIDate.ListGroupingHeightConut)).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.IsKichenSQL, UIDate.IsPassDish);
            UIDate.DataClear();
            PageNumber++;
            Recom_ListBox.SelectedIndex = 0;
            GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
        }

        private void PreviousPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Decrements first, then fetches at (PageNumber - 1) * size, e.g. page 3 of size 10
            // becomes page 2 and loads from "10".
            if (PageNumber == 1) return;
            PageNumber--;
            UIDate.TakeList = UIDate.RecomData.SelecrTakeLsit(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.IsKichenSQL, UIDate.IsPassDish);
            UIDate.DataClear();
            Recom_ListBox.SelectedIndex = 0;
            GetNo1Row(Recom_ListBox.SelectedItem as TakeList);
        }

        /// <summary>
        /// 翻到第一页
        /// </summary>
        public void GetList()
        {
            // Recomputes the page total from a fresh count and loads page 1 at offset "0", without
            // touching the selection or _Count.
            PageNumber = 1;
            var count = UIDate.RecomData.GetCount(Kitchen.ServiceView.DishesGrouping.Recom.CountType.TakeOrder, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);
            TotalPageNumber = (int)Math.Ceiling(Convert.ToDouble(count) / UIDate.ListGroupingHeightConut);//重新计算当前总页数
            UIDate.TakeList = UIDate.RecomData.SelecrTakeLsit(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.IsKichenSQL, UIDate.IsPassDish);
        }
        #endregion
    }
}
