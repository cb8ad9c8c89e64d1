/*
 * Runs a member recharge paid with a scanned authCode through WeiXin or alipay. NetPay starts a
 * one-second countdown timer and a background task. That task inserts a local recharge record,
 * asks the cloud endpoint to charge the code, and polls the order status while the charge is
 * unconfirmed. The countdown in _waitTime is shared with the polling loops, which ask the cashier
 * on the UI thread whether to keep waiting each time it runs out. After a confirmed charge,
 * RechargeSubmit credits the member on the server and updates the local payment records. NetPay's
 * completion callback then publishes events that report the outcome and close the window.
 */
namespace WpfClient.Modules.Member.ViewModel
{
    using Microsoft.Practices.Prism.Events;
    using System.ComponentModel.Composition;
    using LorveZo.WpfClient.Business;
    using LorveZo.Tool.Common;
    using LorveZo.Tool.DataTool;
    using System;
    using LorveZo.Service.Core.Dto;
    using LorveZo.Service.Core;
    using LorveZo.Service.Core.Helpers;
    using System.Windows.Threading;
    using LorveZo.Service.Core.Enums;
    using WpfClient.Modules.Member.Events;
    using LorveZo.WpfClient.Transport.ClientService;
    using LorveZo.Tool.Config;
    using System.Reactive;
    using System.Reactive.Linq;
    using LorveZo.DataTransportObject.Hall.Hall;
    using LorveZo.SqlServiceHelper.Model;
    using System.Windows;
    using WpfClient.Modules.CommonWindow.View;
    using LorveZo.SqlServiceHelper.Services;
    using Microsoft.Practices.ServiceLocation;
    using LorveZo.Tool.TraceManager;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.DataTransportObject.UrlPath;

    /// <summary>
    /// MEF export with NonShared policy, so every import gets a fresh instance with its own
    /// countdown, timer and pay state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RechargeWinViewModel : ScViewModelBase
    {

        /// <summary>
        /// Seconds left in the current wait. The timer thread writes it, and the polling loops read
        /// it and reset it to 16. The timer never lowers it below 1, and a value of 1 or less means
        /// the wait has run out.
        /// </summary>
        private int _waitTime = 0;
        IEventAggregator _eventAggregator;
        PayLogic _payLogic = null;

        /// <summary>
        /// Selects the WeiXin charge path in NetPay and the wxpay pay type for RechargeSubmit;
        /// false selects the alipay path and type.
        /// </summary>
        public bool IsWeiXinPay { get; set; }

        public int MemberId { get; set; }
        public string MemberSid { get; set; }

        public string MemberName { get; set; }

        /// <summary>
        /// Optional staff id as text. When it is empty, the current admin's Staff_id is used;
        /// otherwise it goes through int.Parse, which throws on non-numeric text.
        /// </summary>
        public string StaffId { get; set; }

        public string PayTypeName { get; set; }

        private string _rechargeValue;

        /// <summary>
        /// Amount as entered text. It is parsed with decimal.Parse for records and display, and
        /// sent unchanged as total_fee and RechargeAmountValue. A leading '-' marks a deduction in
        /// RechargeSubmit's failure wording.
        /// </summary>
        public string RechargeValue
        {
            get { return _rechargeValue; }
            set
            {
                if (_rechargeValue != value)
                {
                    _rechargeValue = value;
                    RaisePropertyChangedEvent("RechargeValue");
                }
            }
        }

        [ImportingConstructor]
        public RechargeWinViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _payLogic = new PayLogic();
            // Starts cleared so the first NetPay call passes its busy guard.
            this.IsShowWaiting = false;
            this.serviceLocator = serviceLocator;

            _eventAggregator = eventAggregator;

        }


