/*
 * Holds the current shift's hand-over detail for binding and talks to the rest of the client
 * through the Prism event aggregator. When a "SendConfirmHandOverDatas" message arrives with an
 * outline result, it fetches the shift detail on a thread-pool delegate and replaces DataSource
 * with the reply. The pre-print command posts a request with every section flag set, and on
 * success publishes InvokePrintEvent. The overview command only publishes a message, so some other
 * subscriber opens the outline view.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using WpfClient.Modules.HandOver.Model;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.HandOver.ViewModule
{
    /// <summary>
    /// 交班信息视图模型 2016-01-07 17:16:25
    /// </summary>
    [Export]
    public class HandOverInformationViewModel : ScViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and used both to subscribe to messages and to publish print
        /// and navigation events.
        /// </summary>
        private IEventAggregator eventAggregator;
        
        
        [ImportingConstructor]
        public HandOverInformationViewModel(IEventAggregator eventAggregator,IServiceLocator serviceLocator)
        {
            // serviceLocator is a member inherited from ScViewModelBase; nothing else in this
            // class reads it.
            this.serviceLocator = serviceLocator;
            this.eventAggregator = eventAggregator;

            // An empty model is set so bindings have a non-null source before the first fetch
            // completes.
            DataSource = new CurrentHandOverDetailModel();

            // Subscribed under the "SendConfirmHandOverDatas" key, so a confirmed hand-over
            // elsewhere triggers a detail reload here.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Subscribe("SendConfirmHandOverDatas",GetConfirmHandOverResultDatas,true);

            OpenOverviewCommand
                = new RelayCommand(DoOpenOverviewCommand);
            PreparePrintCommand
                = new RelayCommand(DoPreparePrintCommand);
        }

        /// <summary>
        /// 预打印命令 2016-09-25 01
        /// </summary>
        private void DoPreparePrintCommand()
        {
            // All eight section flags are fixed at 1, so pre-print always asks for every section
            // whatever the user has chosen.
            RequestHandOverPreparePrintDTO request_dto = new RequestHandOverPreparePrintDTO()
            {
                Confluence = 1,
                Debt = 1,
                Deposit = 1,
                FrontBusiness = 1,
                MemberRecharge = 1,
                Nonoperating = 1,
                Refund = 1,
                Wrap = 1
            };

            string str_param = SingleJsonConvertHelper.Instance.ConvertToString(request_dto);

            // The call is synchronous, so the calling thread waits until the server answers.
            Newtonsoft.Json.Linq.JObject result_jo
                = HttpBaseHelper.Instance.GetRequestJObjectSync(
                    UrlPathInfo.Instance.ScreenHandOverOnPrintViewClick,
                str_param);

            string str_msg;
            // CheckJsonResult returns true on success; otherwise str_msg carries the server's
            // message, which is wrapped below.
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(result_jo, out str_msg))//操作成功
            {
                // The print event is published before the confirmation box is shown.
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                ShowMessageBox("预打印成功", "消息提示");
            }
            else
            {
                str_msg = string.Format("预打印失败：{0}", str_msg);
                ShowMessageBox(str_msg, "错误提示");
            }
        }
        /// <summary>
        /// Reloads only when the payload's result is a RequestHandOverOutLineDTO; other payloads
        /// under the same key are ignored.
        /// </summary>
        private void GetConfirmHandOverResultDatas(WpfClientMessageEventArg obj)
        {
            //获取服务器返回的交班结果，打印交班详情
            if(obj.MessageData.RequestHandOverOutLineDTOResult!=null && obj.MessageData.RequestHandOverOutLineDTOResult is RequestHandOverOutLineDTO)
            {
                GetInitDatas();//获取当班交班详情，打印
            }
        }


        private CurrentHandOverDetailModel _dataSource;
        /// <summary>
        /// 获取或设置当班交班数据 2016-09-20 21:37:26
        /// </summary>
        public CurrentHandOverDetailModel DataSource
        {
            get { return _dataSource; }
            // SetProperty raises change notification, so assigning a whole new model refreshes
            // every binding to it.
            set { SetProperty(ref _dataSource, value); }
        }

        /// <summary>
        /// 获取或设置查看总览命令 2016-09-20 20:29:44
        /// </summary>
        public ICommand OpenOverviewCommand
        { get; set; }
        /// <summary>
        /// 获取或设置打印命令 2016-09-21 19:24:08
        /// </summary>
        public ICommand PreparePrintCommand
        { get; set; }

        /// <summary>
        /// 查看总览执行命令 2016-09-20 20:34:38
        /// </summary>
        private void DoOpenOverviewCommand()
        {
            // The message carries only its key; any subscriber to "ShowOutLineUICallback" reacts
            // to it.
            eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("ShowOutLineUICallback"));
        }

        /// <summary>
        /// 获取初始数据 2016-09-21 16:59:43
        /// </summary>
        private void GetInitDatas()
        {
            //无参数
            var callback = new Func<Newtonsoft.Json.Linq.JObject>(() =>
            {
                return HttpBaseHelper.Instance.GetRequestJObjectSync(
                    UrlPathInfo.Instance.ScreenHandOverOnDetailedClick);
            });
            // BeginInvoke on a delegate runs the HTTP call on a thread-pool thread, and this
            // completion lambda also runs off the calling thread, including the DataSource
            // assignment and message boxes.
            callback.BeginInvoke((ar) =>
            {
                try
                {
                    // EndInvoke rethrows any exception raised by the HTTP call, so network
                    // failures reach the catch below.
                    Newtonsoft.Json.Linq.JObject result_jo = callback.EndInvoke(ar);
                    // If "result" is missing or not a boolean, this cast throws; the catch below logs
                    // it and shows the failure.
                    if (!(bool)result_jo["result"])
                    {
                        string str_msg = string.Format("获取当班交班详细信息失败：{0}"
                            , result_jo["msg"]);
                        SysLogsManager.Instance.AddError(str_msg);
                        ShowMessageBox(str_msg, "错误提示");
                        return;
                    }

                    // The "data" node is turned back into a string and deserialised into the
                    // model; a missing "data" node throws and is handled by the catch.
                    DataSource = SingleJsonConvertHelper.Instance.ConvertToJson<WpfClient.Modules.HandOver.Model.CurrentHandOverDetailModel>(result_jo["data"].ToString());
                }
                catch (Exception ex)
                {
                    string str_msg = string.Format("获取当班交班详细信息失败：{0}", ex.Message);
                    SysLogsManager.Instance.AddError(str_msg);
                    ShowMessageBox(str_msg, "错误提示");
                }
            }, null);
        }
    }
}
