/*
 * Implements the fast-food order screen's actions for urging and giving dishes, checkout with
 * weighing, category switching with paging over a cached goods catalogue, per-goods count badges,
 * the customer display and order saving. Urging and giving copy lines of CurrentGoods into new
 * HistoryGoodDTOViewModel lists and publish a show-window message. MoneyCheckout either opens a
 * weight dialog, whose SetWeight callback SetGoodWeight recomputes the total and resumes checkout
 * by _checkOutType, or goes straight to PopupMoneyCheckOut. GetInitData, TaskKindChanged and
 * RefreshGoodListStatus all end in ChangeKind, which shares _totalFoodList, _updateCacheGoods and
 * _currentCategoryId with CacheAllFoods and then queues UpdateGoodsNum on the dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Service.Core;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.CommonWindow.ViewModel;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        #region 催菜

        /// <summary>
        /// 催菜
        /// </summary>
        public void ShowUrgeDishesViewWindow()
        {
            // An empty order returns silently, unlike the case below where lines exist but none
            // qualify.
            if (!CurrentGoods.Any()) return;

            SortableObservableCollection<HistoryGoodDTOViewModel> UrgeDishesList = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
            {
                // A null CurrentNumber becomes "0" on the original order line, not only on the
                // copy.
                x.CurrentNumber = x.CurrentNumber ?? "0";
                // Only lines already saved to history (IsNotHistory false) and not marked IsHuaCai
                // can be urged, so newly added, unsent lines are skipped.
                if (!x.IsNotHistory && !x.IsHuaCai)
                {
                    UrgeDishesList.Add(new HistoryGoodDTOViewModel()
                    {
                        Action = x.Action,
                        AlterPrice = x.AlterPrice,
                        CurrentCancelNumber = x.CurrentCancelNumber,
                        CurrentNumber = x.CurrentNumber,
                        GoodId = x.GoodId,
                        GoodSn = x.GoodSn,
                        Icon = x.Icon,
                        Id = x.Id,
                        IsCancelGive = x.IsCancelGive,
                        IsGive = x.IsGive,
                        IsHuaCai = x.IsHuaCai,
                        IsModify = x.IsModify,
                        IsNotHistory = x.IsNotHistory,
                        KindId = x.KindId,
                        Mark = x.Mark,
                        Name = x.Name,
                        Number = x.Number,
                        Price = x.Price,
                        RetailNumber = x.RetailNumber,
                        Status = x.Status,
                        Unit = x.Unit,
                        ViewTag = x.ViewTag,
                        ChooseGoodsDetail = x.ChooseGoodsDetail
                    });
                }
            });
            // When every line was filtered out, a message box is shown instead of opening an empty
            // window.
            if (!UrgeDishesList.Any())
            {
                HttpBaseHelper.Instance.ShowMessage("无菜品","催菜提示");
                return;
            }
           
            // EatingName is set to the action label before the window message is published.
            EatingName = "催菜";
            PublishShowWindowMessage("UrgeDishesWindow", UrgeDishesList, "");
        }
        #endregion

        #region 赠菜
/// <summary>
        /// 赠菜
        /// </summary>
        private void ShowFoodGiveWindow(bool isModifyConsumption = false)
        {
            // Unlike urging, giving copies every order line, including unsent and IsHuaCai ones,
            // and has no empty-order check.
            EatingName = "赠菜";
            SortableObservableCollection<HistoryGoodDTOViewModel> givingGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
            {
                // The default give quantity is one: null or "0" becomes "1", while "3" stays "3".
                // The value is written back to the original line.
                x.CurrentNumber = x.CurrentNumber == null || x.CurrentNumber == "0"
                    ? "1"
                    : x.CurrentNumber;
                // This copy carries more fields than the urge copy, including category, type,
                // weight and choices, which the give window receives.
                givingGoods.Add(new HistoryGoodDTOViewModel()
                {
                    Action = x.Action,
                    AlterPrice = x.AlterPrice,
                    CategoryId = x.CategoryId,
                    CategoryName = x.CategoryName,
                    Chooses = x.Chooses,
                    CurrentCancelNumber = x.CurrentCancelNumber,
                    CurrentNumber = x.CurrentNumber,
                    GoodId = x.GoodId,
                    Goods_type = x.Goods_type,
                    GoodSn = x.GoodSn,
                    Huacai_State = x.Huacai_State,
                    Icon = x.Icon,
                    Id = x.Id,
                    IsCancelGive = x.IsCancelGive,
                    IsGive = x.IsGive,
                    IsHuaCai = x.IsHuaCai,
                    IsModify = x.IsModify,
                    IsNotHistory = x.IsNotHistory,
                    JoinStore = x.JoinStore,
                    KindId = x.KindId,
                    Mark = x.Mark,
                    Name = x.Name,
                    Number = x.Number,
                    Price = x.Price,
                    RetailNumber = x.RetailNumber,
                    Status = x.Status,
                    Unit = x.Unit,
                    ViewTag = x.ViewTag,
                    Weight = x.Weight,
                    ChooseGoodsDetail = x.ChooseGoodsDetail
                });
            });

            // isModifyConsumption is passed through as the fourth argument of the window message.
            PublishShowWindowMessage("FoodGiveWindow", givingGoods, "", isModifyConsumption);
        }
        #endregion

        #region 结账

        /// <summary>
        /// 结账
        /// </summary>
        private void MoneyCheckout()
        {
            IsShowCheckoutTip = Visibility.Collapsed;

            // CheckWeight is true when a weighed item has no weight yet; checkout then continues
            // from SetGoodWeight once the dialog reports weights, not from here.
            if (CheckWeight())
            {
                // A new dialog is created on each call, so SetGoodWeight is attached only to that
                // fresh instance.
                FastFoodWeightConfirm = new FastFoodWeightConfirm();
                FastFoodWeightConfirm.SetWeight += SetGoodWeight;
                FastFoodWeightConfirm.InitData(CurrentGoods.ToList());
                FastFoodWeightConfirm.IsShowing = true;
            }
            else { PopupMoneyCheckOut();}
        }

        /// <summary>
        /// 校验结账权限
        /// </summary>
        /// <returns></returns>
        private bool ValidateCheckoutAuth()
        {
            // The login view model is created once and reused; its Evt_Refresh reruns
            // MoneyCheckout, and the subscription happens only on creation.
            if (AuthViewModel == null)
            {
                AuthViewModel = new UserLoginViewModel { EatingName = "结账验证权限", Alias = "jzsy" };
                AuthViewModel.Evt_Refresh += MoneyCheckout;
            }
            return AuthViewModel.CheckAuth();
        }

        /// <summary>
        /// 切换菜品
        /// </summary>
        /// <param name="x"></param>
        private void TaskKindChanged(object x)
        {
            // Arguments that are not a GoodsCategoryModel are ignored.
            var category = x as GoodsCategoryModel;
            if (category == null) return;
            // Clicking the already selected category does nothing, so the current page is not
            // reset to 1.
            if (category.Id == _currentCategoryId)
            {
                return;
            }
            // Only the category with the matching Id ends up checked; all others are cleared.
            GoodsCategories.ForEach(p =>
            {
                p.IsChecked = p.Id == category.Id;
            });

            // Switching category always starts at page 1 with an empty keyword; the non-empty
            // CategoryId sends ChangeKind down its category branch.
            var goodsDto = new RequestGetFoodListDTO
            {
                CategoryId = category.Id.ToString(),
                Keyword = "",
                Page = "1"
            };
            // The selection is recorded so RefreshGoodListStatus can later reload this same
            // category.
            _currentCategoryId = category.Id;
            ChangeKind(goodsDto);
            if (OrderView != null)
            {
                OrderView.SetSearchBoxFocus();
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void GetInitData()
        {
            // The waiting indicator is cleared only in the Subscribe callback after the background
            // work finishes.
            IsShowWaiting = true;
            // Observable.Start runs the loading work off the UI thread.
            Observable.Start(() =>
                                 {
                                     // Polls the service every 2 seconds until it returns at least
                                     // one category; the loop has no other exit.
                                     while (true)
                                     {
                                         GoodsCategories =
                                             GoodsDataService.GetGoodsCategory();
                                         if (GoodsCategories.Any())
                                         {
                                             break;
                                         }
                                         else
                                         {
                                             Thread.Sleep(2000);
                                         }
                                     }

                                     // The "more" button appears only for more than 4 categories:
                                     // 5 gives Visible, 4 gives Collapsed.
                                     IsMoreButton = GoodsCategories.Count > 4 ? Visibility.Visible : Visibility.Collapsed;
                                     // Index 0 exists because the loop above ends only on a
                                     // non-empty list.
                                     GoodsCategories[0].IsChecked = true;
                                     _currentCategoryId = GoodsCategories[0].Id;
                                     var goodsDto = new RequestGetFoodListDTO
                                     {
                                         CategoryId = _currentCategoryId.ToString(),
                                         Keyword = "",
                                         Page = "1"
                                     };
                                     // ChangeKind runs on the background thread here, which is why
                                     // it queues UpdateGoodsNum through the Dispatcher.
                                     ChangeKind(goodsDto);
                                 }).Subscribe(p =>
                                 {
                                     IsShowWaiting = false;
                                 });
        }

        /// <summary>
        /// Called back by the weight dialog with the entered weights and prices.
        /// </summary>
        private void SetGoodWeight(List<WeightGoods> goods)
        {
            //设置称重菜名称价格
            goods.ForEach(y =>
            {
                // Lines are matched by Sn; lines with a null Sn never match, and only the first
                // match is updated.
                var findGoods = CurrentGoods.FirstOrDefault(x => x.Sn == y.Sn && x.Sn != null);
                if (findGoods != null)
                {
                    // An empty weight is stored as "0".
                    findGoods.Weight = string.IsNullOrEmpty(y.Weight) ? "0" : y.Weight;
                    findGoods.Price = y.Price;
                }
            });
            //无称重菜变更
            //看历史商品中称重菜是否有变更 如果变更 需要更新
            if (CurrentGoods.Any(p => !p.IsNotHistory && p.Goods_type == "is_weight"))
            {
                // Collects weighed lines already in history whose weight changed, marking each
                // with Action "WEIGHT" so ModifyWeightHistory sends only those.
                List<HistoryGoodDTOViewModel> weightGoods = new List<HistoryGoodDTOViewModel>();
                var hisWeightGoods = CurrentGoods.Where(p => !p.IsNotHistory && p.Goods_type == "is_weight");
                if (hisWeightGoods != null)
                    hisWeightGoods.ForEach(p =>
                                               {
                                                   // Here dialog entries are matched by Id rather than
                                                   // by Sn as in the loop above.
                                                   var goodInfo = goods.FirstOrDefault(t => t.Id == p.Id);
                                                   // Weights are compared as strings, so "1.50" and
                                                   // "1.5" count as different.
                                                   if (goodInfo != null && goodInfo.Weight != p.Weight)
                                                   {
                                                       p.Weight = goodInfo.Weight; p.Action = "WEIGHT"; weightGoods.Add(p);
                                                   }
                                               });
                if (weightGoods.Any())
                    this.ModifyWeightHistory(weightGoods);
            }
            // Total is the sum of price times weight for weighed lines, otherwise price times
            // Number, formatted to two decimals: "12.5" × "0.4" plus "8" × "2" gives "21.00".
            // Non-numeric text makes double.Parse throw.
            OrderTotalPrice = CurrentGoods.Sum(item => double.Parse(item.Price) * double.Parse((item.Goods_type == "is_weight" ? (string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight) : item.Number))).ToString("F2");
            // With weights set, checkout resumes along the path chosen earlier; None sends the
            // order to the kitchen instead.
            switch (_checkOutType)
            {
                case CheckoutTypeEnum.Card: MemberCheckoutCommand.Execute(null); break;
                case CheckoutTypeEnum.ScanQR: ScanQRCodeCheckoutCommad.Execute(null); break;
                case CheckoutTypeEnum.Cash: this.PopupMoneyCheckOut(); break;
                case CheckoutTypeEnum.Checkout: CheckOutCommand.Execute(null); break;
                case CheckoutTypeEnum.None: KitchenCommand.Execute(null); break;
            }
        }

        //结账
        [Import]
        public MoneyCheckOutViewModel MoneyCheckOut { get; set; }
        /// <summary>
        /// MoneyCheckOut is an imported instance, so each call reconfigures the same object.
        /// </summary>
        private void PopupMoneyCheckOut()
        {
            // The handler is removed before being added to the shared imported view model, so
            // repeated checkouts keep RefreshDatas attached only once.
            MoneyCheckOut.Evt_Refresh -= this.RefreshDatas;
            MoneyCheckOut.Evt_Refresh += this.RefreshDatas;
            MoneyCheckOut.OrderId = _orderId;
            MoneyCheckOut.strGdId = _hangOrderId;
            // An order counts as new when _orderId is null, empty or "0".
            MoneyCheckOut.IsNewOrder = _orderId == "0" || string.IsNullOrEmpty(_orderId);
            // The visibility argument is Visible only when _isAutoFlowCode is false and the order
            // is new: false with "0" gives Visible; _isAutoFlowCode true or an existing id such as
            // "123" gives Collapsed.
            MoneyCheckOut.InitPageData(CurrentGoods.ToList(), !(!_isAutoFlowCode && (string.IsNullOrEmpty(_orderId) || _orderId == "0")) ? Visibility.Collapsed : Visibility.Visible,IndustryType.Snack);
            // Setting this flag opens the checkout window.
            MoneyCheckOut.IsShowCreatOrderWindow = true;
        }

        /// <summary>
        /// 检测是否有未设置的称重菜
        /// </summary>
        /// <returns></returns>
        private bool CheckWeight()
        {
            // Only "0" or empty counts as unset, so a weight such as "0.0" passes as set.
            return
                CurrentGoods.ToList()
                    .Any(x => x.Goods_type == "is_weight" && (x.Weight == "0" || string.IsNullOrEmpty(x.Weight)));
        }

        /// <summary>
        /// 菜品分类改变
        /// </summary>
        /// <param name="requestGetFoodListDTO"></param>
        private void ChangeKind(RequestGetFoodListDTO requestGetFoodListDTO)
        {
            //菜品列表
            try
            {
                // The cache is marked stale when its count differs from
                // SystemValue.HallGoodsCount. Exceptions anywhere in this method are caught and
                // ignored, leaving whatever properties were already set.
                _updateCacheGoods = (_totalFoodList.Count != SystemValue.HallGoodsCount);
                // An empty cache is loaded even when the counts agree.
                if (!_totalFoodList.Any() || _updateCacheGoods)
                {
                    CacheAllFoods();
                }
                //菜品分类ID
                IEnumerable<int> categoryIds = GoodsCategories.Select(p => p.Id);
                //筛选同类菜品
                List<GoodsModel> foods;
                // A non-empty CategoryId selects by category; otherwise the keyword search below
                // is used.
                if (!string.IsNullOrEmpty(requestGetFoodListDTO.CategoryId))
                {
                    // "0" means all categories; any other id selects one category. Either way
                    // goods must belong to a category currently in GoodsCategories.
                    foods = requestGetFoodListDTO.CategoryId == "0"
                                ? _totalFoodList.Where(s => categoryIds.Contains(s.CategoryId)).ToList()
                                : _totalFoodList.Where(
                                    s =>
                                    s.CategoryId == Convert.ToInt32(requestGetFoodListDTO.CategoryId) &&
                                    categoryIds.Contains(s.CategoryId)).ToList();
                }
                else
                {
                    // A keyword matches an exact GoodSn, a case-insensitive substring of Pynumber,
                    // or a case-sensitive substring of Name; an empty keyword matches every good.
                    foods = _totalFoodList.Where(s => (s.GoodSn == requestGetFoodListDTO.Keyword || s.Pynumber.ToUpper().Contains(requestGetFoodListDTO.Keyword.ToUpper()) ||
                        s.Name.Contains(requestGetFoodListDTO.Keyword)) && categoryIds.Contains(s.CategoryId)).ToList();
                }
                // Page numbers are 1-based.
                int pageIndex = int.Parse(requestGetFoodListDTO.Page);
                // PageTotalCount is the full match count before paging.
                PageTotalCount = foods.Count;
                // PageSize comes from configuration, while the slice below uses _perPageCount.
                PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize;
                // Take then Skip yields one page: page 2 with 20 per page takes 40 and skips 20,
                // giving items 21 to 40.
                CurrentPageGoods = new ObservableCollection<GoodsModel>(foods.Take(pageIndex * _perPageCount).Skip((pageIndex - 1) * _perPageCount));
                //获取商品数量
                Dispatcher.BeginInvoke(new Action(() => UpdateGoodsNum()));
                
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 缓存菜品
        /// </summary>
        private void CacheAllFoods()
        {
            // Categories are reloaded together with goods so the category filter in ChangeKind
            // uses the same fresh data.
            GoodsCategories = GoodsDataService.GetGoodsCategory();
            // _totalFoodList is passed by ref so the service can replace it; _updateCacheGoods
            // tells it whether to refresh.
            GoodsDataService.CacheAllGoods(ref _totalFoodList, _updateCacheGoods, false);
            // The flag is cleared so the next ChangeKind does not reload again unless the count
            // check fails.
            _updateCacheGoods = false;
        }

        private void RefreshGoodListStatus()
        {
            Observable.Start(() =>
            {
                // Forces a reload regardless of the count check in ChangeKind.
                _updateCacheGoods = true;
                CacheAllFoods();
                // Reloads the page only when a category is selected; the page is reset to 1.
                if (_currentCategoryId > 0)
                {
                    var goodsDto = new RequestGetFoodListDTO
                    {
                        CategoryId = _currentCategoryId.ToString(),
                        Keyword = "",
                        Page = "1"
                    };
                    ChangeKind(goodsDto);
                }
            });
        }
        #endregion

        #region UpdateSecondScreenOrder
        /// <summary>
        /// 更新菜品数量
        /// </summary>
        private void UpdateGoodsNum(int goodId = 0)
        {
            //菜品个数汇总
            if (CurrentPageGoods == null || !CurrentPageGoods.Any())
            {
                // With no visible goods there are no badges to update.
                return;
            }

            // A positive goodId updates a single tile; otherwise every tile on the page is
            // recounted.
            if (goodId > 0)
            {
                // Quantities are summed across order lines with the same GoodId: two lines of good
                // "7" with "2" and "1" give 3. GoodId is compared as text with goodId.ToString().
                var item =
                        CurrentGoods.GroupBy(x => x.GoodId)
                                    .Select(group =>
                                            new
                                            {
                                                GoodId = group.Key,
                                                Number = @group.Sum(s => int.Parse(s.Number))
                                            }).FirstOrDefault(p => p.GoodId == goodId.ToString());
                var goodInfo = CurrentPageGoods.FirstOrDefault(p => p.Id == goodId);
                if (goodInfo != null)
                {
                    // A good no longer in the order shows 0.
                    goodInfo.GoodsNum = item != null ? item.Number : 0;
                }
            }
            else
            {
                var items =
                    CurrentGoods.GroupBy(x => x.GoodId)
                                .Select(group =>
                                        new
                                        {
                                            GoodId = group.Key,
                                            Number = @group.Sum(s => int.Parse(s.Number))
                                        }).ToList();
                foreach (var goodInfo in CurrentPageGoods)
                {
                    // GoodId text is converted to int to match the tile Id.
                    var item = items.FirstOrDefault(s => Convert.ToInt32(s.GoodId) == goodInfo.Id);
                    goodInfo.GoodsNum = item != null ? item.Number : 0;
                }
            }
        }
        /// <summary>
        /// 更新客显
        /// </summary>
        private void UpdateSecondScreenOrder(int goodId = 0)
        {
            //设置搜索界面焦点
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (OrderView != null)
                {
                    OrderView.SetSearchBoxFocus();
                }
            }));
            
            // Badge counts are updated on the calling thread, while the focus change above is
            // queued.
            UpdateGoodsNum(goodId);
            // The customer display is updated only when at least two screens are attached.
            if (Screen.AllScreens.Length < 2)
            {
                return;
            }
            var messageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageArg = new WpfClientMessageEventArg("FlushGoodsOrderList");
            // The CurrentGoods collection itself is sent as the message data.
            messageArg.MessageData.data = CurrentGoods;
            messageEvent.Publish(messageArg);
        }
        #endregion

        #region 订单保存
        /// <summary>
        /// 订单保存
        /// </summary>
        /// <param name="em"></param>
        private void OrderSave(EnumSave em)
        {
            // Once _bolComplete is set, later calls return immediately, preventing a second save
            // while it stays true.
            if (_bolComplete)
            {
                return;
            }
            _bolComplete = true;
            // Observable.ToAsync wraps SaveInfo so calling task() starts it asynchronously and
            // returns an observable of its result.
            var task = Observable.ToAsync(() => SaveInfo(em));
            var result = task();
            // ExecuteRequest receives that observable together with OnSuccess.
            this.ExecuteRequest(result, OnSuccess);
        }
        #endregion
    }
}
