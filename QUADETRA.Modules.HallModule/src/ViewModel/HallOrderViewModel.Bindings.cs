/*
 * Exposes the bindable state of the hall ordering view: panel visibility, order count and total
 * text, commands, and goods paging. Most setters store the value and raise a property-changed
 * notification. Some setters have side effects: the dishes panel drives the dark overlay, the
 * total price is reformatted and forwarded to CustomerShow, and an empty category list clears the
 * current goods page. The lock objects are static, so every instance of the view model shares
 * them.
 */
#region namespace
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using LorveZo.SqlServiceHelper.Model;

#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Static, so it is one lock shared by all instances rather than one per view model.
        /// </summary>
        private static readonly object OBJ = new object();
        /// <summary>
        /// The overlay follows the dishes panel: Collapsed hides it, while both Visible and Hidden
        /// show it.
        /// </summary>
        public Visibility DishesViewVisible
        { get { return dishesViewVisible; } set { dishesViewVisible = value; RaisePropertyChangedEvent("DishesViewVisible"); if (dishesViewVisible == Visibility.Collapsed) { BlackOpacityVisible = Visibility.Collapsed; } else { BlackOpacityVisible = Visibility.Visible; } } }
        public Visibility OrderTitleVisible
        { get { return orderTitleVisible; } set { orderTitleVisible = value; RaisePropertyChangedEvent("OrderTitleVisible"); } }
        public Visibility BlackOpacityVisible
        { get { return blackOpacityVisible; } set { blackOpacityVisible = value; RaisePropertyChangedEvent("BlackOpacityVisible"); } }
        /// <summary>
        /// Only parseable negative text is replaced with "0", so "-3" becomes "0". Text that does
        /// not parse, such as "abc", is kept as is because TryParse yields 0, which is not
        /// negative.
        /// </summary>
        public string TotalOrderCount
        { get { return totalORDERCount; } set { totalORDERCount = value; double a = 0; double.TryParse(totalORDERCount, out a); if (a < 0) { totalORDERCount = "0"; } RaisePropertyChangedEvent("TotalOrderCount"); } }

        public string OrderTotalPrice
        {
            get { return totalprice2; }
            set
            {
                double a;
                // Text that does not parse is ignored completely: nothing is stored and no
                // notification is raised.
                if (double.TryParse(value, out a))
                {
                    // The raw input is compared with the stored N2 text, so "12.5" against a
                    // stored "12.50" still counts as a change and calls CustomerShow. Zero and
                    // negative amounts are stored but never forwarded.
                    if (a > 0 && totalprice2 != value)
                    {
                        CustomerShow(a.ToString("N2"), 2);
                    }
                    // The stored text is always formatted with two decimals in the current
                    // culture, so 1234.5 becomes "1,234.50" under en-US.
                    totalprice2 = a.ToString("N2");
                    RaisePropertyChangedEvent("OrderTotalPrice");
                }
            }
        }

        public ICommand ShowCheckOutInfoCommand { get; set; }
        public ICommand CloseCheckOutInfoCommand { get; set; }
        public ICommand ShowFoodChangeDeskCommand { get; set; }
        public ICommand ShowCopyGoodsWindowCommand { get; set; }
        public ICommand ShowFoodAddOprationCommand { get; set; }
        public ICommand ShowOrderInfoWindowCommand { get; set; }
        public ICommand ShowFoodDishesWindowCommand { get; set; }
        public ICommand ShowCheckFoodBackWindowCommand { get; set; }
        public ICommand ShowMoreOrderButtonCommand { get; set; }
        public ICommand ShowMoreTakeAwayButtonCommand { get; set; }
        public ICommand CmdStartCreateTmpSet { get; set; }
        public ICommand CmdCancelTmpSet { get; set; }
        public ICommand CmdEnsureTmpSet { get; set; }
        public Visibility ShowTmpSetCreate
        {
            get { return showTmpSetCreate; }
            // Notifies only when the value actually changes, unlike most setters here.
            set { if (showTmpSetCreate != value) { showTmpSetCreate = value; this.RaisePropertyChangedEvent("ShowTmpSetCreate"); } }
        }
        public Visibility ShowTmpSetOkCancel
        {
            get { return showTmpSetOkCancel; }
            set { if (showTmpSetOkCancel != value) { showTmpSetOkCancel = value; this.RaisePropertyChangedEvent("ShowTmpSetOkCancel"); } }
        }
		
        /// <summary>
        /// The explicit notification fires before _isSaving is assigned, so a handler that reads
        /// IsSaving at that moment gets the previous value.
        /// </summary>
        public bool IsSaving { get { return _isSaving; } set { RaisePropertyChangedEvent("IsSaving"); SetProperty(ref _isSaving, value, "IsSaving"); } }
        //显示在加载中的提示文字
        public string WaitMessage { get { return _waitMessage; } set { _waitMessage = value; this.RaisePropertyChangedEvent("WaitMessage"); } }
        public Visibility ShowFoodTip { get { return showFoodTip; } set { if (showFoodTip != value) { showFoodTip = value; RaisePropertyChangedEvent("ShowFoodTip"); } } }
        public Visibility IsMoreButton { get { return isMoreButton; } set { isMoreButton = value; RaisePropertyChangedEvent("IsMoreButton"); } }
        /// <summary>
        /// Neither height raises a notification, so bindings will not pick up a later change.
        /// </summary>
        public int FoodHeight { get { return foodHeight; } set { foodHeight = value; } }
        public int OrderHeight { get { return orderHeight; } set { orderHeight = value; } }
        public string EatingName { get { return eatingName; } set { eatingName = value; RaisePropertyChangedEvent("EatingName"); } }

        public List<GoodsCategoryModel> GoodsCategories
        {
            get { return _goodsCategories; }
            // For a null or empty list, the goods page is cleared later through
            // Dispatcher.BeginInvoke. Because of that, the GoodsCategories notification fires
            // before the clear happens.
            set { _goodsCategories = value; if (value == null || !value.Any()) { if (CurrentPageGoods != null) { Dispatcher.BeginInvoke(new Action(() => { CurrentPageGoods.Clear(); })); } } RaisePropertyChangedEvent("GoodsCategories"); }
        }
        public int PageSize { get { return _perPageCount; } set { _perPageCount = value; RaisePropertyChangedEvent("PageSize"); } }
        /// <summary>
        /// 当前分类下的总页数
        /// </summary>
        public int PageTotalCount { get { return _pageTotalCount; } set { _pageTotalCount = value; RaisePropertyChangedEvent("PageTotalCount"); } }
        /// <summary>
        /// Replacing the collection notifies bindings. Clearing it in place, as GoodsCategories
        /// does, relies on the collection's own change events.
        /// </summary>
        public ObservableCollection<GoodsModel> CurrentPageGoods { get { return _currentPageGoods; } set { _currentPageGoods = value; RaisePropertyChangedEvent("CurrentPageGoods"); } }
        public bool IsPreOrderFood { get { return _isPreOrderFood; } set { _isPreOrderFood = value; RaisePropertyChangedEvent("IsPreOrderFood"); } }

        #region 私有
        private static readonly object PopLock = new object();
        private static readonly object SyncObj = new object();
        #endregion
    }
}
