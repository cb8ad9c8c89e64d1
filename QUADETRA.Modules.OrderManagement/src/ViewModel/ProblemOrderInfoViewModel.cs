/*
 * Settles one problem payment item shown in a pop-up window. ShowWindow stores the item in
 * _problemDeal, picks a panel from its Platform string and starts loading either order details or
 * a local member recharge record. Seat, snack and takeaway details arrive in async callbacks.
 * These map the response into the panel's view model, then run either CallCheckout for scan
 * payments or MemberPayAffairs for member payments, based on the _fromMemberCheckout flag that
 * ShowWindow set before loading. Recharges go through LoadMemRechargeInfo, which queries the pay
 * platform and re-submits a paid recharge with RechargeSubmit. Settling updates local pay records
 * and publishes OrderMgtMsgNotifyEvent with true.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.Hall.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using DtoMapDtoModel;
using ClientService = LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    public class ProblemOrderInfoViewModel : PopWindowViewModelBase
    {
        /// <summary>
        /// Set by ShowWindow only for the client_member_pay platform; the three detail callbacks
        /// read it to choose MemberPayAffairs over CallCheckout, so it must be set before the async
        /// load starts.
        /// </summary>
        private bool _fromMemberCheckout = false;       //来自会员扣款
        /// <summary>
        /// The PlatformId of a client_member_pay item and 0 for every other item; the callbacks and
        /// MemberCheckoutRefund skip the member path unless it is above zero.
        /// </summary>
        private int _memberCheckoutOrderId = 0;         //会员扣款的订单id

        #region 变量

        /// <summary>
        /// These three URLs are set together by the loader of the chosen order kind (seat, snack or
        /// takeaway) and handed on by CallCheckout in the PassDealNeedCheckout message; they keep
        /// the values of the last loaded order until another order is loaded.
        /// </summary>
        private string _checkoutUrl;
        private string _pageInitUrl;
        private string _privilegeUrl;

        //显示服务器响应出错的错误信息
        private string strUserVoice = string.Empty;

        private string strUseCoupon = string.Empty;

        private string _priviageInfo;

        public string PriviageInfo
        {
            get { return _priviageInfo; }
            set { SetProperty(ref _priviageInfo, value); }
        }

        private string _memberInfo;

        public string MemberInfo
        {
            get { return _memberInfo; }
            set { SetProperty(ref _memberInfo, value); }
        }

        private string _youhuiquanInfo;

        public string YouHuiQuanInfo
        {
            get { return _youhuiquanInfo; }
            set { SetProperty(ref _youhuiquanInfo, value); }
        }

        /// <summary>
        /// Status text for the outcome of the platform query or refund; ShowWindow clears it, and
        /// CallCheckout, MemberPayAffairs, MemberPointPayQueryAndRefund and MemberCheckoutRefund
        /// write it.
        /// </summary>
        private string _openPlatformStatus;

        public string OpenPlatformStatus
        {
            get { return _openPlatformStatus; }
            set { SetProperty(ref _openPlatformStatus, value); }
        }
        

        private RespondOrderInformationByHallDTOViewModel _respondOrderInformationByHallDTOViewModel;

        public RespondOrderInformationByHallDTOViewModel RespondOrderInformationByHallDTOViewModel
        {
            get { return _respondOrderInformationByHallDTOViewModel; }
            set
            {
                // Raises the change only when the reference differs, unlike the plain setters
                // further down, which raise it on every assignment.
                if (_respondOrderInformationByHallDTOViewModel != value)
                {
                    _respondOrderInformationByHallDTOViewModel = value;
                    RaisePropertyChanged(() => RespondOrderInformationByHallDTOViewModel);
                }
            }
        }


        private ProblemMemModel _problemMemModel;

        public ProblemMemModel ProblemMemModel
        {
            get { return _problemMemModel; }
            set
            {
                if (_problemMemModel != value)
                {
                    _problemMemModel = value;
                    RaisePropertyChanged(() => ProblemMemModel);
                }
            }
        }

        /// <summary>
        /// True only while the loaded recharge record's ChargeOk is not 1; RechargeSubmit sets it
        /// to false after a successful submit, so the same recharge is not offered again.
        /// </summary>
        private bool rechargeButtonsEnabled;

        public bool RechargeButtonsEnabled
        {
            get { return rechargeButtonsEnabled; }
            set
            {
                rechargeButtonsEnabled = value;
                RaisePropertyChangedEvent("RechargeButtonsEnabled");
            }
        }

        private RespondCheckOutDTOViewModel _respondCheckOutDTOViewModel;

        public RespondCheckOutDTOViewModel RespondCheckOutDTOViewModel
        {
            get
            {
                return _respondCheckOutDTOViewModel;
            }
            set
            {
                _respondCheckOutDTOViewModel = value;
                RaisePropertyChangedEvent("RespondCheckOutDTOViewModel");
            }
        }

        private double _finalprice;

        public double FinalPrice
        {
            get
            {
                return _finalprice;
            }
            set
            {
                _finalprice = value;
                RaisePropertyChangedEvent("FinalPrice");
            }
        }

        private RespondPrivilegeDTO _RespondPrivilegeDTO;

        public RespondPrivilegeDTO RespondPrivilegeDTO
        {
            get
            {
                return _RespondPrivilegeDTO;
            }
            set
            {
                _RespondPrivilegeDTO = value;
                RaisePropertyChangedEvent("RespondPrivilegeDTO");
            }
        }
        /// <summary>
        /// Filled only by RequestSnackCallback, as the sum of the snack order's PayInfo values.
        /// </summary>
        private string _userPayMoney;

        public string UserPayMoney
        {
            get
            {
                return _userPayMoney;
            }
            set
            {
                _userPayMoney = value;
                RaisePropertyChangedEvent("UserPayMoney");
            }
        }

        /// <summary>
        /// Rebuilt by RefreshCoupon from the snack order's discount list.
        /// </summary>
        private string _userCouponMoney;

        public string UserCouponMoney
        {
            get
            {
                return _userCouponMoney;
            }
            set
            {
                _userCouponMoney = value;
                RaisePropertyChangedEvent("UserCouponMoney");
            }
        }
        /// <summary>
        /// Holds the snack order's creation time, set in RequestSnackCallback.
        /// </summary>
        private string showCheckValue;
        public string ShowCheckValue
        {
            get { return showCheckValue; }
            set
            {
                showCheckValue = value;
                RaisePropertyChangedEvent("ShowCheckValue");
            }
        }

        private Visibility _showRollBackButton;
        public Visibility ShowRollBackButton
        {
            get
            {
                return _showRollBackButton;
            }
            set
            {
                _showRollBackButton = value;
                RaisePropertyChangedEvent("ShowRollBackButton");
            }
        }


        /// <summary>
        /// The four Show*Info panels are exclusive: each Load*Info method makes its own panel
        /// Visible and collapses the other three.
        /// </summary>
        private Visibility _showHallOrderInfo = Visibility.Collapsed;

        public Visibility ShowHallOrderInfo
        {
            get { return _showHallOrderInfo; }
            set
            {
                _showHallOrderInfo = value;
                RaisePropertyChangedEvent("ShowHallOrderInfo");
            }
        }

        private Visibility _showSnackOrderInfo = Visibility.Collapsed;

        public Visibility ShowSnackOrderInfo
        {
            get { return _showSnackOrderInfo; }
            set
            {
                _showSnackOrderInfo = value;
                RaisePropertyChangedEvent("ShowSnackOrderInfo");
            }
        }

        private Visibility _showMemRechargeInfo = Visibility.Collapsed;

        public Visibility ShowMemRechargeInfo
        {
            get
            {
                return _showMemRechargeInfo;
            }
            set
            {
                _showMemRechargeInfo = value;
                RaisePropertyChangedEvent("ShowMemRechargeInfo");
            }
        }

        private Visibility _showTakeawayOrderInfo = Visibility.Collapsed;

        public Visibility ShowTakeawayOrderInfo
        {
            get { return _showTakeawayOrderInfo; }
            set
            {
                _showTakeawayOrderInfo = value;
                RaisePropertyChangedEvent("ShowTakeawayOrderInfo");
            }
        }

        /// <summary>
        /// Check state of the WeChat query button; the command clears it when the client is offline
        /// and again when its background query finishes.
        /// </summary>
        private bool weixinBtnCheck = false;
        public bool WeixinBtnCheck
        {
            get
            {
                return weixinBtnCheck;
            }
            set
            {
                weixinBtnCheck = value;
                RaisePropertyChangedEvent("WeixinBtnCheck");
            }
        }

        private bool aliBtnCheck = false;
        public bool AliBtnCheck
        {
            get
            {
                return aliBtnCheck;
            }
            set
            {
                aliBtnCheck = value;
                RaisePropertyChangedEvent("AliBtnCheck");
            }
        }

        /// <summary>
        /// Overlay shown while a payment query runs. The commands show it, their background work
        /// hides it, and RechargeSubmit also hides it on each of its returns.
        /// </summary>
        private Visibility _backOpacityVisible2 = Visibility.Collapsed;

        public Visibility BlackOpacityVisible2
        {
            get
            {
                return _backOpacityVisible2;
            }
            set
            {
                SetProperty(ref _backOpacityVisible2, value);
            }
        }

        public ICommand WeixinCheckOutCommand { get; set; }

        /// <summary>
        /// Made visible by LoadMemRechargeInfo only when the item's Payment is yee_wx_micro.
        /// </summary>
        private Visibility _weixinBtnVisible = Visibility.Collapsed;
        /// <summary>
        /// 微信按钮可见性
        /// </summary>
        public Visibility WeixinBtnVisible
        {
            get { return _weixinBtnVisible; }
            set { _weixinBtnVisible = value; }
        }

        /// <summary>
        /// Made visible by LoadMemRechargeInfo only when the item's Payment is ali_pay_micro.
        /// </summary>
        private Visibility _aliBtnVisible = Visibility.Collapsed;
        /// <summary>
        /// 支付宝按钮可见性
        /// </summary>
        public Visibility AliBtnVisible
        {
            get { return _aliBtnVisible; }
            set { _aliBtnVisible = value; }
        }

        public ICommand AliCheckoutCommand { get; set; }


        /// <summary>
        /// Prism event aggregator from the importing constructor; used to publish
        /// OrderMgtMsgNotifyEvent and the PassDealNeedCheckout WpfClientMessageEvent.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// The problem item currently shown. ShowWindow sets it; the commands, CallCheckout,
        /// MemberPayAffairs and both pay-status queries read it, so none of them may run before
        /// ShowWindow.
        /// </summary>
        private RespondProblemDealItem _problemDeal;
        #endregion

        #region 属性



        

        /// <summary>
        /// 外卖订单详情
        /// </summary>
        public RespondOrderInformationByTakeAwayDTOViewModel RespondOrderInformationByTakeAwayDTOViewModel { get; set; }

        /// <summary>
        /// 小吃订单详情
        /// </summary>
        public RespondOrderInfomationByKcDTOViewModel RespondOrderInfomationByKcDTOViewModel { get; set; }



        #endregion

        #region 构造函数
        /// <summary>
        /// MEF builds the view model through this constructor and supplies the event aggregator;
        /// both payment commands are created here.
        /// </summary>
        [ImportingConstructor]
        public ProblemOrderInfoViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            // Re-checks the current recharge item. After the online check it shows the overlay and
            // runs LoadMemRechargeInfo through Observable.Start on a background scheduler, so the
            // command returns at once. When offline, only the check flag is cleared, so the button
            // springs back without a query.
            WeixinCheckOutCommand = new RelayCommand(() =>
            {
                if (!IsOnline())
                {
                    WeixinBtnCheck = false;
                    return;
                }
                BlackOpacityVisible2 = Visibility.Visible;
                Message = "查询支付状态……";
                // The overlay and check-flag resets after LoadMemRechargeInfo run only if that
                // call returns normally.
                Observable.Start(() =>
                {
                    LoadMemRechargeInfo(_problemDeal);
                    BlackOpacityVisible2 = Visibility.Collapsed;
                    WeixinBtnCheck = false;
                });
            });

            // Same flow as WeixinCheckOutCommand, but it resets AliBtnCheck instead.
            AliCheckoutCommand = new RelayCommand(CustomId =>
            {
                if (!IsOnline())
                {
                    AliBtnCheck = false;
                    return;
                }
                BlackOpacityVisible2 = Visibility.Visible;
                Message = "查询支付状态……";
                Observable.Start(() =>
                {
                    LoadMemRechargeInfo(_problemDeal);
                    BlackOpacityVisible2 = Visibility.Collapsed;
                    AliBtnCheck = false;
                });
            });
        }

        /// <summary>
        /// Uses the cached SystemValue.IsOnline flag. Only when the flag is false does it ping
        /// Other/keepOnline synchronously and store the response's result field back into the flag.
        /// If the flag is still false, it shows a network message and returns false.
        /// </summary>
        private bool IsOnline()
        {
            if (!SystemValue.IsOnline)
            {
                string url = $"{UrlPathInfo.Instance.UrlBasePath}{"Other/keepOnline"}";
                var jarr = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(url);
                SystemValue.IsOnline = (bool) jarr["result"];
                if (!SystemValue.IsOnline)
                {
                    new MessageBoxService().Show("网络好像不通，请稍后再试");
                }
            }
            return SystemValue.IsOnline;
        }
        #endregion

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="chargeAmount"></param>
        /// <param name="rechargeType"></param>
        /// <param name="custom_id"></param>
        private void RechargeSubmit(double chargeAmount, string rechargeType, string custom_id,int memberRechargeRecordId=0,bool isReplaceCharge=true)
        {
            // Re-reads the local recharge record by memberRechargeRecordId before submitting, so
            // this method never submits a record whose ChargeOk is 1. For such a record it resets
            // both check flags and the overlay and shows an "already recharged" message instead.
            ProblemMemModel = ClientService.PayRecordsService.GetMemChargeModel(memberRechargeRecordId);
            if (ProblemMemModel != null)
            {
                RechargeButtonsEnabled = ProblemMemModel.ChargeOk != 1;
                if (ProblemMemModel.ChargeOk == 1)
                {
                    WeixinBtnCheck = false;
                    AliBtnCheck = false;
                    BlackOpacityVisible2 = Visibility.Collapsed;
                    ClientService.HttpBaseHelper.Instance.ShowMessage("该异常交易已完成充值!", "提示");
                    return;
                }
            }
            // Without a local record there is nothing to submit; only the overlay is hidden.
            if (ProblemMemModel == null)
            {
                BlackOpacityVisible2 = Visibility.Collapsed;
                return;
            }
            string url = "";
            string jsonData = "";
            // The request uses the record's own id as PlatformId and the operator from
            // SystemValue.UserId. int.Parse throws if UserId is not numeric, before anything is
            // sent. RechargeAmountValue uses the current culture's text form of chargeAmount.
            RequestRechargeSubmitDTO mdl = new RequestRechargeSubmitDTO
            {
                CustomId = custom_id,
                DeviceSid = ConfigManager.Instance.Config.GUID,
                From = "csharp",
                MemberId = ProblemMemModel.MemberId.ToString(),
                PayType = rechargeType,
                PlatformId = memberRechargeRecordId,
                RechargeAmountValue = chargeAmount.ToString(),
                StaffId = int.Parse(SystemValue.UserId)
            };
            jsonData = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(mdl);
            url = UrlPathInfo.Instance.ScreenMemberRechargeClick;
            // Synchronous request: this method blocks until the server answers.
            JObject resultObj = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(url, jsonData);
            MemberInfoModel resultData;
            string jsonResultStr;
            // Success below is judged by whether resultData came back non-null, not by the
            // returned flag r.
            bool r = JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult
                (resultObj, out resultData, out jsonResultStr);
            //充值单
            string message = "";
            // message becomes the payment name stored as ReplaceType: 微信 (WeChat) for wxpay, 支付宝
            // (Alipay) for alipay, and empty for any other type, such as the Platform string that
            // LoadMemRechargeInfo passes when Payment matches neither.
            switch (rechargeType)
            {
                case "wxpay":
                    message = "微信";
                    break;
                case "alipay":
                    message = "支付宝";
                    break;

            }
            if (resultData != null)
            {
                // On success the local record is marked charged and gets the replace flag, type
                // and local time. The client_scan_recharge pay record is set to success, and the
                // buttons are disabled so this window cannot resubmit the same recharge.
                ProblemMemModel.ChargeOk = 1;
                ProblemMemModel.IsReplaceCharge = isReplaceCharge ? 1 : 0;
                ProblemMemModel.ReplaceType = message;
                ProblemMemModel.ReplaceTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The pay record is keyed by ProblemMemModel.PlatformId, read from the loaded
                // record, not by the memberRechargeRecordId argument.
                ClientService.PayRecordsService.UpdatePayRecordStatus("client_scan_recharge", ProblemMemModel.PlatformId, "success");
                ClientService.PayRecordsService.UpdateChargeModel(ProblemMemModel);
                RechargeButtonsEnabled = false;
            }
            BlackOpacityVisible2 = Visibility.Collapsed;
        }
        
        #region 查询

        /// <summary>
        /// Entry point for one item. For example, client_member_pay with PlatformId 42 sets
        /// _fromMemberCheckout and _memberCheckoutOrderId to 42, asks OrderService for the order
        /// type and loads the seat, snack or takeaway panel. An unknown platform or order type
        /// loads nothing but still shows the window. A null Platform throws on Equals.
        /// </summary>
        public void ShowWindow(RespondProblemDealItem problemDeal)
        {
            // Reset on each call so that flags left by a previous member-pay item cannot steer the
            // async callbacks of the new item.
            _fromMemberCheckout = false;
            _memberCheckoutOrderId = 0;
            this._problemDeal = problemDeal;
            OpenPlatformStatus = "";
            //显示对应面板
            if (problemDeal.Platform.Equals("client_scan_seat"))
            {
                LoadSeatHallInfo(problemDeal);
            }
            else if (problemDeal.Platform.Equals("client_scan_snack"))
            {
                LoadSnackHallInfo(problemDeal);
            }
            else if (problemDeal.Platform.Equals("client_scan_takeaway"))
            {
                LoadTakeawayInfo(problemDeal);
            }
            else if (problemDeal.Platform.Equals("client_member_pay"))
            {
                _fromMemberCheckout = true;
                _memberCheckoutOrderId = problemDeal.PlatformId;
                //查看订单类型
                var result = OrderService.GetCOrderType(problemDeal.PlatformId);
                switch (result)
                {
                    case "c_seat_order":
                        LoadSeatHallInfo(problemDeal);
                        break;
                    case "c_snack":
                        LoadSnackHallInfo(problemDeal);
                        break;
                    case "c_takeaway":
                        LoadTakeawayInfo(problemDeal);
                        break;
                }
            }
            else if (problemDeal.Platform.Equals("client_scan_recharge"))
            {
                // LoadMemRechargeInfo collapses these panels as well. Here it runs synchronously,
                // including its blocking platform query.
                ShowHallOrderInfo = Visibility.Collapsed;
                ShowTakeawayOrderInfo = Visibility.Collapsed;

                LoadMemRechargeInfo(problemDeal);
            }
            // Set once the loaders have started; seat, snack and takeaway details still arrive
            // later through their async callbacks.
            IsShowing = true;
        }

        /// <summary>
        /// Settles a member payment for orderid. It finds the last client_member_pay pay code in
        /// error. For point_pay it refunds points; otherwise it queries the payment status and
        /// refunds only when MemberPayStatusQuery reports the member was charged. If there is no
        /// error record, nothing happens and no event is published.
        /// </summary>
        private void MemberPayAffairs(string orderid)
        {
            if (string.IsNullOrEmpty(orderid)) return;
            //从支付记录中找出支付号
            string payCode = ClientService.PayRecordsService.GetLastPayRecordVcode("client_member_pay",orderid, "error");
            
            if (!string.IsNullOrEmpty(payCode))
            {
                string errorInfo = "";
                try
                {
                    //检查是否存在退会员扣款
                    if (_problemDeal!=null&&_problemDeal.Payment == "point_pay")
                    {
                        MemberPointPayQueryAndRefund(payCode);
                        // Published after the point refund whatever its outcome, since the early
                        // return skips the publish at the end of the try.
                        _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
                        return;
                    }
                    // isOK is true for the statuses PAY_SUCCESS and REFUND_ERROR, where the
                    // member's money was taken and not given back, so a refund is attempted.
                    bool isOK = MemberPayStatusQuery(payCode, orderid, out errorInfo);
                    if (isOK)
                    {
                        //退款操作
                        bool isRollBackOK = MemberPayRefund(payCode);
                        if (isRollBackOK)
                        {
                            // Only a successful refund moves the error record to success; a failed
                            // refund leaves it in error, so a later ShowWindow finds the same pay
                            // code again.
                            ClientService.PayRecordsService.UpdatePayRecordByVcode("client_member_pay", payCode, "success");
                            OpenPlatformStatus = "退会员款成功";
                            ClientService.HttpBaseHelper.Instance.ShowMessage("已退会员款!", "提示");
                        }
                        else
                        {
                            OpenPlatformStatus = "退会员款失败";
                        }
                        // The outcome is logged with the order id and pay code whether the refund
                        // succeeded or failed.
                        SysLogsManager.Instance.AddLogs($"orderid:{orderid}, vcode：{payCode} 会员退款{(isRollBackOK ? "成功" : "失败")}");
                    }
                    else
                    {
                        // errorInfo is set when the query response could not be read or gave an
                        // unknown status. In that case the local "error" record is left unchanged,
                        // so the order can be queried again later.
                        if (errorInfo.Length > 0)
                        {
                            OpenPlatformStatus = "查询失败";
                        }
                        else
                        {
                            // Reached for PAY, PAY_ERROR, REFUND and REFUND_SUCCESS, for a
                            // response without Data, and for a pay code the server reports as
                            // missing. The record ends as cancel, overwriting the success that the
                            // query wrote for the listed statuses.
                            OpenPlatformStatus = "订单不需要退会员款";
                            ClientService.PayRecordsService.UpdatePayRecordByVcode("client_member_pay", payCode, "cancel");
                        }
                    }

                    // Published for every outcome of the balance path; it is skipped only when an
                    // exception is thrown before this line.
                    _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
                }
                catch (Exception ex)
                {
                    // Any exception is logged; OpenPlatformStatus keeps whatever value it held at
                    // the point of the throw.
                    SysLogsManager.Instance.AddLogs("会员扣款查询/退款" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 会员扣款退款查询
        /// </summary>
        /// <param name="payCode"></param>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        private bool MemberPayStatusQuery(string payCode,string orderid,out string errorInfo)
        {
            // Queries the member pay flow by device GUID and pay code, with parameters in
            // query-string form, and maps its Status to true or false. errorInfo is set only for
            // an unknown status or a parse failure, so the caller can tell "query failed" from
            // "nothing to refund".
            errorInfo = "";
            string param = $"device_sid={ConfigManager.Instance.Config.GUID}&pay_code={payCode}";
            JObject ret = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPayQuery, param);
            MemberPayData resultObj;
            bool rtIsOK = false;
            try
            {
                resultObj = JsonConvert.DeserializeObject<MemberPayData>(ret.ToString());

                // A response without Data returns false with errorInfo empty, which
                // MemberPayAffairs treats as nothing to refund.
                if (resultObj != null && resultObj.Data != null)
                {
                    switch (resultObj.Data.Status)
                    {
                        //流水状态: PAY:支付中 ;PAY_SUCCESS:支付成功 ;PAY_ERROR:支付失败;REFUND:退款中 ;REFUND_SUCCESS:退款成功 ;REFUND_ERROR:退款失败
                        case "PAY_SUCCESS":
                            rtIsOK = true;
                            break;
                        case "REFUND_ERROR":
                            rtIsOK = true;
                            break;
                        case "PAY":
                        case "PAY_ERROR":
                        case "REFUND":
                        case "REFUND_SUCCESS":
                            rtIsOK = false;
                            // These statuses need no refund, so the local record is set to success
                            // here; MemberPayAffairs later overwrites it with cancel because
                            // errorInfo stays empty.
                            ClientService.PayRecordsService.UpdatePayRecordByVcode("client_member_pay", payCode, "success");
                            break;
                        default:
                            rtIsOK = false;
                            errorInfo = "未知状态";
                            break;
                    }

                }
                return rtIsOK;
            }
            catch (Exception e)
            {
                // A response saying the pay code does not exist (支付单号不存在) is treated as nothing to
                // refund, so errorInfo is left empty.
                if (ret.ToString().Contains("支付单号不存在"))
                {
                    return false;
                }
                errorInfo = e.Message;
                return false;
            }
        }
        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="payCode"></param>
        /// <returns></returns>
        private bool MemberPayRefund(string payCode)
        {
            // Asks the server to refund the member payment for this pay code on this device and
            // reports only whether the server's result field was true.
            string param = $"device_sid={ConfigManager.Instance.Config.GUID}&pay_code={payCode}";
            JObject ret = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPayRefund, param);
            try
            {
                bool rtIsOK = false;
                // The result is read as text: True or true parse to true; any other text, or a
                // parse failure, gives false. A missing field throws on ToString, and the catch
                // then also gives false.
                bool.TryParse(ret["result"].ToString(), out rtIsOK);
                return rtIsOK;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool MemberPointPayQueryAndRefund(string payCode)
        {
            // Makes two synchronous calls: a point-pay query keyed only by pay code, then, if that
            // result is true, the refund with the operator id. Only a successful refund marks the
            // record success and returns true. Each failure logs the raw response and sets its own
            // status text.
            string retval = "";
            string param = $"pay_code={payCode}";
            JObject ret = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPointPayQuery, param);
            bool IspointOk = false;
            try
            {
                if ((bool)ret["result"])
                {
                    //正式退积分
                    param = $"pay_code={payCode}&staff_id={ SystemValue.OperatorUserId}";
                    ret = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberPointPayRefund, param);
                    if ((bool)ret["result"])
                    {
                        IspointOk = true;
                        ClientService.PayRecordsService.UpdatePayRecordByVcode("client_member_pay", payCode, "success");
                        OpenPlatformStatus = "退积分成功";
                    }
                    else
                    {
                        IspointOk = false;
                        SysLogsManager.Instance.AddLogs(ret.ToString());
                        OpenPlatformStatus = "退积分失败";
                    }
                }
                else
                {
                    SysLogsManager.Instance.AddLogs(ret.ToString());
                    OpenPlatformStatus = "退积分查询失败";
                }
                return IspointOk;
            }
            catch (Exception e)
            {
                SysLogsManager.Instance.AddLogs(e);
                if (ret.ToString().Contains("支付单号不存在"))
                {
                    return false;
                }
                retval = e.Message;
                return false;
            }
        }

        private void LoadSeatHallInfo(RespondProblemDealItem problemDeal)
        {
            // Shows the seat panel, starts a fresh view model and sets the three seat checkout
            // URLs before the async detail load, so the URLs are ready when the callback reaches
            // CallCheckout.
            ShowHallOrderInfo = Visibility.Visible;
            ShowTakeawayOrderInfo = Visibility.Collapsed;
            ShowSnackOrderInfo = Visibility.Collapsed;
            ShowMemRechargeInfo = Visibility.Collapsed;
            RespondOrderInformationByHallDTOViewModel = new RespondOrderInformationByHallDTOViewModel();

            _checkoutUrl = UrlPathInfo.Instance.ScreenCheckoutOnCheckoutClick;
            _pageInitUrl = $"{UrlPathInfo.Instance.UrlBasePath}{"ScreenCheckout/init"}";
            _privilegeUrl = UrlPathInfo.Instance.ScreenCheckoutPrivilege;
            LoadHallOrderInformation(problemDeal.PlatformId);
        }

        private void LoadSnackHallInfo(RespondProblemDealItem problemDeal)
        {
            ShowHallOrderInfo = Visibility.Collapsed;
            ShowTakeawayOrderInfo = Visibility.Collapsed;
            ShowSnackOrderInfo = Visibility.Visible;
            ShowMemRechargeInfo = Visibility.Collapsed;
            // Same order of steps as the seat loader; snack orders use KcCheckout endpoints built
            // from the base path.
            RespondOrderInfomationByKcDTOViewModel = new RespondOrderInfomationByKcDTOViewModel();
            _checkoutUrl = $"{UrlPathInfo.Instance.UrlBasePath}{"KcCheckout/onCheckoutClick"}";
            _pageInitUrl = $"{UrlPathInfo.Instance.UrlBasePath}{"KcCheckout/init"}";
            _privilegeUrl = $"{UrlPathInfo.Instance.UrlBasePath}{"KcCheckout/privilege"}";
            LoadSnackInformation(problemDeal.PlatformId);
        }

        private void LoadTakeawayInfo(RespondProblemDealItem problemDeal)
        {
            ShowHallOrderInfo = Visibility.Collapsed;
            ShowTakeawayOrderInfo = Visibility.Visible;
            ShowSnackOrderInfo = Visibility.Collapsed;
            ShowMemRechargeInfo = Visibility.Collapsed;

            // Same order of steps again, with the takeaway checkout endpoints.
            RespondOrderInformationByTakeAwayDTOViewModel = new RespondOrderInformationByTakeAwayDTOViewModel();
            _checkoutUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            _pageInitUrl = $"{UrlPathInfo.Instance.UrlBasePath}{"ScreenTakeawayCheckout/init"}";
            _privilegeUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutPrivilege;
            LoadTakeawayOrderInformation(problemDeal.PlatformId);
        }

        private void LoadMemRechargeInfo(RespondProblemDealItem problemDeal)
        {
            
            // Shows the recharge panel and reloads the local record by PlatformId. Unless the
            // record is already charged, it asks the pay platform for the status, and on success
            // re-submits the recharge through RechargeSubmit. It is called from ShowWindow and
            // from both commands.
            ShowHallOrderInfo = Visibility.Collapsed;
            ShowTakeawayOrderInfo = Visibility.Collapsed;
            ShowSnackOrderInfo = Visibility.Collapsed;
            ShowMemRechargeInfo = Visibility.Visible;
            ProblemMemModel = ClientService.PayRecordsService.GetMemChargeModel(problemDeal.PlatformId);
            if (ProblemMemModel != null)
            {
                RechargeButtonsEnabled = ProblemMemModel.ChargeOk != 1;

                // Only the button matching the item's Payment is shown, so a yee_wx_micro item
                // offers the WeChat re-check and an ali_pay_micro item the Alipay one.
                WeixinBtnVisible = problemDeal.Payment.Equals("yee_wx_micro") ? Visibility.Visible : Visibility.Collapsed;
                AliBtnVisible = problemDeal.Payment.Equals("ali_pay_micro") ? Visibility.Visible : Visibility.Collapsed;
                // A charged record stops here, before any platform query; a missing record still
                // goes on to the query.
                if (ProblemMemModel.ChargeOk == 1)
                {
                    return;
                }
            }
            //查询平台
            WxOrAliPayModel reObj = problemDeal.Payment.Equals("ali_pay_micro") ? SearchAliPayStatus(_problemDeal.PlatformId) : SearchWxPayStatus(_problemDeal.PlatformId);
            if (reObj == null || reObj.Data == null)
            {
                ClientService.HttpBaseHelper.Instance.ShowMessage("查询失败!", "提示");
                return;
            }
            //可以充即表示没有充过，即便已经充过也只保留一笔记录，已支付成功的
            if (reObj.Data.Status != null)
            {
                // success is compared case-sensitively, while fail and paying are compared
                // lower-cased; any other value is shown verbatim in the message, and a null Status
                // shows nothing.
                if (reObj.Data.Status.Equals("success"))
                {
                    string p = problemDeal.Platform;
                    if (problemDeal.Payment.Equals("yee_wx_micro"))
                    {
                        p = "wxpay";
                    }
                    else if (problemDeal.Payment.Equals("ali_pay_micro"))
                    {
                        p = "alipay";
                    }

                    //微信自助充值和退单
                    RechargeSubmit((double)problemDeal.TotalFee, p, "",problemDeal.PlatformId,false);
                }
                else if (reObj.Data.Status.ToLower() == "fail")
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage("支付失败!", "提示");
                }
                else if (reObj.Data.Status.ToLower() == "paying")
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage("等待支付中……!", "提示");
                }
                else
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage("支付失败，状态: " + reObj.Data.Status, "提示");
                }
            }
        }
        
        /// <summary>
        /// 结台/退单
        /// </summary>
        private void CallCheckout()
        {
            // Runs in the background. It queries WeChat when Payment contains yee_wx and Alipay
            // when it contains ali_pay; any other Payment leaves reObj null and falls into the
            // retry branch. On success, OrderService decides whether the order still needs
            // checkout.
            Observable.Start(() =>
            {
                WxOrAliPayModel reObj = null;
                if (_problemDeal.Payment.Contains("yee_wx"))
                {
                    reObj = SearchWxPayStatus(_problemDeal.PlatformId);//微信
                }
                else if (_problemDeal.Payment.Contains("ali_pay"))
                {
                    reObj = SearchAliPayStatus(_problemDeal.PlatformId);//支付宝
                }

                if (reObj != null && reObj.Data != null && reObj.Data.Status != null && reObj.Data.Status.Equals("success"))
                {
                    //假定是会员没有开启免密支付
                    //但有坑，<1> 防止有些会员开启免密支付，这时扫码支付还会出现这种状况；<2>要是有人恶意使用会员卡支付回滚
                    bool isCheckOut = OrderService.IsCOrderCheckedOut(_problemDeal.PlatformId);
                    // For an order not yet checked out, the PassDealNeedCheckout message carries
                    // the item and the three URLs set by the loader, so a subscriber can run the
                    // checkout flow.
                    if (!isCheckOut)
                    {
                        //调用结算流程
                        var checkoutEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                        var checkoutArg = new WpfClientMessageEventArg("PassDealNeedCheckout");
                        checkoutArg.MessageData.from = 1;
                        checkoutArg.MessageData.dealObj = _problemDeal;
                        checkoutArg.MessageData.CheckoutUrl = _checkoutUrl;
                        checkoutArg.MessageData.PageInitUrl = _pageInitUrl;
                        checkoutArg.MessageData.PrivilegeUrl = _privilegeUrl;
                        checkoutEvent.Publish(checkoutArg);
                    }
                    else
                    {
                        // The order is already checked out, so checkout is not run again; only the
                        // local pay record is closed as success.
                        ClientService.PayRecordsService.UpdatePayRecordStatus(_problemDeal.Platform, _problemDeal.PlatformId, "success");
                        _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
                    }


                    OpenPlatformStatus = "交易成功";
                }
                else
                {
                    OpenPlatformStatus = "未完成或异常,5分钟后重试";
                    // reObj is appended to the log text, so a null result logs only the prefix.
                    SysLogsManager.Instance.AddLogs("异常交易订单查询出问题：" + reObj);
                }

            });
        }







        /// <summary>
        /// 加载小吃信息
        /// </summary>
        /// <param name="orderID"></param>
        private void LoadSnackInformation(int orderID)
        {
            // Asynchronous: RequestSnackCallback receives the response, so this returns before the
            // panel is filled.
            string param = $"order_id={orderID}";
            ClientService.HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.KcDetail, param,
                RequestSnackCallback);
        }

        private void RequestSnackCallback(JObject resultObj)
        {
            RespondOrderInfomationByKcDTO resultData;
            bool r = JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult
                (resultObj, out resultData);

            if (r)
            {
                // Nothing happens unless the response parses and carries goods; the DTO is then
                // mapped into the view model that LoadSnackHallInfo created.
                if (resultData == null || resultData.COrderGoods == null)
                {
                    return;
                }
                double tmpPay = 0;

                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInfomationByKcDTOViewModel, resultData);
                // Sums the PayInfo entries as the paid amount; for example, PayValue 12.5 and 7.5
                // give UserPayMoney 20. Double.Parse uses the current culture and throws on a
                // non-numeric value.
                foreach (var pay in RespondOrderInfomationByKcDTOViewModel.COrderInfo.PayInfo)
                {
                    tmpPay += Double.Parse(pay.PayValue);
                }
                UserPayMoney = tmpPay.ToString();
                //促销
                RefreshCoupon();
                if (RespondOrderInfomationByKcDTOViewModel != null)
                {
                    // After the creation time is shown and the rollback button hidden, member-pay
                    // items go to MemberPayAffairs and others to CallCheckout, as in the other two
                    // callbacks.
                    ShowCheckValue = RespondOrderInfomationByKcDTOViewModel.COrderInfo.Created;
                    ShowRollBackButton = Visibility.Collapsed;
                    if (_fromMemberCheckout)
                    {
                        if (_memberCheckoutOrderId > 0)
                        {
                            MemberPayAffairs(_memberCheckoutOrderId.ToString());
                        }
                    }
                    else
                    {
                        CallCheckout();
                    }
                }
            }
        }

        private void RefreshCoupon()
        {
            // Rebuilds the discount text from scratch. Each entry appends its type, its value and
            // a space, so entries A/5 and B/3 give "A5 B3 " with a trailing space. A missing order
            // or discount list leaves the text empty.
            UserCouponMoney = string.Empty;
            if (RespondOrderInfomationByKcDTOViewModel != null && RespondOrderInfomationByKcDTOViewModel.COrderInfo != null&&RespondOrderInfomationByKcDTOViewModel.COrderInfo.DisCountInfo!=null)
            {
                foreach (var it in RespondOrderInfomationByKcDTOViewModel.COrderInfo.DisCountInfo)
                {
                    UserCouponMoney += $"{it.DisCountType}{it.DisCountValue} ";
                }
            }
        }

        private void MemberCheckoutRefund()
        {
            // Refunds through CheckoutService.MemberPayBack using the last error pay code for
            // _memberCheckoutOrderId. It sets the status text from the result and publishes the
            // notify event; when the id is not positive, nothing happens.
            if (_memberCheckoutOrderId>0)
            {
                var payCode =
                    ClientService.PayRecordsService.GetLastPayRecordVcode("client_member_pay",
                        _memberCheckoutOrderId.ToString(), "error");
                string retdata;
                bool ret= CheckoutService.MemberPayBack(payCode, out retdata);
                if (ret)
                {
                    OpenPlatformStatus = "退款成功";
                }
                else
                {
                    OpenPlatformStatus = "退款失败";
                }
                _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
            }
        }
        /// <summary>
        /// 加载订单详情
        /// </summary>
        /// <param name="orderID"></param>
        private void LoadHallOrderInformation(int orderID)
        {
            // Asynchronous, like the snack load; LoadInformationCallback handles the response.
            string param = $"id={orderID}";
            ClientService.HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnSeatOrderViewClick, param, LoadInformationCallback);
        }

        private void LoadInformationCallback(JObject resultJobj)
        {
            RespondOrderInformationByHallDTO resultData;
            bool r = JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult
                (resultJobj, out resultData);

            if (r)
            {
                if (resultData == null || resultData.COrderGoods == null)
                {
                    return;
                }
                // Computes each line's SubTotal as price × quantity before mapping; for example,
                // price 12.5 and GoodsNum 2 give 25. A line whose price or count fails to parse
                // keeps its SubTotal.
                resultData.COrderGoods.ToList().ForEach(tmp =>
                {
                    double price;
                    double quantity;
                    if (Double.TryParse(tmp.COrderGoodItems.Price, out price) && Double.TryParse(tmp.COrderGoodItems.GoodsNum, out quantity))
                    {
                        tmp.CGood.SubTotal = price * quantity;
                    }
                });
                // Labels each line: given away (赠菜) wins over deleted (退菜), and anything else is
                // an added dish (加菜).
                resultData.COrderGoods.ToList().ForEach(it => it.OperationType = it.COrderGoodItems.IsGive ? "赠菜" : it.COrderGoodItems.Is_Delete ? "退菜" : "加菜");
                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByHallDTOViewModel, resultData);
                // Member-pay items go to MemberPayAffairs for the refund check; all others have
                // their scan payment checked through CallCheckout.
                if (_fromMemberCheckout)
                {
                    if (_memberCheckoutOrderId > 0)
                    {
                        MemberPayAffairs(_memberCheckoutOrderId.ToString());
                    }
                }
                else
                {
                    CallCheckout();
                }
            }
        }
        /// <summary>
        /// 加载外卖详情
        /// </summary>
        /// <param name="orderID"></param>
        private void LoadTakeawayOrderInformation(int orderID)
        {
            string param = $"id={orderID}";
            ClientService.HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnTakeawayOrderViewClick, param, RequestCallback);
        }

        private void RequestCallback(JObject resultObj)
        {
            RespondOrderInformationByTakeAwayDTO resultData;
            bool r = JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult
                (resultObj, out resultData);
            if (r)
            {
                if (resultData == null || resultData.COrderGoods == null)
                {
                    return;
                }
                foreach (var t in resultData.COrderGoods)
                {
                    t.CGoods.SubTotal = (Convert.ToDouble(t.COrderGoodsItems.GoodsNum) * Convert.ToDouble(t.COrderGoodsItems.Price)).ToString("F2");
                }
                
                DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByTakeAwayDTOViewModel, resultData);
                if (_fromMemberCheckout)
                {
                    if (_memberCheckoutOrderId > 0)
                    {
                        MemberPayAffairs(_memberCheckoutOrderId.ToString());
                    }
                }
                else
                {
                    CallCheckout();
                }
            }
        }
        #endregion

        #region 支付状态查询

        private WxOrAliPayModel SearchWxPayStatus(int platformId)
        {
            // Sends the current item's Platform with the given id to the CApiPay WeChat query
            // endpoint and converts the raw response into WxOrAliPayModel; callers null-check Data
            // and Status.
            string url = $"{UrlPathInfo.Instance.UrlBasePath}{"CApiPay/yeeWXQueryOrderByPlatform"}";
            string jsonData = $"platform={_problemDeal.Platform}&platform_id={platformId}";
            JObject resjobj = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(url, jsonData);
            return JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<WxOrAliPayModel>(resjobj.ToString()); ;
        }

        private WxOrAliPayModel SearchAliPayStatus(int platformId)
        {
            // Same as SearchWxPayStatus but with the Alipay query endpoint.
            string url = $"{UrlPathInfo.Instance.UrlBasePath}{"CApiPay/aliPayQueryOrderByPlatform"}";
            string jsonData = $"platform={_problemDeal.Platform}&platform_id={platformId}";
            JObject resjobj = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(url, jsonData);
            return JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<WxOrAliPayModel>(resjobj.ToString()); ;
        }
        #endregion
    }

}
