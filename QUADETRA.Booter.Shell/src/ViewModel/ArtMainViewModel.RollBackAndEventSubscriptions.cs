/*
 * Runs the anti-checkout (rollback) flow of the main view model and wires its commands and event
 * subscriptions. Rollback candidates for a seat are fetched page by page off the UI thread,
 * picking an order marks it as the only selected one and shows its goods, and confirming sends a
 * synchronous rollback request for that order. If the server replies with a permission refusal, a
 * login view model is opened, and its Evt_Refresh callback resends the stored request through
 * RefreshDatas. A successful rollback, on either path, publishes RefreshSeatEvent and writes an
 * operation log entry. InitEventAggregator creates the commands and subscribes handlers, mostly to
 * WpfClientMessageEvent messages keyed by name.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using DTO = LorveZo.DataTransportObject;
using LorveZo.Tool.Common;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    #region ArtMainViewModel DataModel

    public partial class ArtMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// 立即反结
        /// </summary>
        private void EnsureRollBackAction()
        {
            // First throws if no order has IsSelected set, so an order must be picked first;
            // OrderSelectedChangeAction is what marks the chosen order.
            var orderId = RespondRollBackDTOViewModel.Orders.List.First(s => s.COrder.IsSelected).COrder.Id;
            RequestScreenRollbackOnClickRollbackDTO request = new RequestScreenRollbackOnClickRollbackDTO() { OrderId = orderId };
            // Kept in fields so RefreshDatas can resend the same rollback request and log it after
            // the permission login succeeds.
            _rollbackParam = SingleJsonConvertHelper.Instance.ConvertToString(request);
            _rollbackOrderId = orderId;
            // The reply is read as JSON with a boolean "result", a "msg" text and, on a permission
            // refusal, a "data" payload.
            JObject j = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenRollbackOnClickRollback, _rollbackParam, 0);
            if ((bool)j["result"])
            {
                _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                AddRollbackLog(orderId);
            }
            else
            {
                string msg = j["msg"].ToString();
                // The server's "no permission" text is matched exactly; any other failure message
                // is just shown to the user.
                if (msg == "没有权限")
                {
                    // "data" must hold a JSON object of string values; if it deserializes to null,
                    // a message is shown and the rollback stops here.
                    Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(j["data"].ToString());
                    if (dic == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return;
                    }
                    // The "alias" key is required: the indexer throws if the payload lacks it.
                    string alias = dic["alias"];
                    // Each refusal creates a new login view model, and the handler below is
                    // attached to that new instance.
                    UserLoginViewModel = new UserLoginViewModel() { EatingName = "反结账验证权限", Alias = alias };
                    // The handler is attached before the window is shown, so a successful login
                    // reruns the rollback.
                    UserLoginViewModel.Evt_Refresh += RefreshDatas;
                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                }
            }
        }

        /// <summary>
        /// Resends the request saved in _rollbackParam rather than reading the current selection,
        /// so it rolls back the order that was chosen when the permission prompt appeared. On
        /// failure it does nothing and shows no message.
        /// </summary>
        private void RefreshDatas()
        {
            JObject j = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenRollbackOnClickRollback, _rollbackParam, 0);
            if ((bool)j["result"])
            {
                _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                AddRollbackLog(_rollbackOrderId);
            }
        }

        /// <summary>
        /// 增加一条反结日志
        /// </summary>
        private void AddRollbackLog(string orderId)
        {
            // Writes one log entry for a completed rollback; the reason text is fixed to "无"
            // ("none") because no reason is collected.
            OperationlogModel operationlogModel = new OperationlogModel();
            operationlogModel.OperatorId = OperationLogService.GetLoginStuffId();
            // int.Parse throws FormatException if the order id is not a whole number, so the id
            // string must be numeric.
            operationlogModel.OrderId = int.Parse(orderId);
            operationlogModel.Type = "fjz";
            operationlogModel.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
            operationlogModel.ComeFrom = "pc";
            operationlogModel.Content = String.Format("反结账原因：{0}", "无");
            // No authoriser is recorded, on the direct path or after the permission login.
            operationlogModel.AuthorizerId = 0;
            OperationLogService.Add(operationlogModel);
        }
        /// <summary>
        /// ToAsync schedules GetRollBackData on Rx's default scheduler as soon as Invoke is called.
        /// The returned observable yields the single result to subscribers, even to those that
        /// subscribe after it has finished.
        /// </summary>
        private IObservable<RespondCommonDTO> AsyncInitRollBackData(RequestCommonDTO requestCommonDTO)
        {
            Func<RespondCommonDTO> asyncFunc = () => GetRollBackData(requestCommonDTO);
            return asyncFunc.ToAsync().Invoke();
        }

        /// <summary>
        /// Builds a paged rollback query for the seat id carried in requestCommonDTO.Data; the page
        /// size is fixed at 4 and the page number is read from _rollBackPageIndex at call time.
        /// </summary>
        private RespondCommonDTO GetRollBackData(RequestCommonDTO requestCommonDTO)
        {
            bool invokeResult;
            string errInfo;
            RequestRollBackDTO reqModel = new RequestRollBackDTO()
            {
                Limit = "4",
                Page = _rollBackPageIndex.ToString(),
                SeatId = (string)requestCommonDTO.Data
            };
            var dtovm = reqModel.Excute<RequestRollBackDTO, RespondRollBackDTO, DtoMapDtoModel.RespondRollBackDTOViewModel>(reqModel, new RespondRollBackDTO(), UrlPathInfo.Instance.ScreenRollbackInit, out invokeResult, out errInfo);
            // On failure the error text is shown, but a RespondCommonDTO wrapping whatever Excute
            // returned is still produced for the caller.
            if (!invokeResult)
            {
                HttpBaseHelper.Instance.ShowMessage(errInfo, "提示");
            }
            return new RespondCommonDTO() { Data = dtovm };
        }

        /// <summary>
        /// OrderSelectedChangeAction
        /// </summary>
        /// <param name="X"></param>
        private void OrderSelectedChangeAction(object X)
        {
            // The command parameter must be the clicked RollBackArrayDTOViewModel from the order
            // list.
            DtoMapDtoModel.RollBackArrayDTOViewModel orderInfo = X as DtoMapDtoModel.RollBackArrayDTOViewModel;
            //设置所有选中状态为未选中
            RespondRollBackDTOViewModel.Orders.List.ToList().ForEach(M => M.COrder.IsSelected = false);
            // Clearing every flag first and then setting this one leaves at most one selected
            // order, which EnsureRollBackAction reads through First.
            if (!orderInfo.COrder.IsSelected)
            {
                orderInfo.COrder.IsSelected = true;
            }
            List<DtoMapDtoModel.RollBackGoodsArrayDTOViewModel> queryList = new List<DtoMapDtoModel.RollBackGoodsArrayDTOViewModel>();
            // Orders are matched by Sn. If no order matches, the goods list becomes empty; with
            // duplicate Sn values, the first match's goods are used.
            if (RespondRollBackDTOViewModel.Orders.List.Any(s => s.COrder.Sn == orderInfo.COrder.Sn))//表示选中的单子
            {
                queryList = RespondRollBackDTOViewModel.Orders.List.First(s => s.COrder.Sn == orderInfo.COrder.Sn).GoodsList.ToList();
            }
            // A new collection is assigned, not the old one cleared, so the view picks up the
            // change through the property setter.
            RollBackGoodsArrayDTOList = new ObservableCollection<DtoMapDtoModel.RollBackGoodsArrayDTOViewModel>(queryList);
        }

        /// <summary>
        /// Must run before the bound commands are used, since every command below is created here
        /// and stays null until then.
        /// </summary>
        private void InitEventAggregator()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("LoadWebNavEvent", HandlerChangeWebNav, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("LoadMainViewEvent", HandlerShowComboTab, true);

            // Sends a one-off "PrinterStatusTimer" message with empty MessageData to whichever
            // handlers are subscribed at this point.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("PrinterStatusTimer") { MessageData = "" });
            ClosePopupCommand = new RelayCommand(ClosePopupTip);
            LoadedCommand = new RelayCommand(HandlerAutoOpenTalbeIndex);
            ReturnCommand = new RelayCommand(EventFire);
            ShowSettingsCommand = new RelayCommand(ShowPrintView);
            ShowProblemSubmitCommand = new RelayCommand(ShowProblemView);
            OrderSelectedChangeCommand = new RelayCommand(OrderSelectedChangeAction);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseSystemEvent", CloseSystem, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowMemberWebView", LocatToBackStageMember, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallView2PreMessage", CutoverToReservation, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("QueueMessage", LocatToBackStageCutQueue, true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowTakeOutView", LocatToBackStageTakeout, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowRollBack", HandlerAntiCheckOutBindData, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("GoToTipSite", JumpLink, true);
            // CanCreateOrderExecute decides whether CreateOrder is enabled.
            PreListCreatDeskCommand = new RelayCommand(CreateOrder, CanCreateOrderExecute);
            RollBackPrePageCommand = new RelayCommand(BackRollBackOrder);
            RollBackNextPageCommand = new RelayCommand(NextRollBackOrder);
            // CanAntiCheckout decides whether the rollback button is enabled.
            EnsureRollBackCommand = new RelayCommand(EnsureRollBackAction, CanAntiCheckout);
            CloseMainWindowCommand = new RelayCommand(ProcessCommandExecute);
            // Unlike most subscriptions here, no second argument is passed, so the event's default
            // subscription option applies; the same holds for the net, server, printer status and
            // return-button subscriptions.
            _eventAggregator.GetEvent<MessageNotifyEvent>().Subscribe(UpdateMsg);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HallViewPreList", _eventAggregator_ShowReservationList, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowGiveCancelWin", _eventAggregator_ShowGiveCancelWin, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseGiveCancelWin", _eventAggregator_CloseGiveCancelWin, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowEarnestChooseWin", _evenAggregator_ShowEarnestChooseWin, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseEarnestChooseWin", _evenAggregator_CloseEarnestChooseWin, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowBaseOrderInfo", _eventAggregator_ShowShowOrderInfoWin, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseBaseOrderInfo", _eventAggregator_CloseShowOrderInfoWin, true);
            _eventAggregator.GetEvent<ReturnMainViewEvent>().Subscribe(_eventAggregator_NavigateToHomeCompleted, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowBK", ShowBK, true);
            _eventAggregator.GetEvent<NetStatusEvent>().Subscribe(_eventAggregator_NetStatus);
            _eventAggregator.GetEvent<ServerStatusEvent>().Subscribe(_eventAggregator_ServerStatus);
            // The lambda only forwards the printer status payload to its handler.
            _eventAggregator.GetEvent<PrinterStatusEvent>().Subscribe(s => _eventAggregator_PrinterStatus(s));
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHallSeatsView", _eventAggregator_SwitchHall, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowTakeAwayWindow", _eventAggregator_SwitchTakeAway, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendRedBagMessage", _eventAggregator_RibbonToolBaronClick, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SnackChangeGoods", ShowSnackView, true);

            _eventAggregator.GetEvent<NetPrintSuccessed>().Subscribe(CallBackPrintResult, true);
            _eventAggregator.GetEvent<InvokePrintEvent>().Subscribe(_eventAggregator_QueryPrintEvent, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowPopupSet", _eventAggregator_ShowPopup, true);
            //添加聚焦输入法处理
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("WBGetFocusEvent", _eventAggregator_WebFocus, true);
            // The "ShowKeyboardOnMainWindow" message is routed to _eventAggregator_HideKeyboard.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowKeyboardOnMainWindow", _eventAggregator_HideKeyboard, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowMemberListView", _eventAggregator_NotifyMenuFlush, true);
            ReturnBackCommand = new RelayCommand(HandlerReturnBack);

            _eventAggregator.GetEvent<NotifyShowReturnBtnEvent>().Subscribe(NotifyShowReturnBtnAction);
            // Third-party order pushes arrive as two named messages, one for a new order and one
            // for completion, each with its own handler.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ThirdPartyNewOrder", HandlePushHardwareMeituanOrder, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ThirdPartyComplete", HandlePushPosTakeoutConfirm, true);
        }
    }
    #endregion ArtMainViewModel DataModel
}
