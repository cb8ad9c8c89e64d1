/*
 * Connects the order-page view model to the Prism event aggregator. InitEventAggregator subscribes
 * handlers by message name on WpfClientMessageEvent, plus one on SocketRefreshGoodsEvent, and
 * builds the paging and search commands. Each handler hands its payload to other members of this
 * partial class: reloading order data, shortcut keys, dish edits, give and return submissions, and
 * refreshing the goods cache. Several handlers share view-model state such as _orderid,
 * CurrentGoods, DishesViewVisible and the waiting overlay (IsShowWaiting and Message).
 */
#region Using区块
using AutoMapper;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Security.Cryptography;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 订单页 ViewModel
    /// 订单页中会程序奇数个控件，当前与各个控制建通过Prism的事件总线进行通讯
    /// </summary>
    public partial class HallOrderViewModel : ScViewModelBase
    {
        #region Prism事件总线

        /// <summary>
        /// 初始化Prism事件总线
        /// </summary>
        private void InitEventAggregator()
        {
            // The reload is queued at Send priority on Dispatcher.CurrentDispatcher, the
            // dispatcher of the thread raising the message. InitData runs before
            // AsyncGetOrderInitData so that loading the new payload starts from cleared state; in
            // the reverse order the fresh data would be wiped.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendOrderViewMessages", a =>
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    //先清除缓存
                    InitData();
                    AsyncGetOrderInitData(a);
                }));

            }, true);

            #region 快捷键响应

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallOrderShortcutKeyEvent", a =>
            {
                // The key text is compared against lowercase literals ("f1", "enter", "divide",
                // "add"); any other key falls through every branch and does nothing.
                string key = a.MessageData.ToString();
                if (key == "f1")
                {
                    ShowWindFoodViewWindow();
                }
                else if (key == "enter")
                {
                    // Enter only moves focus to the search box while the dish panel is collapsed,
                    // so it does not steal focus from an open panel.
                    if (DishesViewVisible == Visibility.Collapsed)
                    {
                        OrderView.SetSearchBoxFocus();
                    }
                }
                else if (key == "divide")
                {
                    //点击预结账按钮
                    if (!string.IsNullOrEmpty(_orderid) && _orderid != "0")
                    {
                        // Pre-checkout printing only runs when an order id exists and is not "0".
                        // IsPrintPreQR turns the config flag into 1 or 0 for the request.
                        RequestCPrintersManagerCallPrintDTO request = new RequestCPrintersManagerCallPrintDTO()
                        {
                            Action = "pre_order_check",
                            OrderId = _orderid,
                            IsPrintPreQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR.Value ? 1 : 0
                        };
                        IsShowWaiting = true;
                        Message = "正在打印预结账单,请稍等...";
                        // The print request runs off the UI thread. The waiting overlay is cleared
                        // on both success and failure, and on failure the server message is shown.
                        Observable.ToAsync(new Action(() =>
                        {
                            string message;
                            // Excute reports success as a bool and returns the server's text
                            // through the out parameter. The same request object is passed as both
                            // of its first two arguments.
                            var result = ExcuteExtenssion.Excute<RequestCPrintersManagerCallPrintDTO>(request, request, out message,
                                UrlPathInfo.Instance.CPrintersManagerCallPrint);
                            if (result)
                            {
                                IsShowWaiting = false;
                                Message = "";
                                //打印预结账完成后返回首页
                                _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                            }
                            else
                            {
                                IsShowWaiting = false;
                                Message = "";
                                HttpBaseHelper.Instance.ShowMessage(message, "提示");
                            }
                        }))();
                    }
                }
                else if (key == "add")
                {
                    //点击+1
                    OrderKitchenCommand.Execute(null);
                }
            }, true);

            #endregion

            // Reloads the current category at the page number given as the command parameter, with
            // an empty keyword. For example, parameter 3 while _currentCategoryId is 12 sends
            // CategoryId "12" and Page "3".
            PageChangedCommand = new RelayCommand(a =>
            {
                var reslueDtoUrl = new RequestGetFoodListDTO
                {
                    CategoryId = _currentCategoryId.ToString(),
                    Keyword = "",
                    Page = a.ToString(),
                };

                ChangeCategory(reslueDtoUrl);
            });

            //搜索按钮点击事件
            SearchFoodsCommand = new RelayCommand(s =>
            {
                if (s == null) return;
                // A null parameter is ignored. The full text is kept in CurrentKeyWord, but only
                // the part before the first '*' is sent as the keyword. The search runs across all
                // categories (empty CategoryId) from page 1, so "abc*2" searches "abc".
                CurrentKeyWord = s.ToString();
                var reslueDtoUrl = new RequestGetFoodListDTO
                {
                    CategoryId = "",
                    Keyword = s.ToString().Split('*')[0],
                    Page = "1",
                };

                ChangeCategory(reslueDtoUrl);
            });

            //点菜界面关闭
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseModifyOrderInfoWindow", a =>
            {
                // Republishes "SetMainSeatsStatus" before hiding the dish panel, so the seat view
                // updates whenever ordering closes.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetMainSeatsStatus"));
                DishesViewVisible = Visibility.Collapsed;
            }, true);

            //关闭操作界面弹出项目
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseHallViewOrderViewPopWindow", a =>
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetMainSeatsStatus"));
                DishesViewVisible = Visibility.Collapsed;
                // Unlike the other close messages, this one also reloads the history order for the
                // current SeatDTOViewModel, passing false.
                LoadHistoryOrderInfo(SeatDTOViewModel, false);
            }, true);

            //关闭操作界面()
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseCheckBackFood", a =>
            {
                // This handler and the next two only collapse the dish panel; they publish nothing
                // and reload nothing.
                DishesViewVisible = Visibility.Collapsed;
            }, true);

            //关闭菜品栏目打开弹出层
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallCloseTempFoodWindow", a =>
            {
                DishesViewVisible = Visibility.Collapsed;
            }, true);

            //关闭菜品套栏目打开弹出层
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallCloseTempFoodSetWindow", a =>
            {
                DishesViewVisible = Visibility.Collapsed;
            }, true);
            //菜系类别窗口点击事件调用方法        
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FUNC_SELECTEDKIND, KindCallBackNormalFoodClickAction, true);
            //菜品套窗口点击事件调用方法
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FUNC_SELECTEDGOODSET, GoodSetFoodClickAction, true);
            // Category, set-meal and set-selection callbacks are handled by named methods rather
            // than inline lambdas.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallViewSelectFoodSetCallBack", SelectFoodSetFinishCallBack, true);

            #region 订单操作
            //菜品操作--增加
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallViewOprationAddCallBack", a =>
            {
                // The payload is cast with "as", so a Data object of another type reaches the
                // handlers as null. Type chooses the operation, and an unrecognised Type does
                // nothing.
                var argsModel = a.MessageData.Data as HistoryGoodDTOViewModel;
                if (a.MessageData.Type == "CancelAddGive")
                {
                    CancelAddGive(argsModel);
                }
                else if (a.MessageData.Type == "Delete")
                {
                    DeleteGood(argsModel);
                }
                else if (a.MessageData.Type == "Modify")
                {
                    ModifyGoods(argsModel);
                    if (a.MessageData.Status != "")
                    {
                        // These three statuses apply only to currentFoodModel, and only when it is
                        // not history. Any other non-empty status is applied to the whole order
                        // instead.
                        var isReminderStatus = a.MessageData.Status == "jia_ji" || a.MessageData.Status == "ji_qi" || a.MessageData.Status == "jiao_qi";
                        if (isReminderStatus)
                        {
                            if (currentFoodModel.IsNotHistory)
                                currentFoodModel.Reminder_Status = a.MessageData.Status;
                        }
                        else
                        {
                            //需要覆盖所有菜品的状态
                            string strStatus = string.Empty;
                            // Mapping: "desk_ji_qi" gives "ji_qi", "desk_jiao_qi" gives "jiao_qi",
                            // and every other value gives "jia_ji".
                            if (a.MessageData.Status == "desk_ji_qi")
                                strStatus = "ji_qi";
                            else if (a.MessageData.Status == "desk_jiao_qi")
                                strStatus = "jiao_qi";
                            else
                                strStatus = "jia_ji";

                            // ToList materialises the filtered items so ForEach can set
                            // Reminder_Status on every non-history good in CurrentGoods.
                            CurrentGoods.Where(x => x.IsNotHistory).ToList().ForEach(y => y.Reminder_Status = strStatus);
                        }
                    }
                    // Only the Modify branch refreshes the second screen. GoodId must be integer
                    // text for int.Parse.
                    UpdateSecondScreenOrder(int.Parse(argsModel.GoodId));
                }
            }, true);

            #endregion
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("OprationHistoryHallViewModelCallBack", OprationHistoryCallBackAction, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallViewGiveCancel", a =>
            {
                // _modifyHistoryFrom is set before each ModifyHistory call (1 for HistoryGive, 2
                // for HistorySub), so the value is in place while ModifyHistory runs. Only
                // HistorySub also passes false and the PrintStatus value.
                List<HistoryGoodDTOViewModel> goodsBySeatList = a.MessageData.Data as List<HistoryGoodDTOViewModel>;
                if (a.MessageData.Type == "HistoryGive")
                {
                    _modifyHistoryFrom = 1;//改菜
                    ModifyHistory(goodsBySeatList, a.MessageData.Type);
                }
                else if (a.MessageData.Type == "AddGive")
                {
                    AddGiveSubmit(goodsBySeatList);
                }
                else if (a.MessageData.Type == "HistorySub")
                {
                    string printCancelBtnShow = a.MessageData.PrintStatus;
                    _modifyHistoryFrom = 2; //口头退菜
                    ModifyHistory(goodsBySeatList, a.MessageData.Type, false, printCancelBtnShow);
                }
                // InvokePrintEvent is published after every message here, including ones whose
                // Type matched no branch.
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);//退菜后重新打印小条
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SearchHallTextChanged", a =>
            {
                // Typed text goes through SearchFoodsCommand, so the same null check and '*'
                // splitting apply.
                SearchFoodsCommand.Execute(a.MessageData.Text);
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("UpdateOrderRepastPersonCount", a =>
            {
                // The person count arrives as a number and is stored on PersonNum as a string.
                PersonNum = a.MessageData.PersonNum.ToString();
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("MultiSeatsAddGoodsEvent", a =>
            {
                // The seat list and goods JSON are passed unchanged to MultiSeatsAddGoods.
                MultiSeatsAddGoods(a.MessageData.Seats, a.MessageData.GoodsJson);
            }, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("RefreshGoodsCache", a =>
            {   //后台更改提神菜品后需要同步更新缓存里的菜品数据。
                // Observable.Start runs CacheAllFoods(true) on a background scheduler, and the
                // handler returns without waiting for it.
                Observable.Start(() => CacheAllFoods(true));
            }, true);

            _eventAggregator.GetEvent<SocketRefreshGoodsEvent>().Subscribe(a =>
            {
                // The socket-triggered refresh first reports this machine's configured GUID
                // through ReportDingding, then rebuilds the cache in the background just like
                // "RefreshGoodsCache".
                CheckoutRemoteService.ReportDingding(string.Format("沽清同步测试：机器{0}收到指令执行菜品缓存", ConfigManager.Instance.Config.GUID));
                //后台更改沽清菜品后需要同步更新缓存里的菜品数据。
                Observable.Start(() => CacheAllFoods(true));
            }, true);
        }
        #endregion
    }
}
