using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.Model
{
    /// <summary>
    /// Selects which service path DeleteAllMessage clears; any value other than Call or WeChat goes
    /// to the mobile-call path.
    /// </summary>
    public enum MessageType : int
    {
        Call = 0,
        WeChat = 1,
        Mobile = 2
    }

    /// <summary>
    /// 提示消息服务
    /// </summary>
    public class MessageService
    {
        /// <summary>
        /// Page size for the seat-call and WeChat list requests; phone records use their own limit
        /// of 10.
        /// </summary>
        private const int PageCount = 20;
        /// <summary>
        /// 消息中心获取消息
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="type">type：waiter 服务员通知，customer 门口通知，其他 全部</param>
        /// <returns></returns>
        public CallMessageModelDTO GetMessageList(int pageIndex, string type)
        {
            //customer 门口通知 staff 服务员通知
            string action;
            // type must not be null, or Equals throws; any value other than "waiter" or "customer"
            // loads the full list.
            if(type.Equals("waiter"))
            {
                action = "ScreenSeatCallMsg/onGetStaffListClick";
            }
            else if (type.Equals("customer"))
            {
                action = "ScreenSeatCallMsg/onGetCustomerListClick";
            }
            else
            {
                action = "ScreenSeatCallMsg/onGetAllListClick";
            }
            var loginTypePrefix = "";
            
            // Snack-mode logins prepend "login_type=snack&" so the query string stays well formed,
            // e.g. "login_type=snack&is_done=-1&page=2&limit=20".
            if (SystemValue.IsSnackUser)
            {
                loginTypePrefix = "login_type=snack&";
            }
            // is_done=-1 is sent on every call and is not tied to the type filter.
            var strData = string.Format("{0}is_done=-1&page={1}&limit={2}", loginTypePrefix, pageIndex, PageCount);
            var apiUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, action);
            JObject datas = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            return SingleJsonConvertHelper.Instance.ConvertToJson<CallMessageModelDTO>(datas.ToString());
        }

        /// <summary>
        /// 标记消息
        /// </summary>
        /// <returns></returns>
        public bool MarkMessage(string ids,out string errorMsg)
        {
            var strData = string.Format("ids={0}",ids);
            var apiUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "ScreenSeatCallMsg/onDoneClick");
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            // The cast gives null if "msg" is a JSON null, and throws if the key is missing; the
            // bool cast throws if "result" is missing.
            errorMsg = (string) result["msg"];
            return (bool) result["result"];
        }

        /// <summary>
        /// 获取微信消息
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public WeChatMessageModel GetWechatDatas(string isNew, int pageIndex)
        {
            // page is fixed at 1, so the pageIndex argument has no effect on this request.
            var strData = string.Format("is_read_messages={0}&page=1&limit={1}", isNew, PageCount);
            var apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenWeChat/init";
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            return SingleJsonConvertHelper.Instance.ConvertToJson<WeChatMessageModel>(result.ToString());
        }

        /// <summary>
        /// 获取微信聊天记录
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        public ChattingRecordsModel GetChatContents(int msgId, int pageCount)
        {
            // Always requests page 1; a longer history is loaded by passing a larger pageCount
            // instead of paging.
            var strData = string.Format("id={0}&page=1&limit={1}", msgId, pageCount);
            var apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenWeChat/onDetailClick";
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            return SingleJsonConvertHelper.Instance.ConvertToJson<ChattingRecordsModel>(result.ToString());
        }

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="msgContent"></param>
        /// <returns></returns>
        public bool SendMessage(int userId, string msgContent,out string errorMsg)
        {


            // The content goes into the query string as given, without encoding, so '&' or '=' in
            // the text would split into extra parameters.
            var strData = string.Format(
                "content={0}&id={1}&msg_type=text",
                msgContent, userId);
            var apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenWeChat/onSendMessagesClick";
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            errorMsg = result["msg"].ToString();
            // Parses the text of "result"; anything other than "True" or "False" in any casing
            // throws FormatException.
            return System.Convert.ToBoolean( result["result"].ToString()) ;

        }


        /// <summary>
        /// 获取未读消息数量
        /// </summary>
        /// <returns></returns>
        public MessageCountModel GetNoReadMessageCount()
        {
            // Counts come from the local MySQL database, not the web service; any failure returns
            // all counts as 0, not an exception.
            try
            {
                // Each alias must match a DataField name in MessageCountModel.
                const string sql = @"SELECT 
(SELECT COUNT(1) FROM c_wchat_messages WHERE is_new=1) AS we_chat_num,
(SELECT COUNT(1)  FROM c_seat_call_records WHERE is_done=0) AS seat_num,
(SELECT COUNT(1)  FROM c_call_records WHERE is_answer=0) AS call_num,
(SELECT COUNT(1)  FROM c_system_msg WHERE is_reply=false) AS system_num;";
                // One row holds all four counts, so Rows[0] is always present when the query
                // succeeds.
                var ds = MySqlHelper.ExecuteDataSet(sql);
                return DataConvert<MessageCountModel>.ToEntity(ds.Tables[0].Rows[0]);
            }
            catch 
            {
                return new MessageCountModel();
            }

        }


        /// <summary>
        /// 显示通信记录
        /// </summary>
        /// <param name="type"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public PhoneCenterModel GetPhoneRecords(string type, int pageIndex)
        {
            // The limit is 10 here, not PageCount, and type is passed through as given.
            var strData = string.Format("page={0}&limit=10&type={1}", pageIndex, type);
            var apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenCallMobile/init";
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, strData);
            return SingleJsonConvertHelper.Instance.ConvertToJson<PhoneCenterModel>(result.ToString());
        }

        /// <summary>
        /// Returns string.Empty on success, otherwise the service's error message.
        /// </summary>
        public string DeleteAllMessage(MessageType msgType)
        {
            string apiUrl;
            if (msgType == MessageType.Call)
            {
                apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenSeatCallMsg/delMsg";
            }
            else if (msgType == MessageType.WeChat)
            {
                apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenWeChat/delMsg";
            }
            else
            {
                apiUrl = UrlPathInfo.Instance.UrlBasePath + "ScreenCallMobile/delMsg";
            }
            // Sends an empty query string; the path alone picks the list to clear.
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, "");
            string errorMsg;
            var ret = SingleJsonConvertHelper.Instance.CheckJsonResult(result, out errorMsg);
            return ret ? string.Empty : errorMsg;
        }
    }
}
