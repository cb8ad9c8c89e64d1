/*
 * Routes JSON push messages, arriving over XMPP or a socket, to handlers chosen by their action
 * string, and guards each task id against being handled twice. HandlePushMsg works under a shared
 * lock. It records the task id in WorkingTasks and reads the stored task state. It then hands the
 * meituan, ele and baidu order actions to handlers that finish on a background thread, handles
 * payment, system and delivery-status actions inline, or forwards the raw body to a server
 * endpoint whose reply returns through MessageCallback_WithPara. FinishTask is the common exit: it
 * can mark the task row done, releases the id and acknowledges the task. UI updates go out as
 * events on the static _eventAggregator, which must be assigned before messages arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using agsXMPP.protocol.client;
using System.Threading.Tasks;
using MiviDor.XMPP;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Common;
using Newtonsoft.Json;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.Tool.JsonConvertTool;
using Newtonsoft.Json.Linq;
using System.Reactive.Linq;

namespace MiviDor
{
    /// <summary>
    /// A process-wide instance is reached through Instance, but the constructor is public, so other
    /// instances can exist. WorkingTasks, _eventAggregator and the locks are static, so every
    /// instance shares them.
    /// </summary>
    public class PushMsgHandler
    {
        /// <summary>
        /// Shared by all instances and assigned from outside this class. HandlePushMsg drops a
        /// message while this is null, but the other methods here call it without a check.
        /// </summary>
        public static IEventAggregator _eventAggregator;

        /// <summary>
        /// Created lazily by the Instance getter under LockRoot.
        /// </summary>
        private static PushMsgHandler instance;
        /// <summary>
        /// Uses double-checked locking. The outer null test skips the lock once the instance
        /// exists, and the inner test stops two threads that both passed the outer test from each
        /// creating an instance.
        /// </summary>
        public static PushMsgHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (LockRoot)
                    {
                        if (instance == null)
                        {
                            instance = new PushMsgHandler();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Held for the whole synchronous part of HandlePushMsg, so messages are parsed and
        /// dispatched one at a time. Work handed to background actions or tasks runs after the lock
        /// is released and is not covered by it.
        /// </summary>
        public static readonly object lock_obj = new object();

        public PushMsgHandler()
        { }

        /// <summary>
        /// Callback for the order-state change requests sent from FengniaoMsgHandler. A true
        /// "result" refreshes the order list through an event. Anything else shows the server's
        /// "msg" text to the user.
        /// </summary>
        private void RequestCallbackStatus(JObject resultObj)
        {
            if ((bool)resultObj["result"])
            {
                //刷新订单管理列表
                _eventAggregator.GetEvent<FengNiaoRefreshOrderList>().Publish(true);
            }
            else
            {
                // Reached when "result" is false, so the server's message text is shown to the
                // user.
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
            }
        }

        /// <summary>
        /// 记录本地相关的蜂鸟任务
        /// </summary>
        public static List<string> WorkingTasks = new List<string>();

        /// <summary>
        /// 修改内存任务列表，成功返回true;
        /// </summary>
        /// <param name="isAdd"></param>
        public static bool UpdateMemoryTaskLists(string taskId, bool isAdd)
        {
            // A single lock covers the Contains check and the Add, so two threads cannot both add
            // the same id. Example: the first add of "t1" returns true, a second add returns
            // false, and removing "t1" returns true once and then false.
            lock (_lockChangeTasks)
            {
                if (isAdd)
                {
                    if (WorkingTasks.Contains(taskId))
                    {
                        return false;
                    }
                    else
                    {
                        WorkingTasks.Add(taskId);
                        return true;
                    }
                }
                else
                {
                    // List.Remove returns false when the id is not present, so releasing an id
                    // twice is harmless and reports false.
                    return WorkingTasks.Remove(taskId);
                }
            }
        }

        //用于消息提示
        private void MessageCallback_WithPara(Newtonsoft.Json.Linq.JObject result, object callbackPara)
        {
            // Handles the server's reply to a forwarded push message. The JSON result becomes a
            // list of actions: spoken text, a print request and a seat refresh. Any exception is
            // only logged, so FinishTask is skipped when something throws before it.
            try
            {
                List<VoiceData> voiceList;
                // If the result cannot be read as a VoiceData list, the method logs the raw JSON
                // and returns. The task is not finished on this path.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<List<VoiceData>>(result, out voiceList))
                {
                    SysLogsManager.Instance.AddLogs("【 SocketClient 】处理消息发生错误：\r\n" + result);
                    return;
                }
                // A non-empty TakeawayServerId marks the reply to a c_takeaway.pay request. It
                // publishes the pay-success message and returns before the source dispatch,
                // FinishTask and voice handling.
                var para = callbackPara as CallBackPara;
                if (!string.IsNullOrEmpty(para.TakeawayServerId))
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("TakeawayPaySucessToCheckout") { MessageData = para.TakeawayServerId });
                    return;
                }

                // Chooses a per-source order-state handler from ComeFrom. The CallBackPara objects
                // built in this class use "normal", which matches no branch, so their replies go
                // straight to FinishTask.
                if (para.ComeFrom == "meituan")
                {
                    DealMeituanOrderState((MeituanPushData)para.PushObj);
                }
                else if (para.ComeFrom == "eleme" || para.ComeFrom == "ele")
                {
                    DealElemeOrderState(((MeituanPushData)para.PushObj));
                }
                else if (para.ComeFrom == "baidu")
                {
                    DealBaiduOrderState((MeituanPushData)para.PushObj);
                }

                //结束主逻辑任务
                FinishTask(para.TaskId);

                // FinishTask runs before this check, so the task is released and acknowledged even
                // when the reply carries no actions.
                if (voiceList == null || !voiceList.Any()) return;

                #region 报读
                // Action names are compared case-insensitively through ToLower. Each "voice" entry
                // is spoken in list order.
                foreach (var item in voiceList.Where(item => item.Action.ToLower().Equals("voice")))
                {
                    Speech.SpeechHandle.Speek(item.Value.Description);
                }
                #endregion

                #region 打印
                // Exists publishes the print event at most once, however many "print" entries the
                // list holds. The refresh_seat check below works the same way.
                if (voiceList.Exists(s => s.Action.ToLower().Equals("print")))
                {
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }
                #endregion

                #region 重新加载收银区
                //重新加载收银区            
                if (voiceList.Exists(s => s.Action.ToLower().Equals("refresh_seat")))
                {
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                }
                #endregion
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("MessageCallback_WithPara： " + ex.Message);
            }
        }

        /// <summary>
        /// 处理Xmpp推送过来的消息
        /// </summary>
        /// <param name="msg"></param>
        public void HandlePushMsg(Message msg, string msgBody, string from)
        {
            // Any exception from parsing or dispatch is caught and logged with the message body.
            // The id may already have been added to WorkingTasks by then.
            try
            {
                // Parsing, the duplicate check and the state check all run under lock_obj. Without
                // it, two copies of one message could both read the same stored task state before
                // either updated it.
                lock (lock_obj)
                {
                    bool flag = false;
                    // Newtonsoft returns null for a "null" body and throws on malformed JSON. A
                    // throw lands in the outer catch.
                    XmppPushMessage pushMsg = JsonConvert.DeserializeObject<XmppPushMessage>(msgBody);
                    // A message without Custom_Content cannot be dispatched. A null
                    // _eventAggregator also stops here, because most handlers publish UI events.
                    if (pushMsg == null || pushMsg.Custom_Content == null || _eventAggregator == null) return;

                    // Messages without a TaskId skip duplicate tracking and the switch entirely.
                    // They always reach the forwarding block below, because its condition includes
                    // a null TaskId.
                    if (pushMsg.TaskId != null)
                    {
                        #region 写入内存正在处理的任务列表
                        //判断任务列表
                        //如果列表中存在，说明任务正在处理中。
                        if (!UpdateMemoryTaskLists(pushMsg.TaskId, true))
                        {
                            return;
                        }
                        #endregion

                        // The stored state decides the path. A value of 1 or more means the task
                        // is already done. A value of -1 leads the order handlers to insert a new
                        // row with state 0. A value of 0 reuses the existing row.
                        var taskState = TaskService.GetTaskStateInt(pushMsg.TaskId);
                        if (taskState >= 1)//等于1，则已经处理过该任务(任务类型为0代表来自网络，大于等于1代表已完成)
                        {
                            // A task already marked done is acknowledged to the server again and
                            // released from memory. This turns a redelivered task into a no-op
                            // instead of reprocessing it.
                            TaskService.ResponseTaskToServer(pushMsg.TaskId);
                            UpdateMemoryTaskLists(pushMsg.TaskId, false);
                            return;
                        }
                        // The order actions return straight away because their handlers finish or
                        // release the task themselves. Every other case breaks to the flag check:
                        // flag true forwards the body, and flag false finishes the task with its
                        // state set to done.
                        switch (pushMsg.Custom_Content.Action)
                        {
                            // MeituanMsgHandler, ElemeMsgHandler and BaiduMsgHandler follow the
                            // same steps and differ only in the Type codes they treat as new
                            // orders.
                            case "meituan.ordermsg":
                                MeituanMsgHandler(pushMsg, msgBody, taskState);
                                return;
                            case "ele.ordermsg":
                                ElemeMsgHandler(pushMsg, msgBody, taskState);
                                return;
                            case "baidu.ordermsg":
                                BaiduMsgHandler(pushMsg, msgBody, taskState);
                                return;
                            case "fn.ordermsg":  //蜂鸟订单处理
                                // Inserts the task row only when none exists (-1). If the insert
                                // fails, the id is released without acknowledging, so a later
                                // redelivery can try again.
                                if (taskState == -1 && TaskService.AddTaskRequest(pushMsg.TaskId, 0) <= 0)
                                {
                                    UpdateMemoryTaskLists(pushMsg.TaskId, false);
                                    return;
                                }
                                // Data is serialised back to a string and parsed a second time
                                // into the delivery-status model. An unusable payload still
                                // finishes the task as done, so the message is not redelivered.
                                FengNiaoPushMsg fengNiaoMsg = JsonConvert.DeserializeObject<FengNiaoPushMsg>(pushMsg.Custom_Content.Data.ToString());
                                if (fengNiaoMsg == null)
                                {
                                    // Marks the task as done so that a redelivered copy only gets
                                    // acknowledged.
                                    FinishTask(pushMsg.TaskId, true);
                                    return;
                                }
                                // Handles the status update here, while the lock is held. The
                                // break then leaves flag false, so the task is finished as done
                                // below.
                                FengniaoMsgHandler(fengNiaoMsg);
                                break;
                            // The payload is logged, and the success event fires only when the
                            // parsed content reports result true and carries data. In every case
                            // flag stays false and the task is finished.
                            case "c_seat.pay":
                                //旺POS收银结账成功  
                                if (pushMsg.Custom_Content.Data != null)
                                {
                                    SysLogsManager.Instance.AddLogs(string.Format("旺POS结账成功消息:{0}", msgBody));
                                    string dataJson = pushMsg.Custom_Content.Data.ToString();
                                    WangPosContent wangPosContent = JsonConvert.DeserializeObject<WangPosContent>(dataJson);
                                    if (wangPosContent != null && wangPosContent.data != null && wangPosContent.result)
                                    {
                                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("WangPosPaySucess") { MessageData = wangPosContent.data });
                                    }
                                }
                                break;
                            // Sends the whole message to the socket endpoint. The reply reaches
                            // MessageCallback_WithPara, which publishes the takeaway pay-success
                            // message for payData.order_id. The task itself is finished
                            // immediately below, because flag is false, without waiting for that
                            // reply.
                            case "c_takeaway.pay":
                                //外卖结账
                                if (pushMsg.Custom_Content.Data != null)
                                {
                                    SysLogsManager.Instance.AddLogs(string.Format("外卖结账消息:{0}", msgBody));
                                    string dataJson = pushMsg.Custom_Content.Data.ToString();
                                    //result:true/false ; action:alipay/yee_wx; result:true; data:order_id
                                    TakeawayData payData = JsonConvert.DeserializeObject<TakeawayData>(dataJson);
                                    if (payData != null)
                                    {
                                        if (pushMsg.TaskId == null)
                                        {
                                            pushMsg.TaskId = "";
                                        }
                                        string paras = string.Format("json={0}", msgBody);
                                        CallBackPara callBackPara = new CallBackPara
                                        {
                                            TaskId = pushMsg.TaskId,
                                            ComeFrom = "normal",
                                            PushObj = null,
                                            TakeawayServerId = payData.order_id,
                                        };
                                        // This request is asynchronous, so the lock is released
                                        // and the task finished before the callback runs.
                                        HttpBaseHelper.Instance.GetRequestJObjectAsync_WithTaskId(UrlPathInfo.Instance.SocketUrl, paras, MessageCallback_WithPara, callBackPara);
                                    }
                                }
                                //外卖结账不需要机顶关闭消息框
                                flag = false;
                                break;

                            // A successful payment of action "alipay" or "yee_wx" whose vcode is
                            // already in SystemValue.PayingVcodes is dropped and the task
                            // finished. Any other scan-code message is forwarded to the server
                            // through the flag.
                            case "scan_code.pay": //扫码支付
                                if (pushMsg.Custom_Content.Data != null)
                                {
                                    WangPosContent wangPosPay = JsonConvert.DeserializeObject<WangPosContent>(pushMsg.Custom_Content.Data.ToString());
                                    // Only a successful result with one of these two actions is
                                    // checked against PayingVcodes.
                                    if (wangPosPay.result && (wangPosPay.data.action == "alipay" || wangPosPay.data.action == "yee_wx"))
                                    {
                                        if (SystemValue.PayingVcodes.Contains(wangPosPay.data.vcode))
                                        {
                                            //已经处理过的支付码支付成功消息，直接忽略
                                            flag = false;
                                            break;
                                        }
                                    }
                                }

                                // Reached when the message is not a duplicate payment, including
                                // when Data is null. The message is then forwarded.
                                flag = true;
                                break;
                            case "system.msg": //系统消息
                                SystemMessage.SystemMessageHandler.Instance.MessageHandler(pushMsg.Custom_Content.Data.ToString());
                                break;
                            // Starts a background task that fetches paid private numbers page by
                            // page and writes each one to its local order. The switch breaks with
                            // flag false, so the task is finished and acknowledged straight away,
                            // without waiting for the sync to finish.
                            case "mt.ysh":
                                SysLogsManager.Instance.AddLogs("*************收到mt.ysh消息***********");
                                // The task is started without being awaited, so its loop runs
                                // after lock_obj is released. Any exception inside it is only
                                // logged.
                                Task task = new Task(new Action(() =>
                                {
                                    try
                                    {
                                        //截取并上传已经支付的虚拟手机号
                                        bool hasMore = true;
                                        // Pages start at 1 because Page is set with a
                                        // pre-increment. Example: the first request sends Page 1;
                                        // if next is "True" or "1", the next request sends Page 2.
                                        int page = 0;
                                        while (hasMore)
                                        {
                                            //获取更多虚拟手机号时每一页页数+1
                                            PrivacyPara priacyPara = new PrivacyPara()
                                            {
                                                DeviceSid = ConfigManager.Instance.Config.GUID,
                                                Token = SystemValue.Token,
                                                Page = ++page
                                            };
                                            string requestJson = SingleJsonConvertHelper.Instance.ConvertToString<PrivacyPara>(priacyPara);
                                            // The status and message text returned through the out
                                            // parameters are not checked. Only a non-null result
                                            // keeps the loop going.
                                            RemoteAccessStatuses clientStatus = RemoteAccessStatuses.Failed;
                                            string msgText = "";
                                            var result = PrivacyRemoteService.GetPrivateNumbers(requestJson, out clientStatus, out msgText);
                                            // Cleared before the result is checked, so a null
                                            // result or a failed call ends the loop instead of
                                            // retrying the same page.
                                            hasMore = false;
                                            if (result != null)
                                            {
                                                // Compared case-insensitively, so "true", "True" and
                                                // "1" all ask for another page. Any other value ends
                                                // the loop.
                                                string nextStr = result.next.ToLower();
                                                hasMore = (nextStr == "true" || nextStr == "1");
                                                foreach (var item in result.list)
                                                {
                                                    // A non-empty string returned here identifies an
                                                    // order whose phone was updated, and that order is
                                                    // then synced. An empty result skips the sync.
                                                    string sn = TakeawayService.UpdatePrivatePhone(item.third_order_id, item.contect_phone);
                                                    if (!string.IsNullOrEmpty(sn))
                                                    {
                                                        CommonServices.PhpOrderSync(sn);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        SysLogsManager.Instance.AddLogs(ex.Message);
                                    }
                                }));
                                // Starts the task on the default scheduler.
                                task.Start();
                                break;
                            // An unknown action is forwarded to the server, which decides what to
                            // do through the reply's action list.
                            default:
                                flag = true;
                                break;
                        }
                    }
                    // Forwards messages that the switch did not consume, and every message that
                    // has no TaskId. Otherwise the task is finished here and marked done.
                    if (flag || pushMsg.TaskId == null)
                    {
                        string paras = string.Format("json={0}", msgBody);
                        CallBackPara para = new CallBackPara { TaskId = pushMsg.TaskId, ComeFrom = "normal", PushObj = null };
                        // For XMPP input, the message is reported back to the XMPP endpoint on a
                        // background call and no reply callback is attached. Other sources go to
                        // the socket endpoint, and its JSON reply drives MessageCallback_WithPara.
                        if (from == "Xmpp")
                        {
                            Action action = () => 
                            { 
                                //消息发送完成，回调服务器
                                HttpBaseHelper.Instance.HandleXmppMessage(UrlPathInfo.Instance.XmppUrl, "msg=" + msg);
                            };
                            // Rx ToAsync runs the action on its default scheduler when invoked, so
                            // the HTTP call does not hold lock_obj. The returned observable is not
                            // subscribed, so errors inside the action are not seen here.
                            action.ToAsync().Invoke();
                        }
                        else
                        {
                            // The callback later calls FinishTask without marking the state done,
                            // so for these messages only the in-memory entry is released and the
                            // task acknowledged.
                            HttpBaseHelper.Instance.GetRequestJObjectAsync_WithTaskId(UrlPathInfo.Instance.SocketUrl, paras, MessageCallback_WithPara, para);
                        }
                    }
                    else
                    {
                        // Marking the task done before acknowledging means a redelivery finds
                        // state 1 or more and is only acknowledged again.
                        FinishTask(pushMsg.TaskId, true);
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("HandlePushMsg 异常:{0}, 消息内容：{1}", ex.Message, msgBody), "");
            }
        }

        /// <summary>
        /// The common end of a task. When needUpdateState is set, the row is first set to 1 (done),
        /// so later copies take the already-done path in HandlePushMsg. The id is then removed from
        /// WorkingTasks and the task acknowledged to the server.
        /// </summary>
        private void FinishTask(string taskId, bool needUpdateState = false)
        {
            if (needUpdateState)
            {
                // Runs before the in-memory release, so there is no gap in which a redelivered
                // copy passes the WorkingTasks check while the row still reads as unfinished.
                TaskService.UpdateTaskRequest(taskId, 1);
            }
            UpdateMemoryTaskLists(taskId, false);
            // The acknowledgement comes last, after the local state is settled.
            TaskService.ResponseTaskToServer(taskId);
        }

        #region 处理美团推送过来的消息
        /// <summary>
        /// Parses the order payload, makes sure the task row exists, then does the rest on a
        /// background thread. The lock in HandlePushMsg covers only the parse and the insert.
        /// </summary>
        private void MeituanMsgHandler(XmppPushMessage pushMsg, string msgBody, int taskState)
        {
            MeituanPushData pushData = JsonConvert.DeserializeObject<MeituanPushData>(pushMsg.Custom_Content.Data.ToString());
            pushData.TaskId = pushMsg.TaskId;
            // The task row is inserted before any processing. If the insert fails, the message is
            // dropped and released from WorkingTasks, so a redelivery is handled again.
            if (taskState == -1 && TaskService.AddTaskRequest(pushMsg.TaskId, 0) <= 0)
            {
                UpdateMemoryTaskLists(pushMsg.TaskId, false);
                return;
            }
            //IO线程
            Action action = () =>
            {
                // On an exception the id is only released from WorkingTasks. The row stays
                // unfinished and no acknowledgement is sent, so a redelivery is processed again.
                try
                {
                // Type "1" with a server order id is published as a new third-party order. The
                // state handler also speaks for it and refreshes the list.
                if (pushData.Type == "1" && !string.IsNullOrEmpty(pushData.ServerOrderId)) //新订单
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ThirdPartyNewOrder") { MessageData = pushData });
                }
                DealMeituanOrderState(pushData);
                // A new order (Type "1") is not finished here. Its task stays in WorkingTasks and
                // is not acknowledged by this method. Every other type is marked done and
                // acknowledged.
                if (pushData.Type != "1")
                {
                    FinishTask(pushData.TaskId, true);
                }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs("MeituanMsgHandler： " + ex.Message);
                    UpdateMemoryTaskLists(pushData.TaskId, false);
                }
            };
            // The action runs on the Rx default scheduler. The unobserved observable swallows
            // nothing, because the body catches its own exceptions.
            action.ToAsync().Invoke();
        }

        /// <summary>
        /// Maps a numeric Type code to spoken text and local state changes, then refreshes the
        /// order list. int.Parse throws on a non-numeric Type, and the caller's catch handles it.
        /// </summary>
        private void DealMeituanOrderState(MeituanPushData pushData)
        {
            // Example: Type "2" speaks the cancel text, cancels the local order and sets the
            // takeaway state to "1". An unknown code such as "7" leaves speakStr empty, so the
            // method returns without speaking or refreshing.
            int state = int.Parse(pushData.Type);
            string speakStr = "";
            switch (state)
            {
                case 1://新订单
                    speakStr = "美团有新订单";
                    break;
                case 2://订单被取消
                    speakStr = "美团订单被取消";
                    // The local cancel request and record cleanup run before the takeaway state is
                    // set to "1". The spoken text is also sent as the cancel reason.
                    CancelLocalOrder(pushData.ServerOrderId, speakStr, "meituan");
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "1");
                    break;
                case 3://订单退款成功
                    speakStr = "美团订单退款成功";
                    break;
                case 4://接收订单成功
                    speakStr = "接收美团订单成功";
                    break;
                case 5://订单已配送
                    speakStr = "有美团订单完成";
                    // Item2 "0" from the stored takeaway status publishes ThirdPartyComplete with
                    // Item1. Any other status, or no record at all, sets the takeaway state to "5"
                    // instead.
                    Tuple<string, string> takeawayOrderInfo = TakeawayService.GetTakeawayStatus(pushData.ServerOrderId);
                    if (takeawayOrderInfo != null && takeawayOrderInfo.Item2 == "0")
                    {
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ThirdPartyComplete") { MessageData = takeawayOrderInfo.Item1 });
                    }
                    else
                    {
                        //更新本地数据库订单状态
                        OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");  //执行配送
                    }
                    break;
                case 6://商家正在配送
                    speakStr = "美团订单正在配送";
                    //更新本地数据库订单状态
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");  //执行配送
                    break;
            }
            // Only handled codes set speakStr, so the list refresh and speech happen only for
            // known codes.
            if (string.IsNullOrEmpty(speakStr)) return;

            Speech.SpeechHandle.Speek(speakStr);
            _eventAggregator.GetEvent<RefreshMeituanOrderList>().Publish(true);
        }

        /// <summary>
        /// 美团外卖自动结账
        /// </summary>
        /// <param name="server_order_id"></param>
        public static void CheckoutThirdpartOrder_Meituan(string server_order_id)
        {
            int customPayId = 0;
            // A cached id of 0 means it has not been looked up yet. After a lookup, a result of 0
            // or less is logged and checkout is skipped. A lookup that returns 0 is repeated on
            // the next call.
            if (SystemValue.MeituanPayTypeId == 0)
            {
                SystemValue.MeituanPayTypeId = PayTypeService.GetThirdpartPayTypeId("美团外卖");
            }
            if (SystemValue.MeituanPayTypeId <= 0)
            {
                SysLogsManager.Instance.AddLogs("后台缺乏美团外卖系统级结账方式，或者尚未同步到本地");
                return;
            }
            customPayId = SystemValue.MeituanPayTypeId;
            // A null order means there is nothing to check out. Orders already settled or
            // cancelled are logged and skipped, so a repeated call cannot check out twice.
            OrderInfoWithPrice orderInfo = OrderService.GetCOrderIdAndPrice(server_order_id);
            if (orderInfo == null) return;

            if (orderInfo.IsDone)
            {
                SysLogsManager.Instance.AddLogs("订单已结账");
                return;
            }
            if (orderInfo.IsCancel)
            {
                SysLogsManager.Instance.AddLogs("订单已取消");
                return;
            }
            // Builds a form-encoded checkout with no wipe-off, invoice or discounts and the
            // order's real price. Example: id 12, price 30.5 and pay type 7 give order_id=12,
            // realPrice=30.5, customPayId=7.
            string reqUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            string paras = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice={1}&customPayId={2}", orderInfo.Id, orderInfo.RealPrice, customPayId);
            // customPayId passed the positive check above, so checkType is always "custom" here.
            paras += string.Format("&checkType={0}&privilegeBeans=&clearSeat=1", customPayId > 0 ? "custom" : "cash");
            paras += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", orderInfo.Id, orderInfo.RealPrice, customPayId);
            paras += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}", "meituan");

            // A blocking request. A false result is logged and shown to the user, and the method
            // does not retry.
            var resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(reqUrl, paras);

            if (!(bool)resultObj["result"])
            {
                string errorMsg = resultObj["msg"].ToString();
                SysLogsManager.Instance.AddLogs("美团订单自动结账失败：" + errorMsg);
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + errorMsg, "提示");
            }
        }
        #endregion

        #region 处理饿了么推送过来的消息
        /// <summary>
        /// Same steps as MeituanMsgHandler, but Type "10" marks a new order, which stays open after
        /// this method.
        /// </summary>
        private void ElemeMsgHandler(XmppPushMessage pushMsg, string msgBody, int taskState)
        {
            MeituanPushData pushData = JsonConvert.DeserializeObject<MeituanPushData>(pushMsg.Custom_Content.Data.ToString());
            pushData.TaskId = pushMsg.TaskId;
            // If the insert fails, the id is released without an acknowledgement, so a redelivery
            // is attempted again.
            if (taskState == -1 && TaskService.AddTaskRequest(pushMsg.TaskId, 0) <= 0)
            {
                UpdateMemoryTaskLists(pushMsg.TaskId, false);
                return;
            }
            //IO线程
            Action action = () =>
            {
                try
                {
                if (pushData.Type == "10" && !string.IsNullOrEmpty(pushData.ServerOrderId)) //新订单
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ThirdPartyNewOrder") { MessageData = pushData });
                }
                // Type codes differ from the meituan handler: 10 is new, 14 cancel, 30 refund, 12
                // confirmed, 18 complete, 55 delivering and 56 delivered.
                DealElemeOrderState(pushData);
                if (pushData.Type != "10")
                {
                    //收到非新订单信息，可以向服务器回复.
                    FinishTask(pushData.TaskId, true);
                }
                }
                catch (Exception ex)
                {
                    // Releases only the in-memory id. The task row stays unfinished, so a
                    // redelivered copy is processed again.
                    SysLogsManager.Instance.AddLogs("ElemeMsgHandler： " + ex.Message);
                    UpdateMemoryTaskLists(pushData.TaskId, false);
                }
            };
            action.ToAsync().Invoke();
        }

        /// <summary>
        /// Parses Type as an int and switches on it. Unknown codes speak nothing and skip the list
        /// refresh.
        /// </summary>
        private void DealElemeOrderState(MeituanPushData pushData)
        {
            // A non-numeric Type throws here. Callers catch and log it.
            int state = int.Parse(pushData.Type);
            string speakStr = "";
            switch (state)
            {
                case 10://新订单
                    speakStr = "饿了么有新订单";
                    break;
                case 14://订单被取消
                    speakStr = "饿了么订单被取消";
                    // Cancels the local order under the "ele" source, then sets the takeaway state
                    // to "1".
                    CancelLocalOrder(pushData.ServerOrderId, speakStr, "ele");
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "1");
                    break;
                case 30://订单退款成功
                    speakStr = "饿了么订单退款成功";
                    break;
                case 12://订单已确认
                    speakStr = "接收饿了么订单成功";
                    break;
                case 18://订单已完成
                    speakStr = "有饿了么订单完成";

                    // Same rule as the meituan completion: Item2 "0" publishes ThirdPartyComplete,
                    // and otherwise the state is set to "5".
                    Tuple<string, string> takeawayOrderInfo = TakeawayService.GetTakeawayStatus(pushData.ServerOrderId);
                    if (takeawayOrderInfo != null && takeawayOrderInfo.Item2 == "0")
                    {
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ThirdPartyComplete") { MessageData = takeawayOrderInfo.Item1 });
                    }
                    else
                    {
                        //更新本地数据库订单状态
                        OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");  //执行配送
                    }

                    break;
                case 55://配送单已生成，商家正在配送
                    speakStr = "饿了么订单正在配送";
                    // 55 sets takeaway state "4" and 56 sets "5", so a delivering notice and a
                    // delivered notice leave different local states.
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "4");
                    break;
                case 56://配送单配送完成
                    speakStr = "饿了么订单配送完成";
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");//执行配送
                    break;
            }
            // Speech and the list refresh happen only when a handled code set speakStr.
            if (string.IsNullOrEmpty(speakStr)) return;

            Speech.SpeechHandle.Speek(speakStr);
            _eventAggregator.GetEvent<RefreshElemeOrderList>().Publish(true);
        }

        /// <summary>
        /// 饿了么自动结账
        /// </summary>
        /// <param name="server_order_id"></param>
        private void CheckoutThirdpartOrder_Eleme(string server_order_id)
        {
            // Same flow as CheckoutThirdpartOrder_Meituan, using the ele pay type id cache and
            // from=ele.
            int customPayId = 0;
            // 0 means the pay type id has not been looked up. A result of 0 or less after the
            // lookup stops the checkout.
            if (SystemValue.ElemePayTypeId == 0)
            {
                SystemValue.ElemePayTypeId = PayTypeService.GetThirdpartPayTypeId("饿了么外卖");
            }
            if (SystemValue.ElemePayTypeId <= 0)
            {
                SysLogsManager.Instance.AddLogs("后台缺乏饿了么外卖系统级结账方式，或者尚未同步到本地");
                return;
            }
            customPayId = SystemValue.ElemePayTypeId;
            OrderInfoWithPrice orderInfo = OrderService.GetCOrderIdAndPrice(server_order_id);
            if (orderInfo == null) return;

            if (orderInfo.IsDone)
            {
                SysLogsManager.Instance.AddLogs("订单已结账");
                return;
            }
            if (orderInfo.IsCancel)
            {
                SysLogsManager.Instance.AddLogs("订单已取消");
                return;
            }
            string reqUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            string paras = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice={1}&customPayId={2}", orderInfo.Id, orderInfo.RealPrice, customPayId);
            paras += string.Format("&checkType={0}&privilegeBeans=&clearSeat=1", customPayId > 0 ? "custom" : "cash");
            paras += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", orderInfo.Id, orderInfo.RealPrice, customPayId);
            paras += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}", "ele");

            var resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(reqUrl, paras);

            if (!(bool)resultObj["result"])
            {
                string errorMsg = resultObj["msg"].ToString();
                SysLogsManager.Instance.AddLogs("饿了么自动结账失败：" + errorMsg);
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + errorMsg, "提示");
            }
        }
        #endregion

        #region 处理百度推送过来的消息
        /// <summary>
        /// Same steps as the other order handlers. Type "20" marks a new order, which stays open
        /// after this method.
        /// </summary>
        private void BaiduMsgHandler(XmppPushMessage pushMsg, string msgBody, int taskState)
        {
            MeituanPushData pushData = JsonConvert.DeserializeObject<MeituanPushData>(pushMsg.Custom_Content.Data.ToString());
            pushData.TaskId = pushMsg.TaskId;
            // A failed insert releases the id without an acknowledgement.
            if (taskState == -1 && TaskService.AddTaskRequest(pushMsg.TaskId, 0) <= 0)
            {
                UpdateMemoryTaskLists(pushMsg.TaskId, false);
                return;
            }
            //IO线程
            Action action = () =>
            {
                try
                {
                // 20 is new and 22 cancel. 21 sets state "2", while 23 and 26 both set state "5".
                if (pushData.Type == "20" && !string.IsNullOrEmpty(pushData.ServerOrderId)) //新订单
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ThirdPartyNewOrder") { MessageData = pushData });
                }
                DealBaiduOrderState(pushData);
                if (pushData.Type != "20")
                {
                    //收到非新订单信息，可以向服务器回复.
                    FinishTask(pushData.TaskId, true);
                }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs("BaiduMsgHandler： " + ex.Message);
                    UpdateMemoryTaskLists(pushData.TaskId, false);
                }
            };
            action.ToAsync().Invoke();
        }

        /// <summary>
        /// Unknown Type codes leave speakStr empty and skip both speech and the list refresh.
        /// </summary>
        private void DealBaiduOrderState(MeituanPushData pushData)
        {
            int state = int.Parse(pushData.Type);
            string speakStr = "";
            switch (state)
            {
                case 20://新订单
                    speakStr = "百度有新订单";
                    break;
                // The baidu cancel path cancels locally under the "baidu" source, then sets the
                // state to "1".
                case 22://订单被取消
                    speakStr = "百度订单被取消";
                    CancelLocalOrder(pushData.ServerOrderId, speakStr, "baidu");
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "1");
                    break;
                case 21://订单已确认
                    // Confirmation writes takeaway state "2" locally. The other handlers only
                    // speak on confirmation.
                    speakStr = "百度订单确认成功";
                    //更新本地数据库订单状态
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "2");//已确认
                    break;
                case 23://订单已完成
                    speakStr = "有百度订单完成";

                    //更新本地数据库订单状态
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");//执行配送
                    break;
                case 26://已自提
                    speakStr = "百度订单已取餐";
                    //更新本地数据库订单状态
                    OrderService.UpdateTakeawayActive(pushData.ServerOrderId, "5");//执行配送
                    break;
            }
            // Only codes handled above produce speech and a refresh.
            if (string.IsNullOrEmpty(speakStr)) return;

            Speech.SpeechHandle.Speek(speakStr);
            _eventAggregator.GetEvent<RefreshBaiduOrderList>().Publish(true);
        }

        /// <summary>
        /// 百度外卖自动结账
        /// </summary>
        /// <param name="server_order_id"></param>
        private void CheckoutThirdpartOrder_Baidu(string server_order_id)
        {
            // Same flow as the meituan checkout, with the baidu pay type cache and from=baidu.
            int customPayId = 0;
            if (SystemValue.BaiduPayTypeId == 0)
            {
                SystemValue.BaiduPayTypeId = PayTypeService.GetThirdpartPayTypeId("百度外卖");
            }
            if (SystemValue.BaiduPayTypeId <= 0)
            {
                SysLogsManager.Instance.AddLogs("后台缺乏百度外卖系统级结账方式，或尚未同步到本地");
                return;
            }
            customPayId = SystemValue.BaiduPayTypeId;
            OrderInfoWithPrice orderInfo = OrderService.GetCOrderIdAndPrice(server_order_id);
            if (orderInfo == null) return;

            if (orderInfo.IsDone)
            {
                SysLogsManager.Instance.AddLogs("订单已结账");
                return;
            }
            if (orderInfo.IsCancel)
            {
                SysLogsManager.Instance.AddLogs("订单已取消");
                return;
            }
            string reqUrl = UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick;
            string paras = string.Format("order_id={0}&seat_id=&invoice=0&wipePrice=0&realPrice={1}&customPayId={2}", orderInfo.Id, orderInfo.RealPrice, customPayId);
            paras += string.Format("&checkType={0}&privilegeBeans=&clearSeat=1", customPayId > 0 ? "custom" : "cash");
            paras += string.Format("&debts_mark=&debts_mobile=&debts_name=&is_use_cash_coupon=F", orderInfo.Id, orderInfo.RealPrice, customPayId);
            paras += string.Format("&is_use_member=F&is_use_privilege_beans=F&is_use_voucher=F&from={0}", "baidu");

            var resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(reqUrl, paras);

            if (!(bool)resultObj["result"])
            {
                string errorMsg = resultObj["msg"].ToString();
                SysLogsManager.Instance.AddLogs("百度自动结账失败：" + errorMsg);
                HttpBaseHelper.Instance.ShowMessage("结账失败：" + errorMsg, "提示");
            }
        }
        #endregion

        #region 处理蜂鸟推送过来的消息
        /// <summary>
        /// Runs inside HandlePushMsg's lock. It resolves the local order, logs the status, speaks a
        /// short notice, records rider details and publishes the status change.
        /// </summary>
        private void FengniaoMsgHandler(FengNiaoPushMsg fengNiaoMsg)
        {
            // Item1 is the local order id and Item2 its serial number. Both are copied onto the
            // message before the distribute log is written.
            Tuple<int, string> local_order_id_dayindex = OrderService.GetOrderInfoById(fengNiaoMsg.ServerCOrderId);
            fengNiaoMsg.LocalOrderId = local_order_id_dayindex.Item1;
            fengNiaoMsg.Sn = local_order_id_dayindex.Item2;
            // The pay type is looked up by the local id that was just set, so the lookup depends
            // on that assignment.
            fengNiaoMsg.PayType = OrderService.GetTakeawayOrderPayType(fengNiaoMsg.LocalOrderId);
            FengNiaoService.AddDistributeLog(fengNiaoMsg);

            string speakStr = "";
            // Status 2 and 4 also send an async state change, to active 4 and 1 respectively.
            // Status 3 publishes a checkout request. Codes with no case speak nothing.
            switch (fengNiaoMsg.Status)
            {
                case 1:   //未分配，不需要语音播报（因向服务器发送订单时作为标准语音：收到新的堂食订单）
                    break;
                case 20:  //蜂鸟已分配骑手
                    speakStr = "，蜂鸟已分配骑手";
                    break;
                case 80:  //已到达配送站
                    speakStr = "，蜂鸟骑手已到店";
                    break;
                case 2:  //配送中
                    //WPF端订单状态修改
                    string paras = string.Format("id={0}&active_arr={1}&is_print=0", fengNiaoMsg.LocalOrderId, 4);
                    // Asynchronous. RequestCallbackStatus refreshes the list on success or shows
                    // the error.
                    HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, paras, RequestCallbackStatus);
                    speakStr = "，蜂鸟开始配送";
                    break;
                case 3:   //已完成
                    // The whole message goes out so that the subscriber can check out the local
                    // order.
                    _eventAggregator.GetEvent<FengNiaoCheckoutRequest>().Publish(fengNiaoMsg);
                    speakStr = "，蜂鸟配送完成";
                    break;
                case 4:  //已取消
                    //WPF端订单状态修改
                    string cancelParas = string.Format("id={0}&active_arr={1}&is_print=0", fengNiaoMsg.LocalOrderId, 1);
                    // Sets active state 1 on the server when the delivery is cancelled, and
                    // reports the result through RequestCallbackStatus.
                    HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnChangeTakeawayActiveClick, cancelParas, RequestCallbackStatus);
                    speakStr = "，蜂鸟配送被取消";
                    break;
                case 5:  //配送异常
                    speakStr = "，配送异常";
                    break;
                default:
                    break;
            }
            // Speaks only when the serial is longer than four characters. Example: Sn "A1234567"
            // with status 20 speaks the prefix, "4567", then the rider text. A four-character Sn
            // is not spoken.
            if (!string.IsNullOrEmpty(fengNiaoMsg.Sn) && fengNiaoMsg.Sn.Length > 4 && !string.IsNullOrEmpty(speakStr))
            {
                // Substring(Length - 4, 4) takes the last four characters of the serial.
                string msgStr = string.Format("订单{0}{1}", fengNiaoMsg.Sn.Substring(fengNiaoMsg.Sn.Length - 4, 4), speakStr);
                Speech.SpeechHandle.Speek(msgStr);
            }

            // Status 1 creates a distribute record only if the order has none, so repeated
            // status-1 messages do not add duplicates. Every other status updates the record with
            // the rider details and the current timestamp.
            if (fengNiaoMsg.Status == 1)
            {
                //update call log
                if (!FengNiaoService.IsDistributeExist(fengNiaoMsg.LocalOrderId))
                {
                    // The timestamp is cast to int.
                    FengNiaoService.AddFengNiaoDistribute(fengNiaoMsg.LocalOrderId, (int)DatetimeHelper.GetTimeStamp(DateTime.Now), fengNiaoMsg.Status);
                }
            }
            else
            {
                // Rider name, mobile and distance are taken from the message as sent, even when
                // the status does not carry them.
                FengNiaoService.UpdateDistribute(fengNiaoMsg.LocalOrderId, fengNiaoMsg.DriverName, fengNiaoMsg.DriverMobile, fengNiaoMsg.RidingDistance, fengNiaoMsg.Status, (int)DatetimeHelper.GetTimeStamp(DateTime.Now));
            }
            // No event is published when the local order id is 0 or less.
            if (fengNiaoMsg.LocalOrderId > 0)
            {
                _eventAggregator.GetEvent<FengNiaoStatusChange>().Publish(new Tuple<int, int>(fengNiaoMsg.LocalOrderId, fengNiaoMsg.Status));
            }
        }
        #endregion

        /// <summary>
        /// 订单被取消，通知wpf端数据库修改订单状态
        /// </summary>
        /// <param name="localOrderId"></param>
        private void CancelLocalOrder(string serverCOrderId, string cancelReasonStr, string orderFrom)
        {
            // Maps the server order id and source string to the local order id, then sends a JSON
            // cancel request with the given reason.
            string localOrderId = OrderService.GetCOrderId(serverCOrderId, orderFrom);
            var para = new RequestTakeAwayOrderInfoCancelReasonDTO();
            para.CancelReason = cancelReasonStr;
            para.OrderID = localOrderId;
            // The DTO is serialised as JSON and passed as the request parameters.
            string paras = SingleJsonConvertHelper.Instance.ConvertToString<RequestTakeAwayOrderInfoCancelReasonDTO>(para);

            string reqUrl = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelTakeawayOrderClick;
            // The request blocks, and its result is not checked.
            var resultJObj = HttpBaseHelper.Instance.GetRequestJObjectSync(reqUrl, paras);

            // The open-price record is cleared whether or not the cancel request succeeded.
            PayRecordsService.CleanOpenPriceRecord(localOrderId);
        }

        /// <summary>
        /// Guards WorkingTasks inside UpdateMemoryTaskLists. It is separate from lock_obj because
        /// background actions release ids without holding lock_obj.
        /// </summary>
        private static readonly object _lockChangeTasks = new object();
        /// <summary>
        /// Used only by the Instance getter for lazy creation.
        /// </summary>
        private static readonly object LockRoot = new object();
    }
}
