/*
 * Runs a cancel-order popup for a dine-in or takeaway order, where the takeaway path asks for a
 * refund before it cancels. ShowWindow stores the seat, order and member ids. It then
 * synchronously loads the member record and the recent cancel reasons, sets the VIP flag and shows
 * the window, so it must run before the confirm command. On confirm, b_IsTakeAway picks the path:
 * refund then takeaway cancel, or a seat-based cancel. If the server answers "没有权限", a login
 * window opens and its Evt_Refresh calls RefreshDatas, which sends the cancel again.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Member;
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

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class HallOrderCancelReasonHaveEarnestViewModel : PopWindowViewModelBase
    {
        /// <summary>
        /// The argument from ShowWindow seeds this flag, but GetMemberInfo then overwrites it with
        /// the result of the member lookup. ReLoadUI copies the final value into HasVip.
        /// </summary>
        bool b_IsMember;
        /// <summary>
        /// Selects the refund-plus-takeaway path in DoConfirmCancelCommand and the endpoint that
        /// RefreshDatas sends to.
        /// </summary>
        bool b_IsTakeAway;

        string str_MemberID;
        string str_OrderID;
        private int int_TabPageIndex;

        /// <summary>
        /// CancelOrderRefund maps index 0 to the cash refund type and any other index to card.
        /// </summary>
        public int TabPageIndex
        {
            get { return int_TabPageIndex; }
            set
            {
                int_TabPageIndex = value;
                RaisePropertyChangedEvent("TabPageIndex");
            }
        }

        string str_SeatID;

        IEventAggregator eventAggregator;

        public RespondMemberInfoDTOViewModel RespondMemberInfoDTOViewModel { get; set; }

        public RespondHallOrderInfoCancelReasonDTOViewModel RespondHallOrderInfoCancelReasonDTOViewModel { get; set; }

        public RespondOrderInfoCancelReasonDTOViewModel RespondOrderInfoCancelReasonDTOViewModel { get; set; }

        public ICommand ConfirmCancelCommand { get; set; }

        public ICommand SelectLogCommand { get; set; }

        /// <summary>
        /// Raised by either cancel method after a successful cancel, once IsShowing is false.
        /// RefreshDatas does not raise it.
        /// </summary>
        public event Action Evt_Close;

        /// <summary>
        /// Creates the child view models up front so that bindings, and the CancelOrderText reads
        /// in the cancel methods, have an instance before ShowWindow runs.
        /// </summary>
        public HallOrderCancelReasonHaveEarnestViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            RespondOrderInfoCancelReasonDTOViewModel = new RespondOrderInfoCancelReasonDTOViewModel();
            RespondHallOrderInfoCancelReasonDTOViewModel = new RespondHallOrderInfoCancelReasonDTOViewModel();
            ConfirmCancelCommand = new RelayCommand(DoConfirmCancelCommand);
            SelectLogCommand = new RelayCommand(DoSelectLogCommand);
            RespondMemberInfoDTOViewModel = new RespondMemberInfoDTOViewModel();
        }

        private void DoSelectLogCommand(object cancelText)
        {
            // A null selection is ignored, which keeps whatever reason text is already there.
            if (cancelText != null)
                RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText = cancelText.ToString();
        }

        /// <summary>
        /// On failure the window stays open, and so does the login window opened for a permission
        /// check. On success the cancel methods have already hidden the window; the operation log
        /// is then synced, but only when an order id exists.
        /// </summary>
        private void DoConfirmCancelCommand()
        {
            bool result = false;
            if (b_IsTakeAway)
                result = CancelTakeAway();
            else
                result = CancelOrderForService();

            if (result)
            {
                if (!string.IsNullOrEmpty(str_OrderID))
                    CommonServices.PhpOperateLogSync(str_OrderID);
                IsShowing = false;
            }
        }

        /// <summary>
        /// 加载数据重新刷新UI界面
        /// </summary>
        private void ReLoadUI()
        {
            // Called after GetMemberInfo, so HasVip reflects the lookup result and not the
            // ShowWindow argument.
            RespondOrderInfoCancelReasonDTOViewModel.HasVip = this.b_IsMember;
        }

     

        /// <summary>
        /// string.Format writes the enum member name, so refund_type is sent as the text "cash" or
        /// "card" rather than a number.
        /// </summary>
        enum RequestCancelReasonType
        {
            cash,
            card
        }

        bool CancelTakeAway()
        {
            // The refund request must succeed first. If it fails, CancelOrderRefund shows its
            // error, the order is not cancelled and false is returned.
            if (CancelOrderRefund())
            {
                return CancelTakeAwayOrderForService();
            }

            return false;
        }

        /// <summary>
        /// 取消外卖订单（小）
        /// </summary>
        /// <returns></returns>
        bool CancelTakeAwayOrderForService()
        {
            RequestTakeAwayOrderInfoCancelReasonDTO requestCancelReasonDTO = new RequestTakeAwayOrderInfoCancelReasonDTO();
            // A missing view model sends an empty reason instead of failing on the property read.
            requestCancelReasonDTO.CancelReason = RespondOrderInfoCancelReasonDTOViewModel == null ? string.Empty : RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText;
            requestCancelReasonDTO.OrderID = str_OrderID;

            // The takeaway cancel sends a JSON body, while the dine-in cancel and RefreshDatas
            // send a query-string style parameter.
            string strParam = SingleJsonConvertHelper.Instance.ConvertToString(requestCancelReasonDTO);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick, strParam);

            string msg = string.Empty;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                messageBoxService.Show("取消成功", "消息提示");
                IsShowing = false;

                if (Evt_Close != null)
                {
                    Evt_Close();
                }
                return true;
            }
            else
            {
                // The permission reply carries a dictionary in "data". Its "alias" value goes to a
                // login window, whose Evt_Refresh calls RefreshDatas to resend once the user is
                // authorised. The method returns false so the caller does not close anything yet.
                if (msg == "没有权限")
                {
                    var permission = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                    if (permission == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误");
                        return false;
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
                else
                {
                    msg = string.Format(@"取消订单失败：{0}", msg);
                    messageBoxService.Show(msg);
                }

                return false;
            }
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        /// <returns></returns>
        bool CancelOrderForService()
        {
            // Builds the parameters by string formatting, so the seat id, reason text and order id
            // go in exactly as held.
            string strParam = string.Format("seat_id={0}&cancel_reason={1}&order_id={2}", str_SeatID, RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText, str_OrderID);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCancelOrderClick, strParam);

            string msg = string.Empty;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                if (msg == "没有权限")
                {
                    var permission = JsonConvert.DeserializeObject<Dictionary<string, string>>(jResult["data"].ToString());
                    if (permission == null)
                    {
                        HttpBaseHelper.Instance.ShowMessage("权限数据有误");
                        return false;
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
                else
                {
                    msg = string.Format(@"取消订单失败：{0}", msg);
                    messageBoxService.Show(msg);
                }

                return false;
            }
            else
            {
                // The success path shows the message, hides the window and raises Evt_Close before
                // it writes the local operation log.
                messageBoxService.Show("取消成功", "消息提示");
                IsShowing = false;

                if (Evt_Close != null)
                {
                    Evt_Close();
                }

                // The log entry names the room and seat that SeatService finds for this seat id.
                // The order id must parse as an int here.
                var roomAndSeat = SeatService.GetRoomAndSeat(str_SeatID);
                OperationLogService.Add(new OperationlogModel()
                {
                    OperatorId = OperationLogService.GetLoginStuffId(),//操作员编号
                    OrderId = int.Parse(str_OrderID),//订单编号
                    Type = "qxdd",	//类型(点菜：DC,清台：QT等，具体如下）
                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),//操作时间
                    ComeFrom = "pc",//来自哪（wx微信，app手机，pc:电脑)
                    Content = $"{roomAndSeat.Item1}{roomAndSeat.Item2} 取消订单了，取消原因：{RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText}",//操作内容
                    AuthorizerId = 0,//授权人ID，一般为管理人员
                });

                return true;
            }
        }

        /// <summary>
        /// Runs after the login window grants permission. It resends with seat, reason and order id
        /// to the endpoint chosen by b_IsTakeAway, and hides the window only when "result" reads
        /// "True" (a JSON true prints that way). It neither raises Evt_Close nor writes the
        /// operation log.
        /// </summary>
        void RefreshDatas()
        {
            string strUrl = string.Empty;
            if (b_IsTakeAway)
            {
                strUrl = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            }
            else
            {
                strUrl = UrlPathInfo.Instance.ScreenMainOnCancelOrderClick;
            }
            string strParam = string.Format("seat_id={0}&cancel_reason={1}&order_id={2}", str_SeatID, RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText, str_OrderID);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(strUrl, strParam);
            string msg = jResult["msg"].ToString();
            string result = jResult["result"].ToString();

            if (result == "True")
            {
                IsShowing = false;
            }
        }

        bool CancelOrderRefund()
        {
            // Example: TabPageIndex 2 gives refund_type=card, and TabPageIndex 0 gives
            // refund_type=cash.
            string strParam = string.Format("order_id={0}&refund_type={1}&cancel_reason={2}", str_OrderID, (RequestCancelReasonType)(int_TabPageIndex == 0 ? 0 : 1), RespondOrderInfoCancelReasonDTOViewModel.CancelOrderText);

            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnOrderRefundPriceClick, strParam);

            string msg = string.Empty;
            if (!SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                msg = string.Format(@"取消退款失败：{0}", msg);
                messageBoxService.Show(msg);

                return false;
            }

            return true;
        }

        void GetCancelReasonLogs()
        {
            // Asks for the recent reasons of seat orders and maps them into the hall-reason view
            // model. A failed check leaves the previous list in place.
            string strParam = string.Format("order_type={0}", RequestLogType.c_seat_order);
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleGetNearnestCancelReason, strParam);

            RespondHallOrderInfoCancelReasonDTO respondCancelReasonDTO;

            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jResult, out respondCancelReasonDTO))
            {
                DtoAndViewModelMapper.MapDTOToViewModel(RespondHallOrderInfoCancelReasonDTOViewModel, respondCancelReasonDTO);
            }
        }

        void GetMemberInfo()
        {
            string strParam = string.Format("member_id={0}", str_MemberID);
            JObject jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberOnGetMemberInfoClick, strParam);

            RespondMemberInfoDTO result;

            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jResult, out result))
            {
                DtoAndViewModelMapper.MapDTOToViewModel(RespondMemberInfoDTOViewModel, result);

                // The member flag is true only when the mapped member info has a non-empty Sid,
                // and any failed lookup sets it to false.
                b_IsMember = RespondMemberInfoDTOViewModel != null && !string.IsNullOrEmpty(RespondMemberInfoDTOViewModel.MemberInfo.Sid);
            }
            else
                b_IsMember = false;
        }

        /// <summary>
        /// Order matters here. The fields are set first because GetMemberInfo reads str_MemberID
        /// and the cancel paths read the others. ReLoadUI follows the member lookup, and IsShowing
        /// comes last so the window opens with loaded data.
        /// </summary>
        public void ShowWindow(string seatID, bool isMember, double earnest, string memberID, string orderID, bool isTakeAway = false)
        {
            b_IsTakeAway = isTakeAway;
            str_OrderID = orderID;
            b_IsMember = isMember;
            str_MemberID = memberID;
            str_SeatID = seatID;

            GetMemberInfo();
            GetCancelReasonLogs();

            ReLoadUI();

            IsShowing = true;
        }

        private UserLoginViewModel userLoginViewModel;
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set
            {
                // A new login view model is assigned for each permission challenge, and
                // SetProperty notifies the view so it can bind to the new instance.
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }

    }

}
