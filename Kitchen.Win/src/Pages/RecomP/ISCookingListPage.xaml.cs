/*
 * Shows one page of the ISCooking order list, sized by the shared row capacity
 * UIDate.ListGroupingHeightConut, and exposes its paging state through PropertyChanged so the
 * page's bindings can follow it. Every Loaded event runs GetData, which either rebuilds the page
 * from a fresh total count or, once LoadedBo is set, only re-sends the selected row. Rebuilds,
 * page buttons and GetList all reload UIDate.IsCookingList through UIDate.RecomData with an offset
 * of (page − 1) × rows. GetNo1Row then passes the selected order to RecomPage.Recom_Page while
 * UIDate.NotCookingFrameList is the ISCooking page.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Kitchen.ServiceView.DishesGrouping;
using Kitchen.Win.Command.Com;
using Kitchen.Model;
using static Kitchen.View.UI.Datas;
using System.ComponentModel;
using Kitchen.Model.DishesGrouping;
using Kitchen.ServiceView;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace Kitchen.Win.Pages.RecomP
{
    public partial class ISCookingListPage : Page, INotifyPropertyChanged
    {
        private int _PageNumber;
        /// <summary>
        /// 当前页号
        /// </summary>
        public int PageNumber
        {
            get
            {
                return _PageNumber;
            }
            set
            {
                _PageNumber = value;
                // The page is its own DataContext, so raising the change lets anything bound to
                // PageNumber refresh.
                NotifyPropertyChanged("PageNumber");
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with none attached the call does
        /// nothing.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
     
        public event PropertyChangedEventHandler PropertyChanged;

        private int _TotalPageNumber;
        /// <summary>
        /// 总页号
        /// </summary>
        public int TotalPageNumber
        {
            get
            {
                return _TotalPageNumber;
            }
            set
            {
                _TotalPageNumber = value;
                NotifyPropertyChanged("TotalPageNumber");
            }
        }

        /// <summary>
        /// Holds the total count seen by the last full GetData pass; comparing it with a fresh
        /// count decides whether the page is rebuilt.
        /// </summary>
        public int _Count = 0;
        public int _RowCount = 0;
        /// <summary>
        /// Static, so one flag serves every instance: after any instance has loaded once, later
        /// loads take the light branch of GetData.
        /// </summary>
        private static bool LoadedBo = false;

        public ISCookingListPage()
        {
            InitializeComponent();
            this.DataContext = this;
            // Resetting _Count first means a full pass always sees a changed count and rebuilds
            // the page.
            this.Loaded += new RoutedEventHandler((s1, e1) =>
            {
                _Count = 0;
                GetData(LoadedBo);
                LoadedBo = true;
            });
   
        }

        /// <summary>
        ///  获取数据
        /// </summary>
        public void GetData(bool bo)
        {
            // Full pass: rebuild only when the fresh count differs from _Count or is zero;
            // otherwise only the selected order's uncooked count is refreshed.
            if (bo == false)
            {
                int index = Recom_ListBox.SelectedIndex;
                int newcount = 0;
                // The count type depends on UIDate.BusinessType: StewCount when it is "1",
                // StewTakeCount for any other value.
                if (UIDate.BusinessType == "1")
                    newcount = UIDate.RecomData.GetCount(Recom.CountType.StewCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);
                else
                    newcount = UIDate.RecomData.GetCount(Recom.CountType.StewTakeCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);

                // With no selection, both the list box and the saved index fall back to row 0, so
                // the later comparisons use a real row.
                if (index == -1)
                {
                    Recom_ListBox.SelectedIndex = 0;
                    index = 0;
                }

                // A zero count is rebuilt every time, so an emptied list is cleared and the
                // parent's paging reset even when the count has not changed.
                if (_Count != newcount || newcount == 0)
                {
                    _Count = newcount;
                    // With a row capacity of 0 no page count can be computed, so the method stops
                    // here with _Count already updated.
                    if (UIDate.ListGroupingHeightConut == 0)
                        return;
                    // Example: 23 orders at 5 rows per page give ceil(4.6) = 5 pages.
                    int totalPageNumber = (int)Math.Ceiling(Convert.ToDouble(_Count) / UIDate.ListGroupingHeightConut);//页面数据量
                    // Unchanged page count: the current page is reloaded in place and the user's
                    // row is kept where possible.
                    if (TotalPageNumber == totalPageNumber)
                    {
                        // Page 3 at 5 rows passes offset "10" and size "5"; both values are sent
                        // as strings.
                        UIDate.IsCookingList = UIDate.RecomData.SelectIsCookingList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString(), UIDate.BusinessType, UIDate.IsKichenSQL, UIDate.IsPassDish);

                        TotalPageNumber = totalPageNumber;
                        // The list shrank below the old selection, so the selection moves to the
                        // last remaining row.
                        if (index >= UIDate.IsCookingList.Count)
                        {
                            Recom_ListBox.SelectedIndex = UIDate.IsCookingList.Count - 1;
                            GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
                        }
                        else if (Recom_ListBox.SelectedIndex == -1)
                        {
                            // The reload left no selection, so the saved index is put back.
                            Recom_ListBox.SelectedIndex = index;
                            GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
                        }
                        else
                        {
                            GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
                        }
                    }
                    else
                    {
                        // The page count changed, so paging jumps back to page 1 because the old
                        // page may no longer exist.
                        TotalPageNumber = totalPageNumber;
                        PageNumber = 1;
                        UIDate.IsCookingList = UIDate.RecomData.SelectIsCookingList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString(), UIDate.BusinessType, UIDate.IsKichenSQL, UIDate.IsPassDish);
                        // An empty first page also clears UIDate.TakeOrderDishes, so no dishes
                        // from an earlier order stay listed.
                        if (UIDate.IsCookingList.Count < 1)
                        {
                            if (UIDate.TakeOrderDishes != null)
                                UIDate.TakeOrderDishes.Clear();
                        }
                        Recom_ListBox.SelectedIndex = 0;//首行选中
                        GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
                    }
                    TotalPageNumber = totalPageNumber;
                }
                else
                {
                    // Count unchanged: only the selected order's NotCookingCount is re-read, and
                    // the list itself is not reloaded.
                    if (Recom_ListBox.SelectedItem != null)
                    {
                        string OrderId = (Recom_ListBox.SelectedItem as IsCookingList).Order_ID;
                        (Recom_ListBox.SelectedItem as IsCookingList).NotCookingCount = UIDate.RecomData.GetUnCookDishesCountA(OrderId, 0);
                    }
                }
            }
            else
            {
                // Later loads reuse the list already in UIDate.IsCookingList and only re-send the
                // selected row.
                if (UIDate.IsCookingList != null && UIDate.IsCookingList.Count >= 1)
                {
                    GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
                }
                else
                {
                    // Nothing is loaded: if this page is the active frame list, the parent shows
                    // page 0 of 0.
                    if (UIDate.NotCookingFrameList == this)
                    {
                        RecomPage.Recom_Page.PageNumber = 0;
                        RecomPage.Recom_Page.TotalPageNumber = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected order into RecomPage.Recom_Page, setting OrderType to "2" with the
        /// table name and order ID, but only while UIDate.NotCookingFrameList is the ISCooking
        /// page.
        /// </summary>
        private void GetNo1Row(IsCookingList iscl)
        {
           
            // Null means an empty list or a selected item that is not an IsCookingList; either way
            // the parent's paging is zeroed when this page is active.
            if (iscl == null)
            {
                if (UIDate.NotCookingFrameList == this)
                {
                    RecomPage.Recom_Page.PageNumber = 0;
                    RecomPage.Recom_Page.TotalPageNumber = 0;
                }
                return;
            }
            if (UIDate.NotCookingFrameList == NotGroupingBackgroundCom.ISCooking)
            {
                RecomPage.Recom_Page.OrderType = "2";
                RecomPage.Recom_Page.Table_Name = iscl.Table_Name;
                RecomPage.Recom_Page.OrderID = iscl.Order_ID;
            }
        }

        #region "页面点击事件"
        private void NextPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // On the last page the click is ignored.
            if (PageNumber + 1 > TotalPageNumber)
                return;

            // The offset is PageNumber × rows taken before the increment, which equals (new page −
            // 1) × rows.
            UIDate.IsCookingList = UIDate.RecomData.SelectIsCookingList((PageNumber * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.BusinessType, UIDate.IsKichenSQL, UIDate.IsPassDish);

            UIDate.DataClear();
            PageNumber = PageNumber + 1;
            // Each page change selects the first row and sends it on to the parent.
            Recom_ListBox.SelectedIndex = 0;
            GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
        }

        private void PreviousPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Page 1 has no previous page, so the click is ignored.
            if (PageNumber == 1)
                return;

            // The page number is decremented first, so the usual (PageNumber − 1) × rows offset
            // applies.
            PageNumber = PageNumber - 1;
            UIDate.IsCookingList = UIDate.RecomData.SelectIsCookingList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.BusinessType, UIDate.IsKichenSQL, UIDate.IsPassDish);
            UIDate.DataClear();
            Recom_ListBox.SelectedIndex = 0;//首行选中
            GetNo1Row(Recom_ListBox.SelectedItem as IsCookingList);
        }
        #endregion

        /// <summary>
        /// Resets to page 1 and recomputes the total pages and the list, but leaves the selection
        /// alone and does not call GetNo1Row, so the parent page is not updated from here.
        /// </summary>
        public void GetList()
        {
            PageNumber = 1;

            int newcount = 0;
            if (UIDate.BusinessType == "1")
                newcount = UIDate.RecomData.GetCount(Recom.CountType.StewCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);
            else
                newcount = UIDate.RecomData.GetCount(Recom.CountType.StewTakeCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);

            TotalPageNumber = (int)Math.Ceiling(Convert.ToDouble(newcount) / UIDate.ListGroupingHeightConut);
            UIDate.IsCookingList = UIDate.RecomData.SelectIsCookingList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString(), UIDate.BusinessType, UIDate.IsKichenSQL, UIDate.IsPassDish);
        }
      
    }
}
