/*
 * Builds the order screen's commands and ties them to the view model's shared state. Quantity
 * edits on order rows feed CalOrderAmount and UpdateSecondScreenOrder, which keep the totals, the
 * hold-order button text and the second screen in step with CurrentGoods. The kitchen, checkout,
 * member and scan-code commands share one decision chain. Weighed dishes are confirmed first. Then
 * an existing order (_orderId set and not "0") is updated on a background thread. Otherwise a
 * manual flow-code dialog is shown, or the order is saved directly. The fields _checkOutType,
 * _canClearUI and _operateType are set before each branch so that later handlers know which action
 * started the flow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.FastFood;
using WpfClient.Modules.FastFood.ViewModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.MefTool.EventDefine;
using System.Collections.Concurrent;
using LorveZo.Tool.ViewTool;
using MiviDor.DZC;



namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Assigns every command property of this part of the class, so it has to run before the
        /// view uses any of them.
        /// </summary>
        private void InitCommand()
        {
            // 页面发生改变 
            PageChangedCommand = new RelayCommand(pageIndex =>
            {
                // A page change keeps the current category, sends a blank keyword and asks for the
                // requested page; pageIndex is turned into text with ToString, so a null pageIndex
                // throws here.
                var m = new RequestGetFoodListDTO
                {
                    CategoryId = _currentCategoryId.ToString(),
                    Keyword = "",
                    Page = pageIndex.ToString()
                };

                // The dish list is reloaded first and focus goes back to the search box
                // afterwards, so the cashier can keep typing without clicking.
                ChangeKind(m);

                // 菜品加载完成后 设置焦点

                if (OrderView != null)
                {
                    OrderView.SetSearchBoxFocus();
                }
            });

            // 展开菜品和优免信息
            ShowMoreBtn = new RelayCommand(() =>
            {
                // Both flags flip in the same press, so the extra dish details and the extra
                // checkout buttons open and close together.
                IsShowSn = IsShowSn == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
                IsShowMoreCheckOutButtons = !IsShowMoreCheckOutButtons;
            });

            // 搜索菜品
            SearchFoodsCommand = new RelayCommand(s =>
            {
                // A null parameter is ignored. The full text is kept in CurrentKeyWord, but the
                // request uses only the part before the first '*' and searches all categories from
                // page 1: for example, "abc*3" searches for "abc".
                if (s == null) return;
                CurrentKeyWord = s.ToString();
                var m = new RequestGetFoodListDTO
                {
                    CategoryId = "",
                    Keyword = s.ToString().Split('*')[0],
                    Page = "1"
                };
                ChangeKind(m);
            });

            // Weighed dishes and non-HistoryGoodDTOViewModel parameters do nothing, and quantities
            // at or over MaxSingleDishNumber are refused before any lookup.
            AddNumberCommand = new RelayCommand(x =>
            {
                var model = x as HistoryGoodDTOViewModel;
                if (model == null || model.Goods_type == "is_weight")
                    return;//菜品为称重菜品时点击无效

                // Weighed dishes were already rejected above. Number may hold a decimal count such
                // as "2.5" from keyword entry; a non-numeric Number throws from decimal.Parse.
                if(decimal.Parse(model.Number) >= SystemValue.MaxSingleDishNumber)
                    return;

                // GoodId must be an integer string, or int.Parse throws before anything changes.
                var goodId = int.Parse(model.GoodId);

                // The flag is set before the lookup so that the row click raised by the same press
                // is swallowed once by ShowFoodAddOprationCommand.
                _isAddOrMinusClick = true;
                var food = _totalFoodList.FirstOrDefault(y => y.Id == goodId);

                if (food != null)
                {
                    var number = Convert.ToDecimal(model.Number);
                    // This second check catches fractional counts: with a maximum of 99 and Number
                    // "98.5", the first check passes, but 99.5 exceeds the limit, so a message is
                    // shown.
                    if (number + 1 > SystemValue.MaxSingleDishNumber)
                    {
                        HttpBaseHelper.Instance.ShowMessage(string.Format("菜品数量不超过{0}", SystemValue.MaxSingleDishNumber), "提示");
                        return;
                    }
                    // Stock-linked dishes are capped by food.Total without a message: with Total
                    // "3" and Number "3", the new count 4 is refused and Number stays "3".
                    if (food.JoinStore)
                    {
                        if (number + 1 <= decimal.Parse(food.Total))
                        {
                            model.Number = (number + 1).ToString();
                        }
                    }
                    else
                    {
                        model.Number = (number + 1).ToString();
                    }
                }
                // The second screen and totals refresh even when no increment happened, including
                // when the dish is missing from _totalFoodList.
                UpdateSecondScreenOrder(goodId);
                CalOrderAmount();
            });

            // Unlike the add command, the row-click suppression flag is set before the null check,
            // so a null parameter still swallows the next row click.
            LessNumberCommand = new RelayCommand(x =>
            {
                _isAddOrMinusClick = true;
                var model = x as HistoryGoodDTOViewModel;
                if (model == null) return;

                // Number is read as an integer here, and the decrement goes straight back into the
                // row.
                model.Number = (Convert.ToInt32(model.Number) - 1).ToString();
                // 如果菜品数量为0，并且不是下单前的数量，将菜品删除
                if (int.Parse(model.Number) == 0)
                {
                    // The row is dropped once its count reaches zero; the match on the history
                    // flag, GoodId and KindId only guards the call, and Remove takes out this
                    // exact instance.
                    if (CurrentGoods.Any(y => y.IsNotHistory == model.IsNotHistory && y.GoodId == model.GoodId && y.KindId == model.KindId))
                        CurrentGoods.Remove(model);
                }
                // Here totals are recalculated before the second screen update, the reverse of the
                // add command's order.
                CalOrderAmount();
                UpdateSecondScreenOrder(int.Parse(model.GoodId));
            });

            // A null parameter is ignored. Otherwise the keyword is cleared and the checkout tip
            // hidden, and the dish is added with a quantity of 1m.
            FoodClickCommand = new RelayCommand(x =>
            {
                if (x == null)
                    return;
                CurrentKeyWord = "";

                IsShowCheckoutTip = Visibility.Collapsed;
                FoodClickAction(x, 1m, false);
            });

            // Hides the dishes view, closes DZCHandler.Instance and returns focus to the search
            // box.
            CloseCheckOutInfoCommand = new RelayCommand(() =>
            {
                DishesViewVisible = Visibility.Collapsed;
                DZCHandler.Instance.Close();

                OrderView.SetSearchBoxFocus();
            });


            // A click that came from the +/- buttons clears the flag and stops here, so those
            // buttons never open the row dialog.
            ShowFoodAddOprationCommand = new RelayCommand(s =>
            {
                if (_isAddOrMinusClick)
                {
                    _isAddOrMinusClick = false;
                    return;
                }

                currentFoodModel = s as HistoryGoodDTOViewModel;
                if (currentFoodModel == null)
                    return;

                // The row is matched to the loaded dish list by integer id; if the dish is not
                // loaded, no dialog opens.
                var food = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(currentFoodModel.GoodId));
                if (food == null) return;
                // Only the integer part of food.Total is kept as the dialog's maximum: for
                // example, "12.50" splits at '.' into "12".
                var maxNumber = food.Total.ToString();
                maxNumber = string.Format("{0:F0}", maxNumber);
                maxNumber = Convert.ToInt32(maxNumber.Split('.')[0]).ToString();

                // MaxNumber is written to the row's own ViewTag. The copy below shares that
                // ViewTag object, so the dialog sees the same limit.
                currentFoodModel.ViewTag.MaxNumber = maxNumber;
                currentFoodModel.CurrentNumber = "1";

                // 克隆hisfood
                var curFood = new HistoryGoodDTOViewModel
                {
                    Action = "",
                    ChooseGoodsDetail = currentFoodModel.ChooseGoodsDetail,
                    Chooses = currentFoodModel.Chooses,
                    CurrentNumber = currentFoodModel.CurrentNumber,
                    GoodId = currentFoodModel.GoodId,
                    Goods_type = currentFoodModel.Goods_type,
                    GoodSn = currentFoodModel.GoodSn,
                    Icon = currentFoodModel.Icon,
                    Id = currentFoodModel.Id,
                    IsGive = currentFoodModel.Icon == "give",
                    IsNotHistory = currentFoodModel.IsNotHistory,
                    KindId = currentFoodModel.KindId,
                    Mark = currentFoodModel.Mark ?? "",
                    Name = currentFoodModel.Name,
                    Number = currentFoodModel.Number,
                    Price = currentFoodModel.Price,
                    Sn = currentFoodModel.Sn,
                    Status = currentFoodModel.Reminder_Status,
                    Unit = currentFoodModel.Unit ?? food.Unit,
                    ViewTag = currentFoodModel.ViewTag,
                    Weight = currentFoodModel.Weight,
                    IsHuaCai = currentFoodModel.IsHuaCai
                };
                // The copy takes IsGive from Icon == "give", Status from Reminder_Status and falls
                // back to the dish's Unit. Rows not yet ordered open the add-food dialog, and
                // ordered rows open the history dialog.
                if (currentFoodModel.IsNotHistory)
                {
                    ShowOprationAddFoodWindow(curFood);
                }
                else
                {
                    ShowOprationHistoryFoodWindow(curFood);
                }

            });

            //保存挂单
            SaveGdCommand = new RelayCommand(() =>
            {
                // ButtonText comes from CalOrderAmount: "挂单" when CurrentGoods has rows, so the
                // order is held after a Yes answer; when empty, the held-order window opens with a
                // blank model.
                if (ButtonText == "挂单")
                {
                    if (new MessageBoxService().Show("是否要挂单?", "挂单提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                        return;
                    OrderSave(EnumSave.挂单);
                }
                else
                {
                    CheckoutTipText = string.Empty;
                    ShowGdWindow(new HistoryGoodDTOViewModel());
                }
            });

            //现金付款
            MoneyCommand = new RelayCommand(() =>
            {
                // Cash checkout needs goods and IsGoodsEnabled. Without _hasCheckoutAuth, the auth
                // dialog opens instead of MoneyCheckout, and _checkOutType stays Cash for the flow
                // that follows.
                if (!CurrentGoods.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品", "提示");
                    return;
                }
                if (!IsGoodsEnabled())
                    return;

                _checkOutType = CheckoutTypeEnum.Cash;
                _canClearUI = true;
                if (_hasCheckoutAuth)
                {
                    MoneyCheckout();
                }
                else
                {
                    AuthViewModel.IsShowModel = true;
                    AuthViewModel.IsShowing = true;
                    AuthViewModel.IsShowCreatOrderWindow = true;
                }
            });


            //厨房
            KitchenCommand = new RelayCommand(() =>
            {
                // The button panel toggles before the guards, so it closes even when no dishes are
                // chosen.
                IsShowMoreCheckOutButtons = !IsShowMoreCheckOutButtons;
                if (!CurrentGoods.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品", "提示");
                    return;
                }
                if (!IsGoodsEnabled())
                    return;

                // The kitchen send uses CheckoutTypeEnum.None and allows the UI to be cleared
                // afterwards.
                _checkOutType = CheckoutTypeEnum.None;
                _canClearUI = true;

                // 首先标记称重菜品
                if (CheckWeight())
                {
                    // A new confirmation dialog is built on each press, with SetGoodWeight
                    // subscribed, and it is given a snapshot of CurrentGoods.
                    FastFoodWeightConfirm = new FastFoodWeightConfirm();
                    FastFoodWeightConfirm.SetWeight += SetGoodWeight;
                    FastFoodWeightConfirm.InitData(CurrentGoods.ToList());
                    FastFoodWeightConfirm.IsShowing = true;
                }

                // 修改历史订单
                else if (!string.IsNullOrEmpty(_orderId) && !_orderId.Equals("0"))
                {
                    // The update runs in Observable.Start on a background thread. The Subscribe
                    // callback clears the waiting flag once the action finishes, whether
                    // AddOrUpdateOrder succeeded or not.
                    IsShowWaiting = true;
                    Message = "数据处理中，请稍等...";
                    Observable.Start(() =>
                    {
                        if (AddOrUpdateOrder(CurrentGoods.ToList()))
                        {
                            UpdateSecondScreenOrder(0);
                            ClearUIData();
                            CheckoutTipText = "打厨成功";
                            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                        }
                    }).Subscribe(p => IsShowWaiting = false);
                }
                // 手动生成流水号
                else if (!_isAutoFlowCode)
                {
                    // intLx is 1 for a kitchen send and 2 for the checkout commands; GetLsh
                    // receives the dialog's build event.
                    FastLsh = new FastFoodLshViewModel(_eventAggregator) { intLx = 1 };
                    FastLsh.build += GetLsh;
                    FastLsh.IsShowCreatOrderWindow = true;
                }
                else
                {
                    // With automatic flow codes, the success tip is shown before saving, and
                    // _operateType 1 marks a kitchen send.
                    CheckoutTipText = "打厨成功";
                    IsShowCheckoutTip = Visibility.Visible;
                    _operateType = 1;
                    OrderSave(EnumSave.订单);
                }
            });

            //结账
            CheckOutCommand = new RelayCommand(() =>
            {
                // Runs the same chain as the kitchen command, but an existing order goes through
                // ModifyHistory with "1", and success calls OnSuccess with Data2 订单 and isPrint
                // false.
                IsShowMoreCheckOutButtons = !IsShowMoreCheckOutButtons;
                if (!CurrentGoods.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品", "提示");
                    return;
                }
                if (!IsGoodsEnabled())
                    return;

                _checkOutType = CheckoutTypeEnum.Checkout;
                _canClearUI = true;

                // 首先标记称重菜品
                if (CheckWeight())
                {
                    FastFoodWeightConfirm = new FastFoodWeightConfirm();
                    FastFoodWeightConfirm.SetWeight += SetGoodWeight;
                    FastFoodWeightConfirm.InitData(CurrentGoods.ToList());
                    FastFoodWeightConfirm.IsShowing = true;
                }

                // 修改历史订单
                else if (!string.IsNullOrEmpty(_orderId) && _orderId != "0")
                {
                    IsShowWaiting = true;
                    Message = "数据处理中，请稍等...";
                    Observable.Start(() =>
                    {
                        // _operateType is set inside the background action, just before
                        // ModifyHistory runs.
                        _operateType = 2;
                        if (ModifyHistory(CurrentGoods.ToList(), true, "1", ""))
                        {
                            OnSuccess(new RespondCommonDTO() { Data2 = EnumSave.订单, isPrint = false });
                        }
                    }).Subscribe(p => IsShowWaiting = false);
                }
                // 手动生成流水号
                else if (!_isAutoFlowCode)
                {
                    FastLsh = new FastFoodLshViewModel(_eventAggregator) { intLx = 2 };
                    FastLsh.build += GetLsh;
                    FastLsh.IsShowCreatOrderWindow = true;
                }
                else
                {
                    _operateType = 2;
                    OrderSave(EnumSave.订单);
                }
            });

            //会员结账
            MemberCheckoutCommand = new RelayCommand(() =>
            {
                // The waiting flag is raised first and is cleared on each early exit and dialog
                // branch; the canExecute delegate !IsShowWaiting blocks repeat presses while it is
                // up.
                IsShowWaiting = true;
                Message = "数据处理中，请稍等...";
                if (!CurrentGoods.Any())
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品", "提示");
                    IsShowWaiting = false;
                    return;
                }
                if (!IsGoodsEnabled())
                {
                    IsShowWaiting = false;
                    return;
                }

                _checkOutType = CheckoutTypeEnum.Card;
                // Card and scan-code checkouts set _canClearUI to false, while cash, kitchen and
                // plain checkout set it to true.
                _canClearUI = false;
                // 首先标记称重菜品，然后修改历史订单，再生成流水号
                if (CheckWeight())
                {
                    FastFoodWeightConfirm = new FastFoodWeightConfirm();
                    FastFoodWeightConfirm.SetWeight += SetGoodWeight;
                    FastFoodWeightConfirm.InitData(CurrentGoods.ToList());
                    FastFoodWeightConfirm.IsShowing = true;
                    IsShowWaiting = false;
                }
                else if (!string.IsNullOrEmpty(_orderId) && _orderId != "0")
                {
                    IsShowWaiting = true;
                    Message = "数据处理中，请稍等...";
                    Observable.Start(() =>
                    {
                        _operateType = 2;
                        // Passes "0" to ModifyHistory, where plain checkout passes "1"; the
                        // scan-code command does the same.
                        if (ModifyHistory(CurrentGoods.ToList(), true, "0", ""))
                        {
                            OnSuccess(new RespondCommonDTO() { Data2 = EnumSave.订单, isPrint = false });
                        }
                    }).Subscribe(p => IsShowWaiting = false);
                }
                else if (!_isAutoFlowCode)
                {
                    FastLsh = new FastFoodLshViewModel(_eventAggregator) { intLx = 2 };
                    FastLsh.build += GetLsh;
                    FastLsh.IsShowCreatOrderWindow = true;
                    IsShowWaiting = false;
                }
                else
                {
                    _operateType = 2;
                    OrderSave(EnumSave.订单);
                }
            }, () => !IsShowWaiting);

            //扫码结账
            ScanQRCodeCheckoutCommad = new RelayCommand(() =>
            {
                IsShowWaiting = true;
                Message = "数据处理中，请稍等...";
                if (!CurrentGoods.Any())
                {
                    IsShowWaiting = false;
                    HttpBaseHelper.Instance.ShowMessage("请选择菜品", "提示");
                    return;
                }

                // Payment approval is queried only while the cached SystemValue flag is false, so
                // once true it is not checked again.
                if (!SystemValue.IsWeixinApplyPassed)
                {
                    SystemValue.IsWeixinApplyPassed = SettingService.IsPayApplyPassed("yee_wx");
                }

                if (!SystemValue.IsAlipayApplyPassed)
                {
                    SystemValue.IsAlipayApplyPassed = SettingService.IsPayApplyPassed("alipay");
                }

                // With neither payment method open, a Yes answer publishes a "GoToTipSite" message
                // with Param "wxpay"; the command then stops either way and clears the waiting
                // flag.
                if (!SystemValue.IsWeixinApplyPassed && !SystemValue.IsAlipayApplyPassed)
                {
                    if (new MessageBoxService().Show("您尚未开通微信和支付宝，是否去开通？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        var messageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                        var messageArg = new WpfClientMessageEventArg("GoToTipSite");
                        messageArg.MessageData.Param = "wxpay";
                        messageEvent.Publish(messageArg);
                    }
                    IsShowWaiting = false;
                    return;
                }

                if (!IsGoodsEnabled())
                {
                    IsShowWaiting = false;
                    return;
                }

                // From here the flow matches member checkout, but the checkout type is ScanQR.
                _checkOutType = CheckoutTypeEnum.ScanQR;
                _canClearUI = false;
                // 首先标记称重菜品，然后修改历史订单，再生成流水号
                if (CheckWeight())
                {
                    FastFoodWeightConfirm = new FastFoodWeightConfirm();
                    FastFoodWeightConfirm.SetWeight += SetGoodWeight;
                    FastFoodWeightConfirm.InitData(CurrentGoods.ToList());
                    FastFoodWeightConfirm.IsShowing = true;
                    IsShowWaiting = false;
                }
                else if (!string.IsNullOrEmpty(_orderId) && _orderId != "0")
                {
                    IsShowWaiting = true;
                    Message = "数据处理中，请稍等...";
                    Observable.Start(() =>
                    {
                        _operateType = 2;
                        if (ModifyHistory(CurrentGoods.ToList(), true, "0", ""))
                        {
                            OnSuccess(new RespondCommonDTO() { Data2 = EnumSave.订单, isPrint = false });
                        }
                    }).Subscribe(p => IsShowWaiting = false);
                }
                else if (!_isAutoFlowCode)
                {
                    FastLsh = new FastFoodLshViewModel(_eventAggregator) { intLx = 2 };
                    FastLsh.build += GetLsh;
                    FastLsh.IsShowCreatOrderWindow = true;
                    IsShowWaiting = false;
                }
                else
                {
                    _operateType = 2;
                    OrderSave(EnumSave.订单);
                }
            }, () => !IsShowWaiting);

            // Category changes are handled by TaskKindChanged.
            KindChangedCommand = new RelayCommand(TaskKindChanged);

            //赠菜退菜
            PresentOrReturnDishesCommand = new RelayCommand(() =>
            {
                // The same gift window is opened with true here and with false by
                // PresentDishesCommand, after EatingName is set.
                EatingName = "赠菜/退菜";
                ShowFoodGiveWindow(true);
            });

            //退菜列表
            ReturnedDishesCommand = new RelayCommand(() =>
            {
                EatingName = "退菜列表";
                // The returned-dishes window is opened by a published message with an empty string
                // payload.
                this.PublishShowWindowMessage<string>("ReturnedDishesWindow", string.Empty);
            });

            //催菜
            UrgeDishesCommand = new RelayCommand(ShowUrgeDishesViewWindow);

            //重打厨打
            ReprintKitchenCommand = new RelayCommand(ShowReprintKitchenWindow);

            //赠菜
            PresentDishesCommand = new RelayCommand(() =>
            {
                ShowFoodGiveWindow(false);
            });

            // 清除本台号未下单数据
            ClearFastGoodsCommand = new RelayCommand(() =>
            {
                // The waiting flag is cleared and clearing is allowed before ClearWinformData
                // runs.
                IsShowWaiting = false;
                _canClearUI = true;
                ClearWinformData();
            });
        }
        /// <summary>
        /// 统计订单金额
        /// </summary>
        private void CalOrderAmount()
        {
            // The total is price times count, or times weight for weighed rows, with an empty
            // weight counted as 0: for example, rows 12.5×"2" and weighed 30×"0.5" give "40.00".
            ButtonText = CurrentGoods.Any() ? "挂单" : "提取挂单";
            OrderTotalPrice = CurrentGoods.Sum(
                        item => double.Parse(item.Price) * double.Parse(item.Goods_type == "is_weight" ?
                        (string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight) : item.Number))
                        .ToString("F2");
            // Each weighed row counts as one item, and other rows add their Number: the rows above
            // give "3".
            TotalOrderCount = CurrentGoods.ToList().Sum(item => int.Parse(item.Goods_type == "is_weight" ? "1" : item.Number)).ToString();
        }

        /// <summary>
        /// 显示重打厨打菜品界面
        /// </summary>
        private void ShowReprintKitchenWindow()
        {
            // Null CurrentNumber values are set to "0" on every row, including ones not yet
            // ordered, before only ordered rows (IsNotHistory false) are copied for reprinting.
            var currentGoodsT = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
            {
                x.CurrentNumber = x.CurrentNumber ?? "0";
                if (!x.IsNotHistory)
                    currentGoodsT.Add(new HistoryGoodDTOViewModel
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
            });
            // EatingName is cleared, and the copies are sent to the reprint window, so that window
            // does not work on the live rows.
            EatingName = "";
            this.PublishShowWindowMessage("ReprintKitchenWindow", currentGoodsT);
        }
    }
}
