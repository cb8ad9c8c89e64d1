/*
 * Handles taps on dishes in the fast-food order screen and reports checkout results. A tap reaches
 * FoodClickAction, which reads the dish's spec, remark and component counts through GetGoodsAttri.
 * It then opens the temp-dish, set-meal or spec window, or hands the dish to
 * NormalFoodClickAction, which merges it into or appends it to CurrentGoods before totals and the
 * second screen are refreshed. _isClickFoodCancel tells the direct-add step whether a selection
 * window has taken over, and _sortIndex orders the order lines. PublishCheckoutEvent opens the
 * checkout window and sends the order id to it, and RefreshDatas shows the outcome.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Shows the checkout result; e.g. serialNum "12" and chargePrice "5.00" give
        /// "12号结账成功,找零:5", while "5.50" is kept as is.
        /// </summary>
        private void RefreshDatas(string serialNum, string chargePrice, string errorMsg)
        {
            if (!string.IsNullOrEmpty(errorMsg))
            {
                CheckoutTipText = errorMsg;
                IsShowCheckoutTip = Visibility.Visible;
            }
            else
            {
                CheckoutTipText = string.IsNullOrEmpty(serialNum) ? "结账成功" : string.Format("{0}号结账成功", serialNum);
                CheckoutTipText += string.Format(",找零:{0}", string.IsNullOrEmpty(chargePrice) ? "0" : chargePrice.Replace(".00", ""));
                IsShowCheckoutTip = Visibility.Visible;
                // The order is cleared only on success, so after an error message the current
                // order stays on screen.
                ClearUIData();
            }
        } //刷新界面

        /// <summary>
        /// Does nothing unless _operateType is 2. It first publishes a message naming the window to
        /// open, then publishes a SnackCheckoutMessageEvent carrying the order id payload, and
        /// finally clears the form.
        /// </summary>
        private void PublishCheckoutEvent()
        {
            var checkoutViewName = "";
            var windowName = "ShowFullScreenCheckOutView"; //弹窗名称
            if (_operateType == 2) //点击结账按钮弹出窗口
            {
                // Default payload is the order id and the Normal checkout flag; only the ScanQR
                // branch replaces it.
                var arr = new[] { _orderId, CheckoutEnum.Normal.ToString() };
                if (_checkOutType == CheckoutTypeEnum.Card)
                {
                    // Card and ScanQR both open ShowSnackCardCheckoutView and are told apart only
                    // by the Type set here.
                    checkoutViewName = "CardCheckout";
                    windowName = "ShowSnackCardCheckoutView";
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(windowName) { MessageData = { Type = checkoutViewName } });
                }
                else if (_checkOutType == CheckoutTypeEnum.ScanQR)
                {
                    var charge = "0.00";
                    checkoutViewName = "ScanQRCodeCheckout";
                    windowName = "ShowSnackCardCheckoutView";
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(windowName) { MessageData = { Type = checkoutViewName } });
                    // The QR payload adds "true" and a fixed charge of "0.00" after the two
                    // default items.
                    arr = new[] { _orderId, CheckoutEnum.Normal.ToString(), "true", charge };
                }
                else
                {
                    // Any other checkout type uses the full-screen view, so checkoutViewName stays
                    // "" in the event below.
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(windowName) { MessageData = "" });
                }
                var arg = new SnackCheckoutMessageEventArg();
                arg.MessageData.Type = checkoutViewName;
                arg.MessageData.Data = arr;
                _eventAggregator.GetEvent<SnackCheckoutMessageEvent>().Publish(arg);
                ClearWinformData();
            }
        }//发布结账事件

        /// <summary>
        /// 获取商品数量属性(规格 口味 做法)
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        private Tuple<int, int, int> GetGoodsAttri(int goodsId)
        {
            // An id missing from _totalFoodList yields (0,0,0), which makes the caller treat the
            // dish as plain with no specs, remarks or components.
            GoodsModel goodsModel = _totalFoodList.FirstOrDefault(s => s.Id == goodsId);
            if (goodsModel == null)
                return Tuple.Create(0, 0, 0);
            // -1 marks counts not yet loaded; if any one is -1, all three are fetched and stored
            // on the model, so later taps on the same dish skip the service call.
            if (goodsModel.GoodsAttri.KindCount == -1 || goodsModel.GoodsAttri.RemarkCount == -1 || goodsModel.GoodsAttri.ComponentCount == -1)
            {
                var tuple = GoodsDataService.GetKindsAndRemarkCount(goodsId);
                goodsModel.GoodsAttri.KindCount = tuple.Item1;
                goodsModel.GoodsAttri.RemarkCount = tuple.Item2;
                goodsModel.GoodsAttri.ComponentCount = tuple.Item3;
            }
            // Item1 is the spec count, Item2 the remark count, Item3 the component count.
            return Tuple.Create(goodsModel.GoodsAttri.KindCount, goodsModel.GoodsAttri.RemarkCount, goodsModel.GoodsAttri.ComponentCount);
        }

        /// <summary>
        /// 菜品的单击事件
        /// </summary>
        /// <param name="x">当前点击的菜品</param>
        private void FoodClickAction(object x, decimal addNumber = 1m, bool fromKeyword = false)
        {
            // Reset on every tap; branches that hand the dish to a selection window set it true,
            // which stops the direct add further down.
            _isClickFoodCancel = false;
            var foodCGoodDTOViewModel = x as GoodsModel;
            if (foodCGoodDTOViewModel == null) return;
            // Temp dishes are not added here; they go to TempFoodWindow.
            if (foodCGoodDTOViewModel.IsTempDish) //点击临时菜
            {
                EatingName = "临时菜";
                PublishShowWindowMessage("TempFoodWindow", foodCGoodDTOViewModel, "", false);
            }
            else
            {
                var goodsAttri = GetGoodsAttri(foodCGoodDTOViewModel.Id);
                // Set-meal path needs the flag, at least one component and the dish in the loaded
                // list.
                if (foodCGoodDTOViewModel.HasComponent && goodsAttri.Item3 > 0 && _totalFoodList.Any(s => s.Id == foodCGoodDTOViewModel.Id))//选择该套菜的所有组成部分
                {
                    var url = string.Format("goods_id={0}", foodCGoodDTOViewModel.Id);
                    ChooseableFoodSet foodSet = null;
                    // foodSet is set inside the success callback, so the check below sees a set
                    // only if the callback has run by the time Respond returns; otherwise the tap
                    // adds nothing.
                    HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, url,
                        setDto =>
                        {
                            foodSet = FoodSetConveter.ToFoodSet(setDto);
                        }, null);
                    if (foodSet != null)
                    {
                        SetChooserService.FillRemarks(foodSet, string.Empty);
                        // When every component is fixed there is nothing to choose, so the set
                        // goes straight to the callback message; All is also true for an empty
                        // child list.
                        if (foodSet.Children.All(p => p.IsFixed))
                        {
                            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                                new WpfClientMessageEventArg("FastFoodSelectFoodSetCallBack")
                                {
                                    MessageData = { FoodSet = foodSet }
                                }
                                );
                        }
                        else
                        {
                            _isClickFoodCancel = true;
                            ShowSelectFoodSetUI(foodSet);
                        }
                    }
                }
                else
                {
                    // The spec window opens when the dish has specs, or has remarks and the remark
                    // box is enabled in config; e.g. specs 0, remarks 3, config false leads to a
                    // direct add.
                    if (goodsAttri.Item1 > 0 || (goodsAttri.Item2 > 0 && Convert.ToBoolean(ConfigManager.Instance.Config.IsShowRemarkBox)))
                    {
                        EatingName = "请选择规格和备注";
                        _isClickFoodCancel = true;
                        ShowSelectedKindWindow(foodCGoodDTOViewModel.Id, goodsAttri, addNumber);
                    }
                    // Only reached when no selection window took over; the amount is recalculated
                    // before the second screen is updated.
                    if (!_isClickFoodCancel)
                    {
                        NormalFoodClickAction(foodCGoodDTOViewModel, addNumber, fromKeyword);
                        CalOrderAmount();
                        UpdateSecondScreenOrder(foodCGoodDTOViewModel.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Either raises the quantity of an existing order line or appends a new one; newGood is
        /// non-null only when a line was appended, and only then is weight handled at the end.
        /// </summary>
        private void NormalFoodClickAction(GoodsModel goodsModel, decimal addNumber, bool fromKeyword)
        {
            HistoryGoodDTOViewModel newGood = null;
            var goodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            if (goodsModel.HasComponent)//套菜
            {
                goodsDetail = SetChooserService.GetComponentGoods(goodsModel.Id);
            }
            // Lines are matched on the numeric GoodId, so the first line with the same dish is the
            // one that may be merged into.
            var good = CurrentGoods.FirstOrDefault(x => System.Convert.ToInt32(x.GoodId) == goodsModel.Id); //不为null，明菜已经存在订单中
            // Only "normal" goods merge; other types, such as weighed goods, always get a new
            // line.
            if (good != null && goodsModel.Goods_type == "normal") //订单菜品中已经存在该菜
            {
                // The quantity is truncated and raised to at least 1: 2.7 becomes 2, 0 becomes 1.
                int addNum = (int)addNumber;
                addNum = addNum <= 0 ? 1 : addNum;
                // The limit test uses >=, so reaching the maximum exactly is refused; with a limit
                // of 99, adding 1 to 98 shows the message and changes nothing.
                decimal addedNumber = Convert.ToDecimal(good.Number) + addNum;
                //超上限点菜提示
                if (addedNumber >= SystemValue.MaxSingleDishNumber)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("已到单个菜品数量上限{0}", SystemValue.MaxSingleDishNumber), "提示");
                    return;
                }
                // The existing line is increased in place only if it was added in this session, is
                // not a gift and has no remark; otherwise a separate line with the added amount is
                // created.
                if (good.IsNotHistory && !good.IsGive && (string.IsNullOrEmpty(good.Mark)))
                {
                    good.Number = addedNumber.ToString();
                }
                else
                {
                    newGood = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        AlterPrice = false,
                        CategoryId = goodsModel.CategoryId,
                        CategoryName = goodsModel.CategoryName,
                        ChooseGoodsDetail = goodsDetail,
                        CurrentNumber = addNum.ToString(),
                        GoodId = goodsModel.Id.ToString(),
                        Goods_type = goodsModel.Goods_type,
                        GoodSn = goodsModel.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsNotHistory = true,
                        JoinStore = goodsModel.JoinStore,
                        KindId = _defaultKindId,
                        Mark = _defaultMark,
                        Name = goodsModel.Name,
                        Number = addNum.ToString(),
                        Price = goodsModel.SellPrice,
                        Sn = System.Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = goodsModel.Unit,
                        ViewTag = { Index = _sortIndex++ },
                        Weight = "0"
                    };
                    CurrentGoods.Add(newGood);
                    // Lines sort by descending ViewTag.Index, and since _sortIndex only grows, the
                    // newest line comes first.
                    CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
                }
            }
            else//订单中不存在该菜 
            {
                //超上限点菜提示
                if (addNumber >= SystemValue.MaxSingleDishNumber)
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("已到单个菜品数量上限{0}", SystemValue.MaxSingleDishNumber), "提示");
                    return;
                }
                // Here the limit is checked against the raw addNumber, not the truncated value.
                // Weighed goods start at a count of 1 whatever addNumber is.
                newGood = new HistoryGoodDTOViewModel
                {
                    Action = "ADD",
                    AlterPrice = false,
                    CategoryId = goodsModel.CategoryId,
                    CategoryName = goodsModel.CategoryName,
                    KitchenSort = goodsModel.KitchenSort,
                    ChooseGoodsDetail = goodsDetail,
                    CurrentNumber = goodsModel.Goods_type == "is_weight" ? "1" : addNumber.ToString(),
                    GoodId = goodsModel.Id.ToString(),
                    Goods_type = goodsModel.Goods_type,
                    GoodSn = goodsModel.GoodSn,
                    Icon = "none",
                    Id = _defaultOrderId,
                    IsGive = false,
                    IsNotHistory = true,
                    JoinStore = goodsModel.JoinStore,
                    KindId = _defaultKindId,
                    Mark = _defaultMark,
                    Name = goodsModel.Name,
                    Number = goodsModel.Goods_type == "is_weight" ? "1" : addNumber.ToString(),
                    Price = goodsModel.SellPrice,
                    Sn = System.Guid.NewGuid().ToString(),
                    Status = "",
                    Unit = goodsModel.Unit,
                    ViewTag = { Index = _sortIndex++ },
                    Weight = "0"
                };
                CurrentGoods.Add(newGood);
            }
            // Runs for every path so a line appended in the else branch is also placed first.
            CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
            //打开电子秤窗口
            if (newGood != null)
            {
                // Keyword entry stores addNumber directly as the weight; otherwise every newly
                // appended line is passed to OpenWeightDialog, while an in-place increase opens
                // nothing.
                if (fromKeyword)
                {
                    newGood.Weight = addNumber.ToString();
                }
                else
                {
                    OpenWeightDialog(newGood);
                }
            }
        }
    }
}
