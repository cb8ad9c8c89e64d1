/*
 * Shows one past hand-over record and prints it with the sections the user ticks. A
 * "LoadHandOverDetailsData" message supplies the record id, which is kept in strJbId and used to
 * fetch the detail synchronously into DataSource. The print command reuses that stored id and
 * turns the six checkbox properties into 0/1 query flags before sending the request and publishing
 * InvokePrintEvent. Loading therefore has to happen before printing, or the id sent is empty. A
 * separate command publishes "ShowHandOverRecords" to go back to the record list.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Input;
using WpfClient.Modules.HandOver.Model;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
namespace WpfClient.Modules.HandOver.ViewModule
{
    /// <summary>
    /// 交班记录详细ViewModel
    /// 创建日期：2016.09.09 21:10
    /// </summary>
    [Export]
    public class HandOverLogDetailViewModel : ScViewModelBase
    {
        /// <summary>
        /// 事件处理器 2016-01-07 16:42:32
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private HandOverLogDetailModel _dataSource;
        /// <summary>
        /// 交班记录详细数据源
        /// </summary>
        public HandOverLogDetailModel DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                // SetProperty raises change notification, so a newly loaded record refreshes the
                // view.
                SetProperty(ref _dataSource, value);
            }
        }

        /// <summary>
        /// 打印
        /// 创建日期：2016.09.09 21:10
        /// </summary>
        public ICommand PrintCommand { get; set; }
        
        /// <summary>
        /// 展示交班记录
        /// 创建日期：2016.09.09 21:10
        /// </summary>
        public ICommand ShowHandOverRecrodsCommand { get; set; }

        /// <summary>
        /// Id of the record most recently loaded; it stays empty until the first load message
        /// arrives.
        /// </summary>
        private string strJbId = string.Empty;

        [ImportingConstructor]
        public HandOverLogDetailViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            PrintCommand = new RelayCommand(DoPrintCommand);
            ShowHandOverRecrodsCommand = new RelayCommand(ShowHandOverRecrodsUI);

            // Registers for "LoadHandOverDetailsData" messages, whose payload is the record id
            // used by the load and the later print.
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Subscribe("LoadHandOverDetailsData", LoadHandOverDetailsData, true);
        }

        /// <summary>
        /// 页面打印请求命令
        /// </summary>
        private void DoPrintCommand()
        {
            string str_params = string.Empty;
            // Flags are appended in a fixed order. For example, id 15 with only Debt ticked gives
            // "id=15&confluence=0&front_business=0&member_recharge=0&debt=1&deposit=0&nonoperating=0".
            // The id is appended as is.
            str_params = "id=" + strJbId;
            #region 添加确认交班的摘要信息
            if (Confluence)//勾选了
            {
                str_params += "&confluence=1";
            }
            else//没有勾选 
            {
                str_params += "&confluence=0";
            }
            if (FrontBusiness)
            {
                str_params += "&front_business=1";
            }
            else
            {
                str_params += "&front_business=0";
            }
            if (MemberRecharge)
            {
                str_params += "&member_recharge=1";
            }
            else
            {
                str_params += "&member_recharge=0";
            }
            if (Debt)
            {
                str_params += "&debt=1";
            }
            else
            {
                str_params += "&debt=0";
            }
            if (Deposit)
            {
                str_params += "&deposit=1";
            }
            else
            {
                str_params += "&deposit=0";
            }
            if (Nonoperating)
            {
                str_params += "&nonoperating=1";
            }
            else
            {
                str_params += "&nonoperating=0";
            }
            #endregion
            // The reply is not read; the print event below is published whatever the server
            // returns.
            Newtonsoft.Json.Linq.JObject result_jo
                = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.ScreenHandOverOnHandOverPrintClick,
                str_params);

            //调用发生web打印请求
            _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
        }

        private void ShowHandOverRecrodsUI()
        {
            // The message carries only its key; the subscriber to "ShowHandOverRecords" decides
            // what to show.
            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                .Publish(new WpfClientMessageEventArg("ShowHandOverRecords"));// HandOverRecordsView
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="eventArg"></param>
        private void LoadHandOverDetailsData(WpfClientMessageEventArg eventArg)
        {
            // The payload is stored through ToString, so whatever object the sender attached
            // becomes the id text; a null payload throws here.
            strJbId = eventArg.MessageData.ToString();
            Newtonsoft.Json.Linq.JObject result_jo
                = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.ScreenHandOverOnHandOverClick,
                "id=" + strJbId);
            // A missing or non-boolean "result" makes this cast throw, and this method has no
            // catch.
            if (!(bool)result_jo["result"])//操作失败
            {
                string str_msg = string.Format("获取交班记录失败：{0}", result_jo["msg"]);
                ShowMessageBox(str_msg, "错误提示");
                // Failures are shown to the user and logged, and DataSource keeps its previous
                // record.
                SysLogsManager.Instance.AddError(str_msg);
                return;
            }
            // The "data" node is re-serialised and deserialised into the detail model, replacing
            // the bound DataSource.
            DataSource = SingleJsonConvertHelper.Instance.ConvertToJson<WpfClient.Modules.HandOver.Model.HandOverLogDetailModel>(result_jo["data"].ToString());
        }
        #region 添加（a）摘要信息
        
        /// <summary>
        /// These six flags feed only the query string built by the print command; each setter
        /// raises notification by a literal name that must match its property.
        /// </summary>
        private bool confluence;
        /// <summary>
        /// 摘要信息
        /// </summary>
        public bool Confluence
        {
            get { return confluence; }
            set
            {
                confluence = value;
                // Notification is raised even when the value is unchanged.
                RaisePropertyChangedEvent("Confluence");
            }
        }

        private bool frontBusiness;
        /// <summary>
        /// 前场业务
        /// </summary>
        public bool FrontBusiness
        {
            get { return frontBusiness; }
            set
            {
                frontBusiness = value;
                RaisePropertyChangedEvent("FrontBusiness");
            }
        }

        private bool memberRecharge;
        /// <summary>
        /// 会员充值
        /// </summary>
        public bool MemberRecharge
        {
            get { return memberRecharge; }
            set
            {
                memberRecharge = value;
                RaisePropertyChangedEvent("MemberRecharge");
            }
        }

        private bool debt;
        /// <summary>
        /// 债务挂账
        /// </summary>
        public bool Debt
        {
            get { return debt; }
            set
            {
                debt = value;
                RaisePropertyChangedEvent("Debt");
            }
        }

        private bool deposit;
        /// <summary>
        /// 押金
        /// </summary>
        public bool Deposit
        {
            get { return deposit; }
            set
            {
                deposit = value;
                RaisePropertyChangedEvent("Deposit");
            }
        }

        private bool nonoperating;
        /// <summary>
        /// 非经营项目
        /// </summary>
        public bool Nonoperating
        {
            get { return nonoperating; }
            set
            {
                nonoperating = value;
                RaisePropertyChangedEvent("Nonoperating");
            }
        }
        #endregion
    }
}
