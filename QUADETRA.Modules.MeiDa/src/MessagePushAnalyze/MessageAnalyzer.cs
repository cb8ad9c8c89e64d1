/*
 * Reads push messages in JSON, decodes the outer envelope and passes its Content string to a
 * handler chosen by the envelope's type code. A new order (type 1) is turned into a takeaway save
 * request and processed on a background thread. If the save succeeds, the order is announced by
 * speech, the customer is saved as a member, the order is confirmed and accepted when takeaway
 * orders need no check, and a list refresh is published. A cancellation (type 2) looks up the
 * linked takeaway order, posts a cancel request and refreshes the list. The event aggregator and
 * the MeidaFuncs singleton are set once in the constructor and shared by all handlers.
 */
namespace WpfClient.Modules.MeiDa.MessagePushAnalyze
{
    using Microsoft.Practices.Prism.Events;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Text;
    using LorveZo.SqlServiceHelper.Services;
    using WpfClient.Modules.MeiDa.MeidaInterfaces;
    using WpfClient.Modules.MeiDa.Models;
    using WpfClient.Modules.MeiDa.Models.Order;
    using LorveZo.DataTransportObject;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.Hall.TakeAway;
    using LorveZo.DataTransportObject.OrderManagementModel;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.Tool;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Transport.ClientService;
    using MiviDor.Speech;
    using DtoMapDtoModel;

    public class MessageAnalyzer
    {
        /// <summary>
        /// Used to publish RefreshMeituanOrderList and InvokePrintEvent, including from background
        /// threads.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Obtained from getSingletonInstance; used only to confirm a new order on the platform
        /// side before it is accepted locally.
        /// </summary>
        private MeidaFuncs meidaFunc;

        public MessageAnalyzer(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            meidaFunc = MeidaFuncs.getSingletonInstance();
        }