        /// <summary>
        /// Countdown subscription created by NetPay and disposed by NetPay's completion callback or
        /// by Close.
        /// </summary>
        System.IDisposable timer;
        /// <summary>
        /// 支付宝，微信快捷支付
        /// </summary>
        public void NetPay(string authCode)
        {
            // Busy guard: a scan that arrives while a payment is in progress is ignored, so it
            // cannot start a second charge or a second timer.
            if (IsShowWaiting) return;
            this.IsShowWaiting = true;
            // A 16-second window: the timer lowers it once per second and stops at 1, so after 15
            // ticks the polling loops treat the wait as expired.
            _waitTime = 16;
            timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(A =>
            {
                if (this.IsShowWaiting)
                {
                    if (_waitTime > 1)
                    {
                        _waitTime = _waitTime - 1;
                    }
                    // The message is refreshed on every tick, so once the count bottoms out it
                    // keeps showing 1 until the cashier chooses to continue.
                    this.Message = string.Format("正在支付中，请稍等{0}秒", _waitTime);
                }
            });
            MemberRechargeRecordDto memberRechargeRecordDto = null;
            
            // The first lambda runs as a background task and may block on HTTP calls and on the
            // confirmation dialog; the second receives its returned result to finish up.
            AsyncInvokingHelper.Instance.AsyncTaskCall<BaseDto<RechargeSuccessWinViewModel>>(() =>
            {
                BaseDto<RechargeSuccessWinViewModel> result = new BaseDto<RechargeSuccessWinViewModel>();
                result.IsSuccess = false;


                // The local record is written before any charge so that its Id can serve as
                // platform_id for the charge and status queries.
                memberRechargeRecordDto = _payLogic.InsertMemberRechargeRecord(new MemberRechargeRecordDto()
                {
                    Member_id = this.MemberId,
                    Staff_id = string.IsNullOrEmpty(StaffId) ? UserManager.Instance.Adminers.Staff_id : int.Parse(StaffId),
                    Pay_type = PayType.wxpay.ToString(),
                    Is_done = 0,
                    Custom_id = 0,
                    Value = decimal.Parse(RechargeValue),
                    Created = (int)LorveZo.Service.Core.Helpers.Util.ConvertDateTimeInt(DateTime.Now),

                });
                // Without a local record, no charge is requested and the else branch reports the
                // insert failure.
                if (memberRechargeRecordDto != null)
                {
                    BaseDto<bool> _baseDto = null;
                    if (IsWeiXinPay)
                    {
                        _baseDto = RequestWeixinPay(memberRechargeRecordDto, authCode);
                    }
                    else
                    {
                        _baseDto = RequestApliPay(memberRechargeRecordDto, authCode);
                    }
                    string vcode = "";
                    // Only a saved record (Id > 0) gets an exception pay entry. It is written with
                    // Charge_ok 0 whatever the charge outcome. On a successful submit,
                    // RechargeSubmit passes the same vcode to UpdatePaymentScanRecordStatus with
                    // 1.
                    if (memberRechargeRecordDto.Id > 0)
                    {
                        // Looks up the payment record for this platform and record Id; if none is
                        // found, vcode stays empty.
                        PaymentRecordDto paymentRecordDto = _payLogic.GetPaymentRecord("client_scan_recharge", memberRechargeRecordDto.Id);
                        if (paymentRecordDto != null)
                        {

                            vcode = paymentRecordDto.Vcode;
                        }
                        //添加异常充值记录 
                        _payLogic.InsertExceptionPayRecord(new PaymentAliwxRechargeDto()
                        {
                            Member_id = this.MemberId,
                            Member_sid = this.MemberSid,
                            Exception_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            Recharge_amount = decimal.Parse(this.RechargeValue),
                            Cashier_id = int.Parse(UserManager.Instance.User.User_id),
                            Vcode = vcode,
                            Charge_ok = 0,
                            Is_replace_charge = 0,
                            Replace_type = "",
                            Replace_time = "",
                            Platform_id = memberRechargeRecordDto.Id,

                        });

                    }
                    // Only a confirmed charge goes on to credit the member. Otherwise the charge
                    // path's message becomes the result message and IsSuccess stays false.
                    if (_baseDto.Result)//支付成功
                    {
                        // The pay type follows IsWeiXinPay, and custom_id is fixed at "0" for
                        // scanned payments.
                        result = RechargeSubmit(IsWeiXinPay ? PayType.wxpay.ToString() : PayType.alipay.ToString(), "0", memberRechargeRecordDto.Id, MemberName, vcode);


                    }
                    else
                    {
                        result.IsSuccess = false;
                        result.Message = _baseDto.Message;
                    }



                }
                else
                {
                    result.Message = "充值时添加本地充值记录失败";
                }
                return result;
            }, (BaseDto<RechargeSuccessWinViewModel> result) =>
                {
                    // Stops the countdown and resets _waitTime to 0 before reporting, so a later
                    // NetPay starts from a clean state.
                    this.IsShowWaiting = false;
                    if (timer != null)
                    {
                        timer.Dispose();
                    }
                    _waitTime = 0;

                    if (result.IsSuccess)
                    {
                    }
                    else
                    {
                        // Failures are both shown to the cashier and logged; success shows nothing
                        // here and relies on the events below.
                        this.ShowMessageBox(result.Message, "提示");

                        LogHelper.Instance.LogError("支付失败：" + result.Message);
                    }
                    // Both events fire on success and on failure. MemberRechargeEvent carries only
                    // the flag. CloseMemberRechargeWinEvent, on the shared aggregator, carries the
                    // success-window model, which RechargeSubmit sets to null when the server
                    // credit fails.
                    _eventAggregator.GetEvent<Events.MemberRechargeEvent>().Publish(result.IsSuccess);
                    EventAggregatorRepository.Instance.EventAggregator.GetEvent<CloseMemberRechargeWinEvent>().Publish(result.Result);

                });
        }

