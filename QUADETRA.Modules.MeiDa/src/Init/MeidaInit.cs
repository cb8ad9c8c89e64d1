/*
 * Handles order messages pushed from the server: it announces each order state change by speech
 * and starts the matching server actions. Init must be called after construction to subscribe.
 * Each push is deserialized, and for types other than 1 the task is reported as received before
 * handling and as finished after it. The handling runs on a background thread through
 * DealMeituanOrderState, which may cancel or check out the local order and then publishes a list
 * refresh. Third-party pay type ids are fetched once and cached in SystemValue.
 */
using Microsoft.Practices.Prism.Events;
using System;
using WpfClient.Modules.MeiDa.MeidaInterfaces;
using WpfClient.Modules.MeiDa.MessagePushAnalyze;
using WpfClient.Modules.MeiDa.Models;
using LorveZo.SqlServiceHelper.Services;
using System.Reactive.Linq;
using MiviDor.Speech;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.JsonConvertTool;
using MiviDor.XMPP;
using MeituanPushData = WpfClient.Modules.MeiDa.Models.MeituanPushData;

namespace WpfClient.Modules.MeiDa.Init {
    public class MeidaInit {
        private IEventAggregator _eventAggregator;
        private string _meidaToken;
        private MessageAnalyzer msgAnalyzer;
        private MeidaFuncs meidaFunc;

        /// <summary>
        /// 保存到本地的token
        /// </summary>
        public string MeidaToken {
            get {
                return _meidaToken;
            }

            // The field takes any value, but only a non-empty token is copied to
            // SystemValue.MeidaToken. Setting null or empty therefore leaves the global copy
            // unchanged.
            set {
                _meidaToken = value;
                if (!string.IsNullOrEmpty(_meidaToken)) {
                    SystemValue.MeidaToken = _meidaToken;
                }
            }
        }        
        public MeidaInit(IEventAggregator eventAggregator) {
            _eventAggregator = eventAggregator;
            msgAnalyzer = new MessageAnalyzer(eventAggregator);
        }
        /// <summary>
        /// 初始化订阅
        /// </summary>
        public void Init() {
            // 订阅推送消息，解析推送消息并分派
            _eventAggregator
                .GetEvent<PassMeidaMsgEvent>()
                .Subscribe(model => {
                // The true passed to Subscribe makes Prism keep a strong reference to this
                // handler, so it lives as long as the aggregator. A null payload is ignored.
                if (model == null) return;
                
                var pushMeituanMsg = model as XmppPushMessage;
                var pushContentStr = pushMeituanMsg.Custom_Content.Data.ToString();
                // The order data arrives as a JSON string inside Custom_Content.Data and is mapped
                // to MeituanPushData. A null result skips all handling.
                var pushData = JsonConvert.DeserializeObject<MeituanPushData>(pushContentStr);
                if (pushData != null) {
                    // 修改订单状态为收到服务端消息
                    if (!pushData.Type.Equals("1")) {
                        TaskService.AddTaskRequest(pushMeituanMsg.TaskId, 1);
                    }
                    // Speech, the server calls and the checkout request are synchronous. They are
                    // wrapped in an action so they do not block the thread that published the
                    // event.
                    Action speakAction = () => {
                        if (ConfigManager.Instance.Config.IsDebugMode) {
                            SysLogsManager.Instance.AddLogs("meituan_speak: 开始播报类型" + pushData.Type + ",OrderId:" + pushData.OrderId + ",taskId: " + pushMeituanMsg.TaskId);
                        }

                        DealMeituanOrderState(pushData);

                        // 修改订单状态为已完成处理
                        if (!pushData.Type.Equals("1")) {
                            TaskService.ResponseTaskToServer(pushMeituanMsg.TaskId);
                        }
                    };

                    // Rx runs the action right away on its default scheduler, which needs no
                    // subscriber. Exceptions inside the action do not reach this handler.
                    Observable.Start(speakAction);
                }
            }, true);

            // 订阅服务端请求任务
            _eventAggregator
                .GetEvent<DealMeidaTaskidEvent>()
                .Subscribe(model => {
            }, true);
        }

        /// <summary>
        /// 美团订单状态播报
        /// </summary>
        /// <param name="pushData"></param>
        private void DealMeituanOrderState(MeituanPushData pushData) {

            // Type must be numeric text, otherwise int.Parse throws. Only 1 to 5 lead to any
            // action.
            var messageType = int.Parse(pushData.Type);
            var speakText = "";
            switch (messageType) {

                case 1:
                    speakText = "美团有新订单";
                    break;
                case 2:
                    speakText = "美团订单被取消";
                    CancelOrder(pushData.OrderId, speakText);
                    break;
                case 3:
                    speakText = "美团订单退款成功";
                    break;
                case 4:
                    speakText = "接收美团订单成功";
                    break;
                case 5:
                    speakText = "有美团订单完成";
                    CheckoutThirdpartOrder(pushData.OrderId);
                    break;
            }
            // Any type outside 1 to 5 leaves speakText empty and returns here, with no speech and
            // no list refresh.
            if (string.IsNullOrEmpty(speakText)) return;
            SpeechHandle.Speek(speakText);
            _eventAggregator
                .GetEvent<RefreshMeituanOrderList>()
                .Publish(true);
        }