        /// <summary>
        /// 解析推送业务类型
        /// </summary>
        /// <param name="msg"></param>
        public void AnalyzeGeneralMessage(string msg, string taskId)
        {
            try
            {
                // The envelope's Content is itself a JSON string, and each handler deserializes it
                // again into its own model.
                PushBusiness pushBusiness = JsonConvert.DeserializeObject<PushBusiness>(msg);

                if (pushBusiness != null)
                {
                    // Type is compared as a string, so a numeric 1 in the JSON must arrive as "1"
                    // once converted; any other code falls to default and is ignored without a log
                    // entry.
                    switch (pushBusiness.Type)
                    {
                        // Only the new-order path receives taskId; it ends up as Task_id on the
                        // takeaway request.
                        case "1": AnalyzeNewOrderMsg(pushBusiness.Content, taskId); break;
                        case "2": AnalyzeOrderCancelMsg(pushBusiness.Content); break;
                        case "3": AnalyzeOrderRefundMsg(pushBusiness.Content); break;
                        case "4": AnalyzeOrderConfirmMsg(pushBusiness.Content); break;
                        case "5": AnalyzeOrderCompleteMsg(pushBusiness.Content); break;
                        case "6": AnalyzeOrderDeliverStateMsg(pushBusiness.Content); break;
                        case "7": AnalyzeShopStateMsg(pushBusiness.Content); break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions thrown on this thread land here; the order work started with
                // Observable.Start runs later on another thread and logs its own errors.
                SysLogsManager.Instance.AddError("美团消息解析异常: " + ex, "");
            }
        }

        /// <summary>
        /// 新订单消息解析
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeNewOrderMsg(string msg, string taskId)
        {
            MeidaOrder meidaOrder = JsonConvert.DeserializeObject<MeidaOrder>(msg);

            //已存在该订单号的待审核订单
            if (OrderService.ExistUncheckMeidaOrder(meidaOrder.OrderId))
            {
                if (ConfigManager.Instance.Config.IsDebugMode)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("已存在该订单号的待审核订单，订单号：{0}, 消息内容：{1}", meidaOrder.OrderId, msg));
                }
                return;
            }
            else
            {
                // Detail carries the dishes as a JSON array string, which is decoded here into
                // OrderFoods.
                meidaOrder.OrderFoods = JsonConvert.DeserializeObject<OrderFood[]>(meidaOrder.Detail).ToList<OrderFood>();
            }

            if (meidaOrder != null)
            {
                // The work is scheduled on another thread, so AnalyzeGeneralMessage returns before
                // the order is saved; failures inside surface in the Subscribe error handler at
                // the end.
                Observable.Start(() =>
                {
                    //转为Takeaway类型
                    List<OrderGoodDTO> orderGoodList = new List<OrderGoodDTO>();
                    foreach (OrderFood food in meidaOrder.OrderFoods)
                    {
                        bool hasKinds = false;
                        int appFoodCode = 0;

                        // KindsId is filled only when AppFoodCode parses as an int and local goods
                        // data has more than one kind for it. For example, "12" with three kinds
                        // sends SkuId, while "12" with one kind or a non-numeric "A1" sends "".
                        if (int.TryParse(food.AppFoodCode, out appFoodCode) && GoodsDataService.GetKindsByGoodsId(appFoodCode).Count > 1)
                        {
                            hasKinds = true;
                        }

                        // Quantity and Price become strings through ToString, so the current
                        // culture's number format applies; the fixed fields mark each line as a
                        // new, non-gift item.
                        OrderGoodDTO orderGood = new OrderGoodDTO
                        {
                            GoodsId = food.AppFoodCode,
                            KindsId = hasKinds ? food.SkuId : "",
                            Number = food.Quantity.ToString(),
                            Price = food.Price.ToString(),
                            Mark = food.FoodProperty,
                            IsGive = "0",
                            AlertPrice = "0",
                            RetailNumber = "0",
                            OrderId = "0",
                            Action = "ADD"
                        };
                        orderGoodList.Add(orderGood);
                    }

                    StringBuilder sb = new StringBuilder();
                    // The invoice note is appended after Caution in Mark; with HasInvoiced 1 and
                    // title "T" the suffix is "；需要发票； 发票抬头：T", and with no title only "；需要发票；".
                    if (meidaOrder.HasInvoiced == 1)
                    {
                        sb.Append("；需要发票；");
                        if (!string.IsNullOrEmpty(meidaOrder.InvoiceTitle))
                        {
                            sb.AppendFormat(" 发票抬头：{0}", meidaOrder.InvoiceTitle);
                        }
                    }

                    // Kept when the order carries no delivery time.
                    string onTime = "立即送达";
                    // DeliveryTime is Unix seconds counted from the UTC epoch and is shown as
                    // local time. Zero or less means deliver immediately.
                    if (meidaOrder.DeliveryTime > 0)
                    {
                        DateTime t = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        // For example, DeliveryTime 3600 gives 1970-01-01 01:00 UTC, which is
                        // converted to the machine's zone and formatted with the current culture.
                        onTime = t.AddSeconds(meidaOrder.DeliveryTime).ToLocalTime().ToString();
                    }

                    RequestTakeAwayInfoDTO requestTakeAwayInfoDTO = new RequestTakeAwayInfoDTO()
                    {
                        Goods = SingleJsonConvertHelper.Instance.ConvertToJsonString<List<OrderGoodDTO>>(orderGoodList),
                        Address = meidaOrder.RecipientAddress,
                        ContactName = meidaOrder.RecipientName,
                        ContactPhone = meidaOrder.RecipientPhone,
                        Mark = meidaOrder.Caution + sb.ToString(),
                        OnTime = onTime,
                        OrderStatus = (SystemValue.TakeawayNeedCheck ?? true) ? "0" : "2",
                        CancelReason = "",
                        ComeFrom = "meituan",
                        From = "meituan",
                        Task_id = taskId,

                        ThirdpartId = meidaOrder.OrderId.ToString(),
                        ThirdpartSerial = meidaOrder.DaySeq
                    };


                    RespondTakeAwayInfoDTO respondTakeAwayInfoDTO = new RespondTakeAwayInfoDTO();
                    RespondTakeAwayInfoDTOViewModel respondTakeAwayInfoDTOViewModel = new RespondTakeAwayInfoDTOViewModel();
                    bool isResultTrue = false;
                    string errmsg = null;

                    // Posts the request to the takeaway save endpoint and reports success through
                    // isResultTrue and the error text through errmsg; the returned view model
                    // supplies the local OrderId that AcceptOrder uses.
                    respondTakeAwayInfoDTOViewModel = requestTakeAwayInfoDTO.Excute<RequestTakeAwayInfoDTO, RespondTakeAwayInfoDTO, RespondTakeAwayInfoDTOViewModel>(requestTakeAwayInfoDTO, respondTakeAwayInfoDTO, UrlPathInfo.Instance.ScreenTakeawayOnSaveOrderGoodsClick, out isResultTrue, out errmsg);
                    if (!isResultTrue)
                    {
                        // Builds a comma-separated list of the goods ids for the log: ids 12 and
                        // 15 give ",12,15", and removing the first character leaves "12,15"; an
                        // empty list stays "".
                        string orderGoodsIds = "";
                        orderGoodList.ForEach(it => orderGoodsIds += string.Format(",{0}", it.GoodsId));
                        if (orderGoodsIds.Length > 0)
                        {
                            orderGoodsIds = orderGoodsIds.Remove(0, 1);
                        }
                        SysLogsManager.Instance.AddLogs(string.Format("美团订单接收异常：{0}, 该订单ERP菜品ID有：{1}, 消息内容：{2}", errmsg, orderGoodsIds, msg));
                    }
                    else
                    {
                        // Speech and the member save each run on their own background task without
                        // being awaited; exceptions in them do not reach the outer error handler.
                        Observable.Start(() =>
                        {
                            SpeechHandle.Speek("美团，有新订单");
                        });
                        Observable.Start(()=> {
                            MemberService.SaveThirdpartMember(requestTakeAwayInfoDTO);
                        });

                        try
                        {
                            if (!(SystemValue.TakeawayNeedCheck ?? true))
                            {
                                // Accepts locally only after the platform confirmation returns
                                // true; when it returns false, AcceptOrder is skipped and the
                                // order keeps status "2".
                                if (this.meidaFunc.OrderConfirm(meidaOrder.OrderId))
                                {
                                    this.AcceptOrder(respondTakeAwayInfoDTOViewModel.OrderId);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catching here means that a failed confirm or accept still lets the
                            // refresh below be published.
                            SysLogsManager.Instance.AddLogs("更改美团订单状态发生异常：" + ex.Message);
                        }

                        //通知刷新
                        _eventAggregator.GetEvent<RefreshMeituanOrderList>().Publish(true);
                    }
                }).Subscribe(_ => { }, ex => SysLogsManager.Instance.AddError("美团新订单处理异常: " + ex, ""));
            }
        }

        /// <summary>
        /// Marks the local takeaway order with ActiveArr "2" and asks for printing. On a good
        /// result it publishes InvokePrintEvent and returns true; otherwise it logs the message and
        /// returns false. The caller ignores the returned value.
        /// </summary>
        private bool AcceptOrder(string orderID)
        {
            RequestOrderInformationDTO request = new RequestOrderInformationDTO()
            {
                ActiveArr = "2",
                ID = orderID,
                IsPrint = 1
            };

            string requestJsonStr = SingleJsonConvertHelper.Instance.ConvertToString<RequestOrderInformationDTO>(request);
            // Synchronous HTTP call; it blocks the background thread that runs the new-order work
            // until the server answers.
            var jsonObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, requestJsonStr);

            string message;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jsonObject, out message))
            {
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                return true;
            }
            else
            {
                SysLogsManager.Instance.AddLogs(message);
                return false;
            }
        }