        /// <summary>
        /// Charges authCode synchronously through the cloud endpoint. If the first reply is not a
        /// success, it keeps polling the order status until the status is success or the cashier
        /// stops waiting. It blocks its thread the whole time and is called from NetPay's
        /// background task.
        /// </summary>
        private BaseDto<bool> RequestWeixinPay(MemberRechargeRecordDto memberRechargeRecordDto, string authCode)
        {
            BaseDto<bool> baseDto = new BaseDto<bool>();

            string requestUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/yeeWXMicroPay");

            // Form-style parameters: authCode is escaped, the local record Id becomes platform_id,
            // and RechargeValue is sent as typed, e.g. platform_id=42&total_fee=100.
            string requestParam = string.Format("auth_code={0}&platform={1}&platform_id={2}&total_fee={3}", Uri.EscapeDataString(authCode), "client_scan_recharge", memberRechargeRecordDto.Id, this.RechargeValue);

            var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, requestParam, 0);
            LogHelper.Instance.LogSysInfo("云端支付返回结果：" + jobj.ToString());

            // A true result means the charge was confirmed at once and no polling is needed.
            if ((bool)jobj["result"] == true)
            {
                baseDto.Result = true;
            }
            else
            {
                LogHelper.Instance.LogError("微信支付云端返回错误");
                baseDto.Result = false;
                string msg = jobj["msg"].ToString();
                // An invalid or expired authorization code cannot succeed later, so the method
                // returns without polling, with a message asking for a new payment.
                if (!string.IsNullOrEmpty(msg) && (msg.Contains("授权码错误") || msg.Contains("授权码已过期")))
                {
                    baseDto.Message = "微信支付失败，请重新支付！\r\n失败原因：" + msg;
                    return baseDto;
                }
                // Polls until the order query reports success or the cashier declines to wait;
                // each pass sends the next query right away.
                while (true)
                {
                    // Once the shared countdown reaches 1, the cashier is asked whether to keep
                    // waiting. Continuing resets the count to 16 so the timer counts down again.
                    // Declining marks the payment record 'error' and ends the loop with Result
                    // false.
                    if (this._waitTime <= 1)
                    {
                        if (memberRechargeRecordDto != null)
                        {
                            bool isWaitting = false;
                            // Invoke blocks this background thread until the modal dialog closes,
                            // so isWaitting is set before it is read.
                            this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                            {
                                AlertWin alertWin = serviceLocator.GetInstance<AlertWin>();
                                alertWin.Messenger = "等待超时，是否继续等待？";
                                bool isContinue = alertWin.ShowDialog().Value;
                                if (isContinue)
                                {
                                    isWaitting = true;
                                    _waitTime = 16;
                                }
                                else
                                {
                                    _payLogic.UpdatePaymentRecordStatus(memberRechargeRecordDto.Id, "error");
                                }
                            }));
                            if (!isWaitting)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    var jResult = SearchWxPayStatus(memberRechargeRecordDto.Id.ToString());
                    // Only a Data.Status of "success" ends the loop as paid. Any other answer
                    // stores the first reply's msg as the failure message and polls again.
                    if (jResult.Data != null && jResult.Data.Status != null
                        && (jResult.Data.Status).Equals("success"))
                    {
                        baseDto.Result = true;
                        baseDto.Message = string.Empty;
                        break;
                    }
                    baseDto.Message = string.Format("微信支付失败:{0}", msg);
                    LogHelper.Instance.LogError("(查询云端记录)微信支付失败原因：" + msg + "\r\n"
                        + jResult.Msg);
                }

            }

