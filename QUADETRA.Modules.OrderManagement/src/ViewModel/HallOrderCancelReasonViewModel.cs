/*
 * Runs a cancel-order popup that collects a reason and cancels either a dine-in seat order or a
 * takeaway order. ShowWindow starts an asynchronous load of recent reasons, resets the reason view
 * model and stores the ids. Confirm calls CancelOrder or CancelOrderByTakeAway, then syncs the
 * operation log and reports waiter dish operations whatever the cancel result. The last request
 * body and the refused endpoint are kept in fields. After a "没有权限" reply and a successful login,
 * RefreshHallDatas or RefreshDatas can then resend that request unchanged.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class HallOrderCancelReasonViewModel : PopWindowViewModelBase
    {
        IEventAggregator eventAggregator;

        string str_SeatID;
        string str_OrderID;
        /// <summary>
        /// Chooses CancelOrder or CancelOrderByTakeAway on confirm. It also decides whether
        /// ShowWindow replaces str_SeatID.
        /// </summary>
        bool b_IsTakeAway;

        public RespondHallOrderInfoCancelReasonDTOViewModel RespondHallOrderInfoCancelReasonDTOViewModel { get; set; }

        public ICommand SelectLogCommand { get; set; }

        public ICommand ConfirmCancelCommand { get; set; }

        /// <summary>
        /// Raised after a successful cancel, whether it came from the first request or from a
        /// resend after login.
        /// </summary>
        public event Action Evt_Close;
        /// <summary>
        /// 查询url和查询条件，在验证通过之后使用
        /// </summary>
        private string strOrderParam = string.Empty;
        /// <summary>
        /// Set only in the no-permission branches, to the endpoint that refused. Both refresh
        /// methods send to it.
        /// </summary>
        private string strReflashUrl = string.Empty;
        /// <summary>
        /// Holds the takeaway JSON body so that RefreshDatas can resend it after authorisation.
        /// </summary>
        private string strCancelOrder = string.Empty;

        public HallOrderCancelReasonViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            SelectLogCommand = new RelayCommand(DoSelectLogCommand);
            ConfirmCancelCommand = new RelayCommand(DoConfirmCancelCommand);
        }

        private void GetCancelReasonLogs()
        {
            string strParam = string.Format("order_type={0}", RequestLogType.c_seat_order);
            // Returns at once; the reply is handled later by GetCancelReasonLogsCallback.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleGetNearnestCancelReason, strParam,GetCancelReasonLogsCallback);
        }


        private void GetCancelReasonLogsCallback(JObject jResult)
        {
            RespondHallOrderInfoCancelReasonDTO respondCancelReasonDTO;

            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jResult, out respondCancelReasonDTO))
            {
                // Maps into whichever reason view model the property holds when the reply arrives.
                DtoAndViewModelMapper.MapDTOToViewModel(RespondHallOrderInfoCancelReasonDTOViewModel, respondCancelReasonDTO);
            }
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        void CancelOrder()
        {
            RequestHallOrderInfoCancelReasonDTO requestCancelReasonDTO = new RequestHallOrderInfoCancelReasonDTO
            {
                OrderID = str_OrderID,
                CancelReason = RespondHallOrderInfoCancelReasonDTOViewModel.CancelReasonText,
                SeatID = str_SeatID,
            };
            // The JSON body is stored in the field as well as sent, so RefreshHallDatas can resend
            // the same request after a login.
            strOrderParam = SingleJsonConvertHelper.Instance.ConvertToString(requestCancelReasonDTO);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCancelOrderClick, strOrderParam);


            string msg = string.Empty;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                // For snack users a successful cancel also refunds the earnest under the "c_snack"
                // type and syncs the order.
                if (SystemValue.IsSnackUser)
                {
                    CommonServices.OrderCancelRefundEarnest(int.Parse(str_OrderID), "c_snack");
                    CommonServices.PhpOrderSync(str_OrderID);
                }
                messageBoxService.Show("取消成功","消息提示");
                IsShowing = false;
                // Publishes RefreshSeatEvent with true so that listeners can reload seat state
                // after the cancel.
                eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                if (Evt_Close != null)
                {
                    Evt_Close();
                }

                // Looks up room and seat names for the log text. int.Parse requires a numeric
                // order id.
                var roomAndSeat = SeatService.GetRoomAndSeat(str_SeatID);
                OperationLogService.Add(new OperationlogModel()
                {
                    OperatorId = OperationLogService.GetLoginStuffId(),//操作员编号
                    OrderId = int.Parse(str_OrderID),//订单编号
                    Type = "qxdd",	//类型(点菜：DC,清台：QT等，具体如下）
                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),//操作时间
                    ComeFrom = "pc",//来自哪（wx微信，app手机，pc:电脑)
                    Content = $"{roomAndSeat.Item1}{roomAndSeat.Item2} 取消订单了，取消原因：{requestCancelReasonDTO.CancelReason}",//操作内容
                    AuthorizerId = 0,//授权人ID，一般为管理人员
                });

            }
            else
            {

                // The "data" dictionary must hold an "alias" for the login window. After login,
                // Evt_Refresh calls RefreshHallDatas to resend strOrderParam to the stored URL.
                if (msg == "没有权限")
                {
                    strReflashUrl = UrlPathInfo.Instance.ScreenMainOnCancelOrderClick;
                    var permission = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                    if (permission == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误");
                        return;
                    }
                    string strAlias = permission["alias"];
                    UserLoginViewModel = new UserLoginViewModel()
                    {
                        EatingName = "开台验证权限",
                        Alias = strAlias
                    };
                    UserLoginViewModel.Evt_Refresh += RefreshHallDatas;
                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                }
            }
        }

        /// <summary>
        /// Resends the stored dine-in request after authorisation. On a "True" result it repeats
        /// the success steps of CancelOrder: log, snack refund and sync, close, seat refresh.
        /// Otherwise it shows the server's msg.
        /// </summary>
        void RefreshHallDatas()
        {
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(strReflashUrl, strOrderParam);
            string msg = jResult["msg"].ToString();
            string result = jResult["result"].ToString();

            if (result == "True")
            {

                var roomAndSeat = SeatService.GetRoomAndSeat(str_SeatID);
                OperationLogService.Add(new OperationlogModel()
                {
                    OperatorId = OperationLogService.GetLoginStuffId(),//操作员编号
                    OrderId = int.Parse(str_OrderID),//订单编号
                    Type = "qxdd",	//类型(点菜：DC,清台：QT等，具体如下）
                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),//操作时间
                    ComeFrom = "pc",//来自哪（wx微信，app手机，pc:电脑)
                    Content = $"{roomAndSeat.Item1}{roomAndSeat.Item2} 取消订单了，取消原因：{RespondHallOrderInfoCancelReasonDTOViewModel.CancelReasonText}",//操作内容
                    AuthorizerId = 0,//授权人ID，一般为管理人员
                });

                if (SystemValue.IsSnackUser)
                {
                    CommonServices.OrderCancelRefundEarnest(int.Parse(str_OrderID), "c_snack");
                    CommonServices.PhpOrderSync(str_OrderID);
                }
                IsShowing = false;
                eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                if (Evt_Close != null)
                    Evt_Close();
            }
            else
            {
                messageBoxService.Show(string.Format(@"取消失败，错误原因：{0}", msg), "错误提示");
            }

        }

        /// <summary>
        /// Sends the takeaway cancel as JSON. On success it clears the open-price record for the
        /// order before closing. The body is kept in strCancelOrder for a possible resend.
        /// </summary>
        void CancelOrderByTakeAway()
        {
            RequestTakeAwayOrderInfoCancelReasonDTO requestCancelReasonDTO = new RequestTakeAwayOrderInfoCancelReasonDTO();
            requestCancelReasonDTO.CancelReason = RespondHallOrderInfoCancelReasonDTOViewModel.CancelReasonText;
            requestCancelReasonDTO.OrderID = str_OrderID;

            string url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;

            strCancelOrder = SingleJsonConvertHelper.Instance.ConvertToString(requestCancelReasonDTO);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, strCancelOrder);

            string msg = string.Empty;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                PayRecordsService.CleanOpenPriceRecord(str_OrderID);
                IsShowing = false;
                messageBoxService.Show("取消成功", "消息提示");
                if (Evt_Close != null)
                    Evt_Close();

            }
            else
            {
                if (msg == "没有权限")
                {
                    // The takeaway login window is wired to RefreshDatas, which pairs this URL
                    // with strCancelOrder.
                    strReflashUrl = url;
                    var permission = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                    if (permission == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误");
                        return;
                    }
                    string strAlias = permission["alias"];
                    UserLoginViewModel = new UserLoginViewModel()
                    {
                        EatingName = "开台验证权限",
                        Alias = strAlias
                    };
                    UserLoginViewModel.Evt_Refresh += RefreshDatas;
                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                }
                // Runs in both failure branches, so the error message also appears after the login
                // window has been opened.
                msg = string.Format(@"取消失败，错误原因：{0}", msg);
                messageBoxService.Show(msg, "错误提示");
            }

        }

        void AcceptOrder(string orderID)
        {
            // Builds an update for the takeaway order with ActiveArr "2" and IsPrint 1, and sends
            // it to the takeaway status endpoint.
            RequestOrderInformationDTO requestUpdateIdentityDTO = new RequestOrderInformationDTO
            {
                ActiveArr = "2",
                ID = orderID,
                IsPrint = 1
            };

            string strAcceptParam = SingleJsonConvertHelper.Instance.ConvertToString(requestUpdateIdentityDTO);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, strAcceptParam);
        }

        void CancelStatusChangedTakeawayOrder(string orderId, string cancelReasonStr)
        {
            RequestTakeAwayOrderInfoCancelReasonDTO requestCancelReasonDTO = new RequestTakeAwayOrderInfoCancelReasonDTO();
            requestCancelReasonDTO.CancelReason = cancelReasonStr;
            requestCancelReasonDTO.OrderID = orderId;

            // Serialises the caller's order id and reason into the takeaway cancel body.
            string strCancelParam = SingleJsonConvertHelper.Instance.ConvertToString(requestCancelReasonDTO);
            string url = string.Empty;
            bool isKS = false;
            if (isKS)
            {
                url = UrlPathInfo.Instance.KcSnackCancel;
            }
            else
            {
                url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            }
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, strCancelParam);
        }


        void RefreshDatas()
        {
            // Resends the stored takeaway body after authorisation. On a "True" result it clears
            // the open-price record and closes. No message is shown in either case.
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(strReflashUrl, strCancelOrder);
            string msg = jResult["msg"].ToString();
            string result = jResult["result"].ToString();

            if (result == "True")
            {
                PayRecordsService.CleanOpenPriceRecord(str_OrderID);
                IsShowing = false;
                if (Evt_Close != null)
                    Evt_Close();
            }
        }


        #region Event

        private void DoSelectLogCommand(object selectText)
        {
            // Replaces any typed reason with the chosen log entry's text.
            RespondHallOrderInfoCancelReasonDTOViewModel.CancelReasonText = selectText.ToString();
        }

        private void DoConfirmCancelCommand()
        {
            if (!b_IsTakeAway)
                CancelOrder();
            else
                CancelOrderByTakeAway();

            // Runs after either cancel call returns, even when it failed or is waiting for login.
            CommonServices.PhpOperateLogSync(str_OrderID);
            #region 上报订单业务未完成
            // Reports the cancel against the current waiter relation. Its OperType becomes 4 and
            // its dish list is rebuilt from stored dish relations.
            if (SystemValue.CurOrderWaiterRelation != null)
            {
                var model = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                model.OperType = 4;
                model.DishOperTypes.Clear();
                if (!String.IsNullOrEmpty(model.OrderId))
                {
                    var dishOperRelations = RelateWaiterService.GetDishOperRelations(model.OrderId);
                    // Keeps only relations whose OperType is neither 4 nor 7. Example: stored
                    // types 1, 4 and 7 leave one entry, which is copied with OperType 4.
                    var unFinishData = dishOperRelations.FindAll(it => it.OperType != 4 && it.OperType != 7);
                    if (unFinishData != null && unFinishData.Count > 0)
                    {
                        foreach (var operDish in unFinishData)
                        {
                            DishOperRelation relation = new DishOperRelation();
                            relation.COrderGoodsId = operDish.COrderGoodsId;
                            relation.GoodsId = operDish.GoodsId;
                            relation.GoodsName = operDish.GoodsName;
                            relation.GoodsPrice = operDish.GoodsPrice;
                            relation.TotalPrice = operDish.TotalPrice;
                            relation.StuffName = operDish.StuffName;
                            relation.OperType = 4;
                            relation.OperNum = operDish.OperNum;
                            relation.Unit = operDish.Unit;
                            model.DishOperTypes.Add(relation);
                        }
                        // The relation is saved, and WorkerNum copied to SystemValue, only when at
                        // least one unfinished dish was found.
                        model.OperTime = DateTime.Now;
                        RelateWaiterService.Add(model);
                        SystemValue.WorkerNum = model.WorkerNum;
                    }
                }
                else
                {
                    // A relation without an order id is dropped from SystemValue instead of being
                    // reported.
                    SystemValue.CurOrderWaiterRelation = null;
                }

            }
            #endregion
        }

        #endregion

        #region Function

        /// <summary>
        /// Takes the ids for the next confirm. The reason view model is replaced on every call, so
        /// text from an earlier opening does not carry over.
        /// </summary>
        public void ShowWindow(string seatId, string orderId, bool isTakeAway=false, bool isKc=false, int thirdPartType = 0, long thirdPartOrderId = 0)
        {
            GetCancelReasonLogs();
            RespondHallOrderInfoCancelReasonDTOViewModel = new RespondHallOrderInfoCancelReasonDTOViewModel();
            b_IsTakeAway = isTakeAway;

            str_OrderID = orderId;

            // For isKc the seat is cleared and for other dine-in orders it is set. The takeaway
            // branch leaves str_SeatID untouched, and the takeaway cancel does not read it.
            if (isKc)
            {
                str_SeatID = null;
            }
            else if (isTakeAway)
            {
            }
            else
            {
                str_SeatID = seatId;
            }

            IsShowing = true;
        }

        #endregion

        private UserLoginViewModel userLoginViewModel;
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set
            {
                // Each permission challenge assigns a new login view model, and SetProperty
                // notifies the view of the change.
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }
    }
}
