/*
 * Loads and prints the detail view of the hand-over statistics. The constructor subscribes to the
 * "HandOverTodayDetailEvent" message. That message's payload is a query string with the start and
 * end time, which is kept in handOverParams and sent asynchronously to the detail endpoint; the
 * reply becomes DataSource. Printing reuses the kept string, so a print reflects whatever range
 * the last detail message carried. The preview command publishes a message that switches back to
 * the brief view.
 */
using LorveZo.DataTransportObject.HandOver;
using LorveZo.Tool.JsonConvertTool;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HandOver.Model;
using Json = Newtonsoft.Json;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverTodayStatisticsInfoViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        [ImportingConstructor]
        public HandOverTodayStatisticsInfoViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            ShowInitCommand = new RelayCommand(DoShowInitCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);

            // The handler reads MessageData with ToString, so a publisher of this message must set
            // it; the brief view model sends the "start_time=…&end_time=…" string.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("HandOverTodayDetailEvent", LoadInitDatas, true);
        }
        private void LoadInitDatas(WpfClientMessageEventArg obj)     ///加载UI页面
        {
            handOverParams = obj.MessageData.ToString();
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenHandOverTodayOnDetailedClick, handOverParams, LoadInitDatasCallback
                                                            );
        }

        /// <summary>
        /// 显示初始UI界面
        /// </summary>
        public ICommand ShowInitCommand { get; set; }

        /// <summary>
        /// 打印
        /// </summary>
        public ICommand PrintCommand { get; set; }
        /// <summary>
        /// 先保存着当前ui加载的参数用作打印用
        /// </summary>
        private string handOverParams { get; set; }
        private CurrentHandOverDetailModel _dataSource;
        public CurrentHandOverDetailModel DataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value, "DataSource"); }
        }
       
        #region 私有方法
        /// <summary>
        /// 获取今天的统计详细信息
        /// </summary>
        /// <param name="jResult"></param>
        private void LoadInitDatasCallback(Json.Linq.JObject jResult)
        {
            // When "result" is false, the reply is logged and shown, and DataSource is left
            // unchanged, so the view keeps what it last showed.
            if (!(bool)jResult["result"])
            {
                var errorMsg = string.Format("获取今日统计详细信息失败：{0}", jResult["msg"]);
                SysLogsManager.Instance.AddError(errorMsg);
                HttpBaseHelper.Instance.ShowMessage(errorMsg, "错误提示");
                return;
            }
            // Only the "data" member is serialized back to text and deserialized into the model;
            // setting DataSource through SetProperty raises the change notification the view binds
            // to.
            DataSource = SingleJsonConvertHelper.Instance.ConvertToJson<CurrentHandOverDetailModel>(jResult["data"].ToString());
        }

        /// <summary>
        /// 点击打印按钮onhandoverprintclick
        /// </summary>
        private void DoPrintCommand()
        {
            PrintForSer();
        }

        /// <summary>
        /// 发送打印请求
        /// </summary>
        private void PrintForSer()
        {
            // Every section flag is fixed at 1 here, so this print always asks for all six
            // sections, unlike the brief view, which maps its flags from its own view model.
            var requestDto = new RequestHandOverTodayStatisticsPrintDTO()
            {
                Confluence = 1,
                Debt = 1,
                Deposit = 1,
                FrontBusiness = 1,
                MemberRecharge = 1,
                Nonoperating = 1
            };
            var jsonString = SingleJsonConvertHelper.Instance.ConvertToString<RequestHandOverTodayStatisticsPrintDTO>(requestDto);
            // The serialized JSON and the kept time query are joined with "&" into one parameter
            // string.
            jsonString += string.Format("&{0}", handOverParams);
            // The call is synchronous, so the command handler waits for the reply before showing a
            // result.
            var jResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenHandOverTodayOnPrintClick, jsonString, 0);
            string msg;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jResult, out msg))
            {
                //打印成功
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                HttpBaseHelper.Instance.ShowMessage("打印成功", "消息提示");
            }
            else
            {
                var errorMsg = string.Format("打印请求失败：{0}", msg);
                HttpBaseHelper.Instance.ShowMessage(errorMsg, "错误提示");
            }
        }

        /// <summary>
        /// 点击预览按钮onhandoveronprevidewclick
        /// </summary>
        public void DoShowInitCommand()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowHandOverTodayStatisticsInitUI"));
        }
        #endregion
    }
}
