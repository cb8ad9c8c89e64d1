/*
 * Shows one page of UIDate.RecomList and sets the shared row capacity
 * UIDate.ListGroupingHeightConut from the list box's height, the same value ISCookingListPage
 * pages by. GetData runs each time Recom_ListBox loads: on the first load across all instances it
 * rebuilds the page from a fresh CookCount total, and after that it only re-sends the selected
 * row. Rebuilds and page buttons reload the list through UIDate.RecomData.SelectRecomList and hand
 * the selected row to GetNo1Row. GetNo1Row copies either dish details or table and order into
 * RecomPage.Recom_Page, depending on the row's Order_Type.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Kitchen.ServiceView.DishesGrouping;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.Command.Com;
using Kitchen.Model;
using Kitchen.Model.DishesGrouping;
using Kitchen.ServiceView;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace Kitchen.Win.Pages.RecomP
{
    public partial class RecomListPage : Page, INotifyPropertyChanged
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
                NotifyPropertyChanged("PageNumber");
            }
        }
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
        /// Holds the total from the last full GetData pass; a different fresh total triggers a
        /// rebuild.
        /// </summary>
        public int _Count = 0;
        public int _RowCount = 0;
        /// <summary>
        /// Static and shared by all instances, so only the first load of any instance takes the
        /// full branch of GetData.
        /// </summary>
        private static bool LoadedBo = false;

        public RecomListPage()
        {
            InitializeComponent();
            this.DataContext = this;
            // Runs once the list box has loaded, and GetData then reads its ActualHeight to size
            // the page.
            Recom_ListBox.Loaded += new RoutedEventHandler((s1, e1) =>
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
            // Full pass: recompute the rows per page, then rebuild only when the CookCount total
            // changed or is zero; otherwise refresh only the selected row.
            if (bo == false)
            {
                int index = Recom_ListBox.SelectedIndex;
                // Rows per page = floor(height / 115): a 600-pixel list gives 5 rows, and anything
                // under 115 pixels gives 0, which stops the rebuild below.
                UIDate.ListGroupingHeightConut = (Int32)Math.Floor(Recom_ListBox.ActualHeight / 115);
                int newcount = UIDate.RecomData.GetCount(Recom.CountType.CookCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);
                // The list box selection falls back to row 0, but the local index stays −1 for the
                // checks that follow.
                if (index == -1)
                {
                    Recom_ListBox.SelectedIndex = 0;
                }
                // A zero total is rebuilt every time, so an emptied list is cleared and the
                // parent's paging reset.
                if (_Count != newcount || newcount == 0)
                {
                    _Count = newcount;
                    if (UIDate.ListGroupingHeightConut == 0)
                        return;
                    // Example: 12 dishes at 5 rows per page give ceil(2.4) = 3 pages.
                    int totalPageNumber = (int)Math.Ceiling(Convert.ToDouble(_Count) / UIDate.ListGroupingHeightConut);//页面数据量
                    // Unchanged page count: the current page is reloaded in place; if the old
                    // selection survives the reload, GetNo1Row is not called on this path.
                    if (TotalPageNumber == totalPageNumber)
                    {
                        UIDate.RecomList = UIDate.RecomData.SelectRecomList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString());
                        TotalPageNumber = totalPageNumber;
                        // The list shrank below the old selection, so the selection moves to the
                        // last remaining row.
                        if (index >= UIDate.RecomList.Count)
                        {
                            Recom_ListBox.SelectedIndex = UIDate.RecomList.Count - 1;
                            GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
                        }
                        else if (Recom_ListBox.SelectedIndex == -1)
                        {
                            // The reload left no selection, so the saved index is put back.
                            Recom_ListBox.SelectedIndex = index;
                            GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
                        }
                    }
                    else
                    {
                        // The page count changed, so paging returns to page 1 because the old page
                        // may be gone.
                        TotalPageNumber = totalPageNumber;
                        PageNumber = 1;
                        UIDate.RecomList = UIDate.RecomData.SelectRecomList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                            UIDate.ListGroupingHeightConut.ToString());
                        // An empty first page clears both UIDate.RecomDishes and
                        // UIDate.TakeOrderDishes, so no stale detail rows stay listed.
                        if (UIDate.RecomList.Count < 1)
                        {
                            if (UIDate.RecomDishes != null)
                                UIDate.RecomDishes.Clear();
                            if (UIDate.TakeOrderDishes != null)
                                UIDate.TakeOrderDishes.Clear();
                        }
                        Recom_ListBox.SelectedIndex = 0;//首行选中
                        GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
                    }
                }
                else
                {
                    // Total unchanged: the selected row's TimeoutCount drops by one but not below
                    // 0, and its Count is re-read only while it is at least 1, so a row already at
                    // 0 is not queried again.
                    if (Recom_ListBox.SelectedItem != null)
                    {
                        if ((Recom_ListBox.SelectedItem as RecomList).TimeoutCount >= 1)
                            (Recom_ListBox.SelectedItem as RecomList).TimeoutCount -= 1;
                        if ((Recom_ListBox.SelectedItem as RecomList).Count >= 1)
                        {
                            RecomList rl = Recom_ListBox.SelectedItem as RecomList;
                            rl.Count = UIDate.RecomData.GetUnCookDishesCountB(rl.OD_DishesID, 0, rl.Order_Type,rl.Order_ID, rl.OD_SpecsID, rl.Remarks);
                        }
                    }
                }
            }
            else
            {
                // Later loads only re-send the selected row from the list already held in
                // UIDate.RecomList.
                if (UIDate.RecomList != null && UIDate.RecomList.Count >= 1)
                {
                    GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
                }
                else
                {
                    if (UIDate.NotCookingFrameList == this)
                    {
                        RecomPage.Recom_Page.PageNumber = 0;
                        RecomPage.Recom_Page.TotalPageNumber = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the selected row to RecomPage.Recom_Page only while UIDate.NotCookingFrameList is
        /// the Recom page; a null row instead zeroes the parent's paging when this page is active.
        /// </summary>
        private void GetNo1Row(RecomList rec)
        {
            if (rec == null)
            {
                if (UIDate.NotCookingFrameList == this)
                {
                    RecomPage.Recom_Page.PageNumber = 0;
                    RecomPage.Recom_Page.TotalPageNumber = 0;
                }
                return;
            }
            if (UIDate.NotCookingFrameList == NotGroupingBackgroundCom.Recom)
            {
                RecomPage.Recom_Page.OrderType = rec.Order_Type;
                // Order types "1" and "3" pass the specs ID, remarks and dish ID; any other type
                // passes the table name, taken from Order_Name, and the order ID.
                if (rec.Order_Type == "1" || rec.Order_Type == "3")
                {
                    RecomPage.Recom_Page.OD_SpecsID = rec.OD_SpecsID;
                    RecomPage.Recom_Page.OD_DishesRemarks = rec.Remarks;
                    RecomPage.Recom_Page.OD_DishesID = rec.OD_DishesID;
                }
                else
                {
                    RecomPage.Recom_Page.Table_Name = rec.Order_Name;
                    RecomPage.Recom_Page.OrderID = rec.Order_ID;
                }
            }
           
        }

        #region "页面点击事件"
        private void NextPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // On the last page the click is ignored.
            if (PageNumber + 1 > TotalPageNumber)
                return;

            // The offset uses PageNumber × rows before the increment, which equals (new page − 1)
            // × rows.
            UIDate.RecomList = UIDate.RecomData.SelectRecomList((PageNumber * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString());
            UIDate.DataClear();
            PageNumber = PageNumber + 1;
            // Each page change selects the first row and sends it on to the parent.
            Recom_ListBox.SelectedIndex = 0;
            GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
        }

        private void PreviousPage_Bor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Page 1 has no previous page.
            if (PageNumber == 1)
                return;

            // The page number is decremented first, so the (PageNumber − 1) × rows offset points
            // at the new page.
            PageNumber = PageNumber - 1;
            UIDate.RecomList = UIDate.RecomData.SelectRecomList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString());
            UIDate.DataClear();
            Recom_ListBox.SelectedIndex = 0;//首行选中
            GetNo1Row(Recom_ListBox.SelectedItem as RecomList);
        }
        #endregion

        /// <summary>
        /// Resets to page 1 using the row capacity already stored by GetData, recomputing the total
        /// and the list without touching the selection or the parent page.
        /// </summary>
        public void GetList()
        {
            PageNumber = 1;
            int newcount = UIDate.RecomData.GetCount(Recom.CountType.CookCount, UIDate.ListGroupingHeightConut, UIDate.IsPassDish);
            TotalPageNumber = (int)Math.Ceiling(Convert.ToDouble(newcount) / UIDate.ListGroupingHeightConut);
            UIDate.RecomList = UIDate.RecomData.SelectRecomList(((PageNumber - 1) * UIDate.ListGroupingHeightConut).ToString(),
                UIDate.ListGroupingHeightConut.ToString());



        }
    }
}
