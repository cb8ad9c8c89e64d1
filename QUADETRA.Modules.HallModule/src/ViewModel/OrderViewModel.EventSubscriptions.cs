/*
 * Subscribes the order view model to the messages it handles on the shared event aggregator:
 * starting a takeaway order, incoming-call prefill, takeaway shortcut keys, popup-close callbacks,
 * and the add-dish, history and give/cancel operation results. The handlers share view-model
 * state. The incoming-call handler sets _isFromLdb and fills RequestSaveTakeAwayInfoDTOViewModel,
 * and the takeaway-order handler reads that flag to decide whether to keep the prefilled contact
 * or start blank. Order matters inside InitEventAggregator: a call saved before the view was ready
 * is republished only after the IncomingCallTakeOut handler has been registered, so that handler
 * receives it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using DtoMapDtoModel;
using LorveZo.Tool.Config;
using Microsoft.Practices.Prism.Commands;
using LorveZo.Tool.DataTool;
using System.Windows;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        private void InitEventAggregator()
        {
            #region 外卖下单事件处理

            //外卖下单
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("TakeAwayMessages", a =>
            {
                // When an incoming call has already set _isFromLdb, the DTO carrying the caller's
                // phone is kept; otherwise a blank takeaway record replaces whatever was there.
                if (_isFromLdb == false)
                {
                    RequestSaveTakeAwayInfoDTOViewModel = new RequestSaveTakeAwayInfoDTOViewModel();
                   }
                PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize;
                // The delivery date defaults to today as yyyy-MM-dd, while the incoming-call path
                // uses Sendtime instead.
                OnTimeDate = DateTime.Now.ToString("yyyy-MM-dd");
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetfocusText"));
                InitVisible();
                // The order id from the message is stored before the initial data load is started.
                _orderId = a.MessageData.OrderId;
                AsyncGetInitData();
             
            }, true);

            #endregion

            #region 分类查询点击回调

            // This routes the same callback as the GetKindCallBack subscription, so both messages
            // lead to the same category-click handling.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(FuncSelectedkind, KindCallBackNormalFoodClickAction, true);

            #endregion

            #region 产品缓存更新触发事件

            // Only a flag is raised here; the goods cache is reloaded later by whatever code reads
            // _updateCacheGoods.
            _eventAggregator.GetEvent<UpdateGoodsCacheEvent>().Subscribe(a => _updateCacheGoods = true, true);

            #endregion

            #region 外卖来电弹屏接受事件

            //外卖触屏
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("IncomingCallTakeOut", a =>
            {
                // The flag is set even when the message carries no data, so a later takeaway order
                // will still keep the existing DTO.
                _isFromLdb = true;
                if (a.MessageData != null)
                {
                    var m = new RequestSaveTakeAwayInfoDTOViewModel();
                    m.ContactPhone = a.MessageData.Mobile;
                    RequestSaveTakeAwayInfoDTOViewModel = m;
                    OnTimeDate = Sendtime;
                }
            }, true);

            #region 下单窗口已经准备显示

            // A call that arrived before the view was ready waits in IncomeCallTempSave, and Any()
            // on that string means it is non-empty. It is replayed once, and then the string is
            // cleared and the ready flag set, so later runs of this method do not replay it.
            if (SystemValue.IsTaeoutViewEventReady == false && SystemValue.IncomeCallTempSave.Any())
            {
                var _event = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var arg = new WpfClientMessageEventArg("IncomingCallTakeOut");
                arg.MessageData.Mobile = SystemValue.IncomeCallTempSave;
                _event.Publish(arg);
                SystemValue.IsTaeoutViewEventReady = true;
                SystemValue.IncomeCallTempSave = "";
            }

            #endregion

            #endregion

            #region 外卖快捷键操作事件

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("TakeawayShortcutKeyEvent", able =>
            {              
                // Keys arrive as lowercase names. Any key not matched below falls through and does
                // nothing, and divide is consumed on purpose with no action.
                var k = able.MessageData.ToString();
                if (k == "f1")
                {//功能键f1
                    ShowWindFoodViewWindow();
                    return;
                }
                if (k == "enter")
                {
                    // The search box gets focus only while the dark overlay is hidden, so Enter
                    // does not steal focus from an open popup.
                    if (_blackOpacityVisible == Visibility.Collapsed)
                    {
                        OrderView.SetSearchBoxFocus();
                    }
                    return;
                }
                if (k == "divide")
                {
                    return;
                }
                if (k == "multiply")
                {
                    // Multiply targets the first item in CurrentGoods whether or not it is
                    // history, unlike add and subtract below.
                    if (!CurrentGoods.Any()) return;
                    ShowFoodAddOprationCommand.Execute(CurrentGoods.First());
                    return;
                }
                if (k == "add")
                {
                    // Add and subtract skip history items. For example, with CurrentGoods holding
                    // [history item, new item], add increments the new item. Both do nothing while
                    // the overlay is shown.
                    if (BlackOpacityVisible == Visibility.Visible || !CurrentGoods.Any(s => s.IsNotHistory)) return;
                    AddNumberCommand.Execute(CurrentGoods.First(s => s.IsNotHistory));
                    return;
                }
                if (k == "subtract")
                {
                    if (BlackOpacityVisible == Visibility.Visible || !CurrentGoods.Any(s => s.IsNotHistory)) return;
                    LessNumberCommand.Execute(CurrentGoods.First(s => s.IsNotHistory));
                    return;
                }
            }, true);

            #endregion

            #region 接受事件关闭弹出界面

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseOrderViewPopWindow", a =>
            {
                // Closing the popup also republishes the seat status, hides the dishes panel and
                // refreshes the history with false.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetMainSeatsStatus"));
                DishesViewVisible = Visibility.Collapsed;
                RefreshHistory(false);
            }, true);

            #endregion

            #region 点击查菜回调关闭界面

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseCheckBackFood", a =>
            {
                DishesViewVisible = Visibility.Collapsed;
            }, true);


            #endregion

            #region 临时菜回调关闭界面

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("TakeoutCloseTempFoodWindow", a =>
            {
                DishesViewVisible = Visibility.Collapsed;
            }, true);

            #endregion

            #region 分类点击回调

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("GetKindCallBack", KindCallBackNormalFoodClickAction, true);

            #endregion

            #region 选择选择套餐-回调

            //该事件点对点
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("OrderViewSelectFoodSetCallBack",
                SelectFoodSetFinishCallBack, true);

            #endregion

            #region 加菜操作回调

            //接收WrapTakeAwayFoodGridControl传递回来的退菜等操作消息
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Subscribe("GetOprationAddCallBack", a =>
                {
                    // The payload cast yields null for an unexpected type. Each branch then
                    // receives argsModel as is, and "Modify" later dereferences it in argsModel.GoodId.
                    var argsModel = a.MessageData.Data as HistoryGoodDTOViewModel;
                    // MessageData.Type picks the operation; a type not listed here is ignored.
                    if (a.MessageData.Type == "CancelAddGive")
                    {
                        CancelAddGive(argsModel);
                        return;
                    }
                    if (a.MessageData.Type == "Delete")
                    {
                        DeleteGood(argsModel);
                        return;
                    }
                    if (a.MessageData.Type == "Modify")
                    {
                        ModifyGood(argsModel);
                        // An empty Status leaves reminders untouched. jia_ji, ji_qi and jiao_qi
                        // apply only to CurrentFoodModel, and only when it is not history.
                        if (a.MessageData.Status != "")
                        {
                            if (a.MessageData.Status == "jia_ji" || a.MessageData.Status == "ji_qi" || a.MessageData.Status == "jiao_qi")
                            {
                                if (CurrentFoodModel.IsNotHistory)
                                {
                                    CurrentFoodModel.Reminder_Status = a.MessageData.Status;
                                }
                            }
                            else
                            {
                                // Any other status is desk-wide and is mapped to a plain reminder:
                                // desk_ji_qi becomes ji_qi, desk_jiao_qi becomes jiao_qi, and
                                // anything else becomes jia_ji. The result is written to every
                                // non-history item, so desk_ji_qi sets ji_qi on all new items.
                                string m;
                                if (a.MessageData.Status == "desk_ji_qi")
                                {
                                    m = "ji_qi";
                                }
                                else if (a.MessageData.Status == "desk_jiao_qi")
                                {
                                    m = "jiao_qi";
                                }
                                else { m = "jia_ji"; }
                                CurrentGoods.Where(x =>
                                        x.IsNotHistory).ToList()
                                        .ForEach(y => { y.Reminder_Status = m; });
                            }
                        }                     
                        int goodId;
                        // GoodId is a string, and the second screen is updated only when it parses
                        // as an int.
                        if (int.TryParse(argsModel.GoodId, out goodId))
                        {
                            UpdateSecondScreenOrder(goodId);
                        }
                        return;
                    }
                }, true);

            #endregion

            #region 历史菜操作回调

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("GetOprationHistoryCallBack", GetOprationHistoryCallBackAction,
                true);

            #endregion

            #region 赎买赠送反赠撤销删除操作

            // 赎买赠送反赠撤销删除操作/
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Subscribe("GetFoodGiveOrCancelCallBack", a =>
                {
                    var modifyItem = a.MessageData.Data as List<HistoryGoodDTOViewModel>;
                    // A payload that is not a list of history goods ends the handler early, so no
                    // print is triggered either.
                    if (modifyItem == null) return;
                    if (a.MessageData.Type == "HistoryGive")
                    {
                        HistoryGiveSubmit(modifyItem);
                    }
                    else if (a.MessageData.Type == "AddGive") //加菜赠送按钮
                    {
                        AddGiveSubmit(modifyItem);
                    }
                    else if (a.MessageData.Type == "HistorySub")
                    {
                        string m = a.MessageData.PrintStatus;                       
                        // HistorySub passes the print status and reason along with a new list
                        // built from the payload.
                        ModifyHistory(modifyItem.ToList(), false, m, a.MessageData.Reason, true);
                    }
                    // Printing is requested after any type once the payload cast succeeds,
                    // including types matched by none of the branches.
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }, true);

            #endregion
        }
    }
}