        /// <summary>
        /// 触发第三方订单自动结账
        /// </summary>
        /// <param name="server_order_id"></param>
        /// <param name="from">meituan meiduo ele eleme</param>
        private void CheckoutThirdpartOrder(string server_order_id, string from = "meituan") {

            // Stays 0 when from is neither eleme nor meituan; the request is still sent with
            // customPayId=0.
            int thirdpayid = 0;
            if (from.Equals("eleme")) {
                // 0 means not looked up yet, so the lookup by pay type name happens at most once
                // per value. A negative or zero result after the lookup means the pay type is
                // missing, and the checkout is dropped with a log entry.
                if (SystemValue.ElemePayTypeId == 0) {
                    SystemValue.ElemePayTypeId = PayTypeService.GetThirdpartPayTypeId("饿了么外卖");
                }
                if(SystemValue.ElemePayTypeId<=0){
                    SysLogsManager.Instance.AddLogs("后台缺乏饿了么外卖系统级结账方式，或者尚未同步到本地");
                    return;
                }
                from = "eleme";
                thirdpayid = SystemValue.ElemePayTypeId;
            }else if(from.Equals("meituan")){
                if (SystemValue.MeituanPayTypeId == 0) {
                    SystemValue.MeituanPayTypeId = PayTypeService.GetThirdpartPayTypeId("美团外卖");
                }
                if (SystemValue.MeituanPayTypeId <= 0) {
                    SysLogsManager.Instance.AddLogs("后台缺乏美团外卖系统级结账方式，或者尚未同步到本地");
                    return;
                }
                from = "meituan";
                thirdpayid = SystemValue.MeituanPayTypeId;
            }
            // A null result means no local order matches the server order id, and nothing is sent.
            var orderinfo = OrderService.GetCOrderIdAndPrice(server_order_id);
            if (orderinfo == null) return;
            // from cannot be null here because Equals above was already called on it, so only an
            // empty value stops the checkout.
            if (string.IsNullOrEmpty(from)) return;
            var url = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            // Builds a form body that pays the full total with the third-party pay type. For
            // example, order id 42, total 18.5 and pay id 7 start the body with
            // order_id=42&seat_id=&invoice=0&wipePrice=0&realPrice=18.5&customPayId=7.
            var newdata = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice={1}&customPayId={2}",
                                            orderinfo.Id,
                                            orderinfo.TotalPrice,
                                            thirdpayid);
            newdata += string.Format("&checkType=custom&privilegeBeans=&clearSeat=1", 
                                            thirdpayid, 
                                            orderinfo.TotalPrice
                                        );
            newdata += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F"
                                    );
            newdata += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}",
                                        from
                                        );
           // The response must contain a result that converts to bool. When it is false, the msg
           // text is shown to the user.
           var json = HttpBaseHelper.Instance.GetRequestJObjectSync(url, newdata);
            var result = json["result"];
            if(!((bool)result)){
                var message = json["msg"].ToString();
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + message, "提示");
            }
        }

        /// <summary>
        /// 取消订单-即商家自己拒绝订单
        /// </summary>
        /// <param name="serverCOrderId"></param>
        /// <param name="cancelReasonStr"></param>
        private void CancelOrder(string serverCOrderId, string cancelReasonStr) {

            // Maps the server order id to the local one for the meituan source. speakText is
            // passed in as the cancel reason.
            var orderID = OrderService.GetCOrderId(serverCOrderId, "meituan");
            var infoDTO = new RequestTakeAwayOrderInfoCancelReasonDTO();
            infoDTO.CancelReason = cancelReasonStr;
            infoDTO.OrderID = orderID;
            var result = SingleJsonConvertHelper.Instance.ConvertToString(infoDTO);
            var url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            var json = HttpBaseHelper.Instance.GetRequestJObjectSync(url, result);
        }

        // 已经废弃，由云端自动接单
        private bool AcceptOrder(string orderID) {
            // ActiveArr 2 with IsPrint 1 requests acceptance with printing. On success,
            // InvokePrintEvent is published so the print runs locally.
            var orderDTO = new RequestOrderInformationDTO();
            orderDTO.ActiveArr = "2";
            orderDTO.ID = orderID;
            orderDTO.IsPrint = 1;
            var result = SingleJsonConvertHelper.Instance.ConvertToString(orderDTO);
            var url = UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick;
            var receiveJsonObj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, result);
            string err = null;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(receiveJsonObj, out err)) {
                _eventAggregator
                        .GetEvent<InvokePrintEvent>()
                        .Publish(true);
                return true;
            }
            err = string.Format("接受订单失败，错误原因：{0}", err);
            SysLogsManager.Instance.AddError(err, "");
            return false;
        }
    }
}
