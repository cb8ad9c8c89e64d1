/*
 * Handles telephony callbacks for an incoming call. It looks up the caller on the server in the
 * background, then opens a PhoneView popup on the UI thread, and reports pick-up and hang-up to
 * the server using the call record id from that lookup. The fields _callRecordId, _beginTime and
 * _phoneView carry state between callbacks, so the intended order is GetCallId, then PhoneHook,
 * then PhoneHang or StopCallIn. MessageNotifyEvent is published with true when the popup opens, on
 * pick-up while a view exists, and on stop.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Phone;

namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    public class PhoneCommands : IPhoneCommands
    {
        private PhoneView _phoneView;
        private string _callRecordId;

        private DateTime _beginTime;
        /// <summary>
        /// 事件总线
        /// </summary>
        public IEventAggregator EventAggregator;

        /// <summary>
        /// 获取来电用户信息
        /// </summary>
        public void GetCallId(string phoneNum)
        {
            // TrimEnd removes every trailing '\0', and TrimStart removes all leading zeros rather
            // than just one, so "0013800\0\0" becomes "13800".
            phoneNum = phoneNum.TrimEnd('\0');//去除空字符
            if (phoneNum.StartsWith("0"))//去除第一个0
                phoneNum = phoneNum.TrimStart('0');
            // Cleared before the lookup, so a pick-up or hang-up reported before the lookup
            // succeeds sends an empty call_record_id.
            _callRecordId = null;
            Func<IncomingTelModel> searchAction = () => GetMemberInfo(phoneNum);
            // Delegate BeginInvoke runs GetMemberInfo on a thread-pool thread, and this callback
            // also runs off the UI thread, which is why the window is created through the
            // Dispatcher.
            searchAction.BeginInvoke(res =>
            {
                IncomingTelModel json;
                try
                {
                    // EndInvoke rethrows any exception from GetMemberInfo, such as a request or
                    // conversion failure; it is logged and no popup is shown.
                    json = searchAction.EndInvoke(res);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("来电搜索会员异常：{0}", ex.Message));
                    return;
                }
                // A null response or empty Data ends the call handling silently: no popup, and
                // _callRecordId stays cleared.
                if (json == null || json.Data == null)
                    return;
                if (!json.Result)
                {
                    // A failed result shows Msg to the user and opens no popup, so _callRecordId
                    // stays null.
                    HttpBaseHelper.Instance.ShowMessage("来电搜索会员返回错误：" + json.Msg, "提示");
                }
                else
                {
                    // Stored on the callback thread before the window is dispatched;
                    // PickUpTelephone and HangUpPhone both send this id.
                    _callRecordId = json.Data.CallRecordId;
                    Application.Current.Dispatcher.BeginInvoke(new Action<TelData>(ShowPhoneWindoiw), json.Data);
                }
            }, null);
        }

        private void ShowPhoneWindoiw(TelData data)
        {
            // Each successful lookup creates a new view and overwrites the reference that
            // PhoneHook, PhoneHang and StopCallIn act on.
            _phoneView = new PhoneView(data, EventAggregator);
            _phoneView.Show();
            PublishMessageNotify();
        }

        /// <summary>
        /// 摘机
        /// </summary>
        public void PhoneHook()
        {
            PickUpTelephone();//通知服务器摘机
            // Set after the synchronous pick-up request returns, so the server round trip is not
            // counted in the duration PhoneHang reports; the view's on-screen timer keeps its own
            // start time.
            _beginTime = DateTime.Now;
            if (_phoneView != null)
            {
                _phoneView.CalcTalkDuration();
                _phoneView.ShowButtonPanel();
                PublishMessageNotify();
            }
        }

        /// <summary>
        /// 挂机
        /// </summary>
        public void PhoneHang()
        {
            if (_phoneView != null)
            {
                _phoneView.Close();
            }

            var time = (DateTime.Now - _beginTime).TotalSeconds;
            // For example, 125.7 seconds truncates to 125, giving "2分5秒"; seconds are not
            // zero-padded here.
            var talkDuration = string.Format("{0}分{1}秒", (int)time / 60, (int)time % 60);
            HangUpPhone(talkDuration);//通知服务器挂机
        }

        /// <summary>
        /// 停止(无人接听，超时)
        /// </summary>
        public void StopCallIn()
        {
            if (_phoneView != null)
            {
                _phoneView.Close();
                PublishMessageNotify();
            }
        }

        /// <summary>
        /// 远程挂机
        /// </summary>
        public void RemoteHang()
        {
            // A remote hang-up takes the same path as a local one: close the view and report the
            // duration.
            PhoneHang();
        }

        /// <summary>
        /// 电话阻塞    
        /// </summary>
        public void PhoneBusy()
        {
        }

        /// <summary>
        /// 设备错
        /// </summary>
        public void DeviceError()
        {
        }

        /// <summary>
        /// 其他原因
        /// </summary>
        public void OtherReason()
        {
        }

        #region  WebService交互

        private IncomingTelModel GetMemberInfo(string phoneNum)
        {
            string param = string.Format("mobile={0}", phoneNum);
            string url = UrlPathInfo.Instance.UrlBasePath +
                         "ScreenCallMobile/onSearchClick";

            // The synchronous request blocks the calling thread, which for GetMemberInfo is the
            // thread-pool thread started in GetCallId.
            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param, 0);
            IncomingTelModel baseReturn = SingleJsonConvertHelper.Instance.ConvertToJson<IncomingTelModel>(jObject.ToString());

            return baseReturn;
        }

        /// <summary>
        /// 摘机
        /// </summary>
        private void PickUpTelephone()
        {
            string param = string.Format("call_record_id={0}", _callRecordId);
            string url = UrlPathInfo.Instance.UrlBasePath +
                         "ScreenCallMobile/onAnswerClick";
            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param, 0);
            // The "result" field is read as text and parsed by Convert.ToBoolean; a false result
            // is only logged with "msg", and the user is not told.
            if (!Convert.ToBoolean(jObject["result"].ToString()))
                SysLogsManager.Instance.AddLogs(string.Format("摘机返回错误：{0}", jObject["msg"]));
        }

        /// <summary>
        /// 挂机
        /// </summary>
        /// <param name="talkDuration"></param>
        private void HangUpPhone(string talkDuration)
        {
            // The duration is sent as the formatted text built in PhoneHang, not as a number of
            // seconds.
            string param = string.Format("call_record_id={0}&talk_time_length={1}", _callRecordId, talkDuration);
            string url = UrlPathInfo.Instance.UrlBasePath +
                         "ScreenCallMobile/onUpdatedTalkTimeLengthClick";
            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param, 0);
            if (!Convert.ToBoolean(jObject["result"].ToString()))
                SysLogsManager.Instance.AddLogs(string.Format("挂机返回错误：{0}", jObject["msg"]));
        }

        public void WriteLog(string logText)
        {
        }

        private void PublishMessageNotify()
        {
            // If EventAggregator was never assigned, no notification is sent.
            if (EventAggregator != null)
                EventAggregator.GetEvent<MessageNotifyEvent>().Publish(true);
        }
        #endregion
    }
}
