/*
 * Wires the fast-food order view model to messages from the event aggregator, so that shortcut
 * keys, popup windows, checkout progress and cache refresh requests drive the order screen. Most
 * handlers subscribe to the shared WpfClientMessageEvent under a string key and then call the
 * order methods of the partial class, often reloading the history order afterwards so the list
 * matches the server. The handlers share view state such as DishesViewVisible, the current order
 * id, the waiting overlay and the goods cache flag.
 */
using System;
using System.Linq;
using System.Windows;
using LorveZo.Tool.DataTool;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using WpfClient.Modules.FastFood.ViewModel;
using LorveZo.SqlServiceHelper.Model;
using System.Windows.Controls;
using LorveZo.DataTransportObject.Hall;
using System.Reactive;
using System.Reactive.Linq;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Media;
using LorveZo.SqlServiceHelper;
using System.Drawing.Imaging;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Threading;
using WpfClient.UI;
using System.IO.Ports;
using Color = System.Drawing.Color;
using Size = System.Windows.Size;
using System.Reflection;
namespace WpfClient.Modules.FastFood.ViewModel{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Registers every handler in one place; each subscription is selected by its message key,
        /// so a handler only runs for messages published under that exact key.
        /// </summary>
        private void InitEvent(){
            // The key name is compared against separate if blocks rather than a chain, but the
            // names are distinct, so at most one branch acts per message.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SnackShortcutKeyEvent", args =>
            {
                var keyType = args.MessageData.ToString();
                if (keyType == "f1")
                {
                    ShowUrgeDishesViewWindow();
                }
                if (keyType == "f6")
                {
                    ShowFoodGiveWindow(false);
                }
                if (keyType == "enter")
                {
                    OrderView.SetSearchBoxFocus();
                }
                // Divide is caught here so it ends the handler without any action.
                if (keyType == "divide")
                {
                    return;
                }
                if (keyType == "multiply")
                {
                    // Multiply opens the add-operation dialog for the first line of the current
                    // goods, whether or not it is a history line; with an empty list nothing
                    // happens.
                    if (CurrentGoods.Any())
                        ShowFoodAddOprationCommand.Execute(CurrentGoods.First());
                }
                if (keyType == "add")
                {
                    // Plus and minus are ignored while the dishes popup is shown or when no
                    // current line is unsent. For example, with two history lines and one new
                    // line, the new line is the one whose quantity changes.
                    if (DishesViewVisible == Visibility.Visible || !CurrentGoods.Any(s => s.IsNotHistory))
                        return;

                    AddNumberCommand.Execute(CurrentGoods.First(s => s.IsNotHistory));
                }
                if (keyType == "subtract")
                {
                    if (DishesViewVisible == Visibility.Visible || !CurrentGoods.Any(s => s.IsNotHistory))
                        return;

                    LessNumberCommand.Execute(CurrentGoods.First(s => s.IsNotHistory));
                }

            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FUNC_SELECTEDKIND, KindCallBackNormalFoodClickAction, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("FastFoodSelectFoodSetCallBack", SelectFoodSetFinishCallBack, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FUNC_FOODADD, args =>
            {
                // The payload is cast with as, so a different type yields null and is passed on as
                // null to the chosen action.
                var resultMsg = args.MessageData.Data as HistoryGoodDTOViewModel;

                //取消加赠
                if (args.MessageData.Type == "CancelAddGive")
                {
                    CancelAddGive(resultMsg);
                }
                else if (args.MessageData.Type == "Delete")
                {
                    DeleteGood(resultMsg);
                }
                else if (args.MessageData.Type == "Modify")
                {
                    ModifyGoods(resultMsg);
                    // GoodId is parsed as an integer before the second screen is updated; a
                    // non-numeric id makes Int32.Parse throw a FormatException after ModifyGoods
                    // has already run.
                    UpdateSecondScreenOrder(Int32.Parse(resultMsg.GoodId));
                }
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FUNC_FOODUPDATE, GetOprationHistoryCallBackAction, true);
            _eventAggregator.GetEvent<UpdateGoodsCacheEvent>().Subscribe(args =>
            {
                // Only marks the goods cache as stale; the reload happens the next time
                // CacheAllFoods runs.
                _updateCacheGoods = true;
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("LoadSnackHistoryGoods", arg =>
            {
                // Observable.Start runs CacheAllFoods on a background scheduler, and the callback
                // that selects the first category runs only after caching finishes. The rest of
                // this handler does not wait for it.
                Observable.Start(new Action(this.CacheAllFoods)).Subscribe(p =>
                {
                    if (GoodsCategories != null && GoodsCategories.Any())
                    {
                        GoodsCategories[0].IsChecked = true;
                        // The first category is checked and remembered, and page one of its goods
                        // is requested with an empty keyword.
                        _currentCategoryId = GoodsCategories[0].Id;
                        var request = new RequestGetFoodListDTO()
                        {
                            CategoryId = _currentCategoryId.ToString(),
                            Keyword = "",
                            Page = "1"
                        };
                        ChangeKind(request);
                    }
                });
                IsShowMoreCheckOutButtons = false;

                // A held order arrives as a RespondGdInfoDTOViewModel and is loaded directly.
                // Otherwise the checkout permission is checked again, and the order id decides
                // between a blank screen and loading an existing order.
                if (arg.MessageData.isGuaDan)
                {
                    var resultMsg = arg.MessageData.data as RespondGdInfoDTOViewModel;
                    LoadSnackHistoryGoods(resultMsg,true);
                    
                }
                else
                {
                    _hasCheckoutAuth= ValidateCheckoutAuth();
                    // An empty order id means there is no saved order to show, so clearing of the
                    // UI is allowed and the form is reset.
                    if (String.IsNullOrEmpty(arg.MessageData.orderId.ToString())) {
                        _canClearUI = true;
                        ClearWinformData();
                    }
                    else
                    {
                        this.CheckoutTipText = string.Empty;
                        // The id is stored before LoadHistoryOrderInfo, which reads this field for
                        // the order it loads.
                        this._orderId = arg.MessageData.orderId.ToString();
                        this.LoadHistoryOrderInfo();
                    }
                }
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("GetFoodGiveCallBack", args =>
            {
                var result = args.MessageData.Data as SortableObservableCollection<HistoryGoodDTOViewModel>;
                // A missing or wrongly typed goods list returns early, so no print request is
                // published in that case.
                if (result == null)
                    return;
                //添加赠送
                if (args.MessageData.Type == "HistoryGive")
                {
                    // History gifts and history reductions are submitted and then the order is
                    // reloaded. Added gifts on unsent lines are not reloaded because they are not
                    // yet saved as history.
                    HistoryGiveSubmit(result);
                    LoadHistoryOrderInfo();
                }
                else if (args.MessageData.Type == "AddGive")
                {
                    AddGiveSubmit(result);
                }
                else if (args.MessageData.Type == "HistorySub")
                {
                    string printStatus = args.MessageData.PrintStatus;
                    string reason = args.MessageData.Reason;
                    ModifyHistory(result.ToList(), false, printStatus, reason);
                    LoadHistoryOrderInfo();
                }
               
                    // Runs after every non-null callback, including unknown types, asking the
                    // print side to process pending print jobs.
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseReturnedDishes", args =>
            {
                // These close messages all hide the dishes popup, which re-enables the plus and
                // minus shortcuts. The urge and re-kitchen closes also reload the order, because
                // those windows change saved lines.
                DishesViewVisible = Visibility.Collapsed;
            }, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SnackCloseTempFoodWindow", args =>
            {
                DishesViewVisible = Visibility.Collapsed;
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseUrgeDishesWindow", args =>
            {
                DishesViewVisible = Visibility.Collapsed;
                LoadHistoryOrderInfo();
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseReKitchenWindow", args =>
            {
                DishesViewVisible = Visibility.Collapsed;               
                LoadHistoryOrderInfo();
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SnackCardCheckoutSucess", args =>
            {
                    // The payload is cast to ScanPayModel and dispatched on its Action string.
                    // Unknown actions and other payload types are ignored.
                    var paymodel = args.MessageData as ScanPayModel;
                    if (args.MessageData != null)
                    {

                    if (paymodel != null)
                    {
                        if (paymodel.Action == "SetSearchBoxFocus")
                        {
                            if (OrderView != null)
                            {
                                OrderView.SetSearchBoxFocus();
                            }
                        }
                        else if (paymodel.Action == "SnackCheckoutSucess")
                        {
                            // After a successful checkout the screen is cleared for the next
                            // order, the waiting overlay is hidden and focus returns to the search
                            // box.
                            _canClearUI = true;
                            ClearWinformData();
                            this.IsShowWaiting = false;
                            if (OrderView != null)
                            {
                                OrderView.SetSearchBoxFocus();
                            }
                        }
                        else if (paymodel.Action == "IsSnackCardCheckouting")
                        {
                            Message = "结账中，请稍等......";
                            IsShowWaiting = true;
                        }
                        else if (paymodel.Action == "ClearTipMsg")
                        {
                            Message = "数据加载中，请稍等...";
                            IsShowWaiting = false;
                        }
                        else if (paymodel.Action == "ScanQRPaying" && _checkOutType == CheckoutTypeEnum.ScanQR)
                        {
                            if (paymodel.WaitTime > 0)
                            {
                                IsShowWaiting = true;
                                Message = string.Format("正在支付中，请稍等{0}秒", paymodel.WaitTime);
                            }
                            else
                            {
                                Message = "数据加载中，请稍等...";
                                IsShowWaiting = false;
                            }
                        }

                        }
                    }
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("RefreshGoodsCache", arg =>
            {
                // Unlike UpdateGoodsCacheEvent, this sets the stale flag and reloads the cache at
                // once on a background thread, with the flag set first so the reload sees it.
                Observable.Start(()=>
                {
                    _updateCacheGoods = true;
                    this.CacheAllFoods();
                });
            }, true);
        }
    }
}