        /// <summary>
        /// 订单取消消息解析
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeOrderCancelMsg(string msg)
        {
            MeidaOrderCancel orderCancel = JsonConvert.DeserializeObject<MeidaOrderCancel>(msg);
            if (orderCancel != null)
            {
                //获取关联系统的外卖订单号
                string orderId = OrderService.GetTakeawayOrderId(orderCancel.OrderId);

                if (!string.IsNullOrEmpty(orderId))
                {
                    CancelOrderByTakeaway(orderId, orderCancel.Reason);

                    //刷新美团订单列表
                    _eventAggregator.GetEvent<RefreshMeituanOrderList>().Publish(true);
                }
            }
        }

        /// <summary>
        /// 客户端上传用户取消原因
        /// </summary>
        /// <param name="orderId">外卖订单号</param>
        /// <param name="cancelReasonStr">用户取消原因</param>
        private void CancelOrderByTakeaway(string orderId, string cancelReasonStr)
        {
            RequestTakeAwayOrderInfoCancelReasonDTO request = new RequestTakeAwayOrderInfoCancelReasonDTO();
            request.CancelReason = cancelReasonStr;
            request.OrderID = orderId;

            string requestJson = SingleJsonConvertHelper.Instance.ConvertToString<RequestTakeAwayOrderInfoCancelReasonDTO>(request);
            string url = string.Empty;
            // Snack-type users post to a different cancel endpoint; every other user type uses the
            // order console endpoint.
            bool IsKc = SystemValue.UserType == (int)enumUserType.Snack;
            if (IsKc)
            {
                url = UrlPathInfo.Instance.KcSnackCancel;
            }
            else
            {
                url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            }
            // The response is not read, so AnalyzeOrderCancelMsg publishes the refresh whatever
            // the server returned.
            HttpBaseHelper.Instance.GetRequestJObjectSync(url, requestJson);
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeOrderRefundMsg(string msg)
        {
            MeidaOrderRefund orderRefund = JsonConvert.DeserializeObject<MeidaOrderRefund>(msg);
        }

        /// <summary>
        /// 订单确认消息解析
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeOrderConfirmMsg(string msg)
        {
            MeidaOrder orderConfirm = JsonConvert.DeserializeObject<MeidaOrder>(msg);
        }

        /// <summary>
        /// 订单完成 
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeOrderCompleteMsg(string msg)
        {
            MeidaOrder orderComplete = JsonConvert.DeserializeObject<MeidaOrder>(msg);
        }

        /// <summary>
        /// 配送方式改变
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeOrderDeliverStateMsg(string msg)
        {
            MeidaShipping orderShipping = JsonConvert.DeserializeObject<MeidaShipping>(msg);
        }

        /// <summary>
        /// 门店开关店状态改变
        /// </summary>
        /// <param name="msg"></param>
        private void AnalyzeShopStateMsg(string msg)
        {
            MeidaPoiStatus shopStatus = JsonConvert.DeserializeObject<MeidaPoiStatus>(msg);
        }
    }
}