            return baseDto;
        }

        /// <summary>
        /// Same charge-then-poll flow as RequestWeixinPay against the ali endpoints. It does not
        /// log the raw reply, and it uses a fixed invalid-code message.
        /// </summary>
        private BaseDto<bool> RequestApliPay(MemberRechargeRecordDto memberRechargeRecordDto, string authCode)
        {
            BaseDto<bool> baseDto = new BaseDto<bool>();
            string requestUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/aliMicroPay");

            string requestParam = string.Format("auth_code={0}&platform={1}&platform_id={2}&total_fee={3}", Uri.EscapeDataString(authCode), "client_scan_recharge", memberRechargeRecordDto.Id, this.RechargeValue);

            var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, requestParam, 0);
            if ((bool)jobj["result"] == true)
            {
                baseDto.Result = true;
            }
            else
            {
                baseDto.Result = false;
                string msg = jobj["msg"].ToString();
                // Either marker means the scanned code is unusable, so the method returns without
                // polling.
                if(msg.Contains("PAYMENT_AUTH_CODE_INVALID")||msg.Contains("40004"))
                {
                    baseDto.Message = string.Format("支付宝支付失败，请重新支付！\r\n失败原因：支付码无效！");
                    return baseDto;
                }
                while (true)
                {
                    // Same expiry prompt as the WeiXin loop: continuing resets the countdown to
                    // 16, and declining marks the record 'error'.
                    if (this._waitTime <= 1)
                    {
                        if (memberRechargeRecordDto != null)
                        {
                            bool isWaitting = false;
                            this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                            {
                                AlertWin alertWin = serviceLocator.GetInstance<AlertWin>();
                                alertWin.Messenger = "等待超时，是否继续等待？";
                                bool isContinue = alertWin.ShowDialog().Value;
                                if (isContinue)
                                {
                                    isWaitting = true;
                                    _waitTime = 16;
                                }
                                else
                                {
                                    _payLogic.UpdatePaymentRecordStatus(memberRechargeRecordDto.Id, "error");
                                }
                            }));
                            if (!isWaitting)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    var jResult = SearchAliPayStatus(memberRechargeRecordDto.Id.ToString());
                    if (jResult.Data != null && jResult.Data.Status != null
                        && (jResult.Data.Status).Equals("success"))
                    {
                        baseDto.Result = true;
                        baseDto.Message = string.Empty;
                        break;
                    }
                    else
                    {
                        baseDto.Message = string.Format("支付宝支付失败:{0}", msg);
                        LogHelper.Instance.LogError("(查询云端记录)支付宝支付失败原因：" + msg + "\r\n"
                            + jResult.Msg);
                    }
                }

            }
            return baseDto;
        }

        /// <summary>
        /// Sets Is_done to 1 on the caller's own object, then saves it on a background task with no
        /// completion callback.
        /// </summary>
        private void UpdateMemberRechargeRecord(MemberRechargeRecordDto memberRechargeRecordDto)
        {
            AsyncInvokingHelper.Instance.AsyncTaskCall(() =>
            {
                memberRechargeRecordDto.Is_done = 1;
                this._payLogic.UpdateMemberRechargeRecord(memberRechargeRecordDto);
            });
        }

        /// <summary>
        /// Queries the cloud order by platform and record Id, then re-serializes the JObject and
        /// parses it into WxOrAliPayModel. The WeiXin polling loop checks its Data.Status.
        /// </summary>
        private WxOrAliPayModel SearchWxPayStatus(string recordRechargeId)
        {
            string requestUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/yeeWXQueryOrderByPlatform");

            string requestParam = string.Format("platform={0}&platform_id={1}", "client_scan_recharge", recordRechargeId);

            var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, requestParam, 0);

            return LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance
                .ConvertToJson<WxOrAliPayModel>(jobj.ToString());
        }

        /// <summary>
        /// 查询云端充值状态
        /// </summary>
        /// <param name="recordRechargeId"></param>
        private WxOrAliPayModel SearchAliPayStatus(string recordRechargeId)
        {

            // Ali counterpart of SearchWxPayStatus: the same platform parameters sent to a
            // different endpoint, read by the alipay polling loop.
            string requestUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/aliPayQueryOrderByPlatform");

            string requestParam = string.Format("platform={0}&platform_id={1}", "client_scan_recharge", recordRechargeId);

            var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, requestParam, 0);

            return LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJson<WxOrAliPayModel>(jobj.ToString());
        }
        /// <param name="rechargeType">微信支付时值为：wxpay</param>
        public BaseDto<RechargeSuccessWinViewModel> RechargeSubmit(string rechargeType, string custom_id, int memberRechargeRecordId = 0, string memberName = "", string vcode = "")
        {
            // Credits or debits the member on the server, builds the success-window model, and
            // updates local payment records for online pay types. Exceptions outside those record
            // updates end with IsSuccess false.
            BaseDto<RechargeSuccessWinViewModel> baseDto = new BaseDto<RechargeSuccessWinViewModel>();
            try
            {
                string requestParam = "";
                // StaffId falls back to the current admin as in NetPay. PlatformId links the
                // server credit to the local recharge record and defaults to 0.
                RequestRechargeSubmitDTO requestRechargeSubmitDTO = new RequestRechargeSubmitDTO()
                {
                    CustomId = custom_id,
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    From = "csharp",
                    MemberId = this.MemberId.ToString(),
                    PayType = rechargeType,
                    PlatformId = memberRechargeRecordId,
                    RechargeAmountValue = this.RechargeValue,
                    StaffId = string.IsNullOrEmpty(StaffId) ? UserManager.Instance.Adminers.Staff_id : int.Parse(StaffId),

                };



                // Unlike the pay endpoints, this request sends the DTO as JSON text.
                requestParam = SingleJsonConvertHelper.Instance.ConvertToString<RequestRechargeSubmitDTO>(requestRechargeSubmitDTO);
                var requestUrl = UrlPathInfo.Instance.ScreenMemberRechargeClick;

                var jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(requestUrl, requestParam, 0);
                MemberInfoModel memberModel;
                string message;
                // The code below treats a null memberModel as a failed credit; message then
                // carries any server text for the log.
                var IsSuccessRechargeSubmit = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<MemberInfoModel>(jobj, out memberModel, out message);
                bool isGoldMedal = false;
                string payTypeName = "";

                // Maps the pay type to the success label. wxpay and alipay also set isGoldMedal,
                // which later triggers the local payment-record updates. Any other type gets an
                // empty label.
                switch (rechargeType)
                {
                    case "cash":
                        // A cash amount above 0 gets the top-up label; 0 or below, e.g. -50, gets
                        // the deduction label.
                        if (double.Parse(this.RechargeValue) > 0)
                        {
                            payTypeName = "现金充值成功";
                        }
                        else
                        {
                            payTypeName = "现金扣款成功";
                        }
                        break;
                    case "bank":
                        payTypeName = "银行卡充值成功";
                        break;
                    case "wxpay":
                        isGoldMedal = true;
                        payTypeName = "微信充值成功";
                        break;
                    case "alipay":
                        isGoldMedal = true;
                        payTypeName = "支付宝充值成功";
                        break;
                    default:
                        break;
                }

                if (memberModel == null)
                {

                    if (!string.IsNullOrEmpty(message))
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("会员充值失败：{0}", message));
                    }

                    // The connectivity check only picks the wording. With a connection the short
                    // message is used; without one, a network hint is added. The server text is
                    // logged but not shown.
                    bool result = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();

                    // The sign is checked on the text, so '-20' reads as a deduction while '20' or
                    // '0' reads as a recharge.
                    if (this.RechargeValue.StartsWith("-"))
                    {
                        message = result ? "扣款失败" : "扣款失败，当前网络不可用，请检测你的网络设置";
                    }
                    else
                    {
                        message = result ? "充值失败" : "充值失败，当前网络不可用，请检测你的网络设置";
                    }


                    baseDto.Message = message;
                    baseDto.Result = null;
                    baseDto.IsSuccess = false;
                    // For online pay types, the local payment record tied to this recharge is
                    // marked 'error'; a failed update is only logged.
                    if (rechargeType == "wxpay" || rechargeType == "alipay")
                    {
                        //更新本地记录
                        var isSuccess = _payLogic.UpdatePaymentRecordStatus(memberRechargeRecordId, "error");
                        if (!isSuccess)
                        {
                            SysLogsManager.Instance.AddError(string.Format("修改c_payment_record：vcode:{0}，platformId:{1}", vcode, memberRechargeRecordId), "会员充值修改c_payment_record表失败");

                        }
                    }




                }
                else
                {
                    // Amounts come from the server reply with two decimals, e.g. 100 becomes
                    // '100.00'. IsRecharge shows for a positive entered value and IsWithhod for a
                    // negative one; 0 hides both.
                    baseDto.Result = new RechargeSuccessWinViewModel()
                      {
                          TitleName = "会员：" + memberName,
                          PayTypeName = payTypeName,
                          RealGetValue = memberModel.CreditedAmount.ToString("F2"),
                          RechargeValue = memberModel.ActualAmount.ToString("F2"),
                          Balance = memberModel.AccountAmount.ToString("F2"),
                          CurrentPoint = memberModel.TotalPoint.ToString(),
                          IsRecharge = decimal.Parse(this.RechargeValue) > 0 ? Visibility.Visible : Visibility.Collapsed,
                          IsWithhod = decimal.Parse(this.RechargeValue) < 0 ? Visibility.Visible : Visibility.Collapsed,
                      };
                    baseDto.IsSuccess = true;
                    // Failures while updating local payment records are logged but do not undo
                    // IsSuccess, because the server credit has already been accepted.
                    try
                    {
                        if (isGoldMedal)
                        {
                            //更新本地记录
                            var isSuccess = _payLogic.UpdatePaymentRecordStatus(memberRechargeRecordId, "success");
                            if (!isSuccess)
                            {


                                SysLogsManager.Instance.AddError(string.Format("修改c_payment_record：vcode:{0}，platformId:{1}", vcode, memberRechargeRecordId), "会员充值修改c_payment_record表失败");

                            }
                        
                            // Marks the exception pay entry that NetPay wrote under this vcode
                            // with status 1.
                            isSuccess = _payLogic.UpdatePaymentScanRecordStatus(vcode, 1);
                            if (!isSuccess)
                            {
                                SysLogsManager.Instance.AddError(string.Format("修改c_payment_aliwx_recharge失败：vcode:{0}，platformId:{1}",vcode,memberRechargeRecordId), "会员充值修改c_payment_aliwx_recharge表失败");
                                
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                        SysLogsManager.Instance.AddError(string.Format("vcode:{0}，platformId:{1}", vcode, memberRechargeRecordId), "会员充值修改支付表失败");
                    }

                }

            }
            catch (Exception ex)
            {
                // Any other exception, such as RechargeValue or StaffId failing to parse, leaves
                // IsSuccess false with no Message set.
                LorveZo.Service.Core.LogHelper.Instance.LogError("会员充值错误", ex);
               
                baseDto.IsSuccess = false;
             
            }

            return baseDto;
        }

        /// <summary>
        /// Stops the countdown if the window closes before NetPay finishes; it does not stop the
        /// background task.
        /// </summary>
        public void Close()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }
    }
}
