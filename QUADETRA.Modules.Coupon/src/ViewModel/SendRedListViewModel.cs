/*
 * Shows a paged history of sent red-bag orders and lets the user resend or reprint one entry.
 * SearchDatas records the page, builds a query from phone, date range and status, and posts it
 * asynchronously. SaveSuccessData maps the reply into RespondSendRedBagDTOViewModel, takes the
 * page count from the first row, and rewrites each row's send time and status code as display
 * text. The page commands move PageIndex within 1..PageCount and reuse SearchDatas. A successful
 * reprint publishes InvokePrintEvent through the injected event aggregator.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;

namespace WpfClient.Modules.Coupon.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SendRedListViewModel : ScViewModelBase
    {
        [ImportingConstructor]
        public SendRedListViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.RespondSendRedBagDTOViewModel = new DtoMapDtoModel.RespondSendRedBagDTOViewModel();
            SearchCommand = new RelayCommand(DoSearchCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand);
            ReSendCommand = new RelayCommand(DoReSendCommand);
            RePrintCommand = new RelayCommand(DoRePrintCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            // "6" matches no case in SearchDatas, so the first search sends an empty status. "5"
            // is sent as "-1", and "0" to "4" pass through unchanged.
            Status = "6";
            // Both dates default to today as yyyy-MM-dd, the same text format the query sends.
            StartDate = DateTime.Now.ToString("yyyy-MM-dd");
            EndDate = DateTime.Now.ToString("yyyy-MM-dd");
        }

        public ICommand SearchCommand { get; set; }
        public ICommand UpPageCommand { get; set; }
        public ICommand NextPageCommand { get; set; }
        public ICommand ReSendCommand { get; set; }
        public ICommand RePrintCommand { get; set; }
        public DtoMapDtoModel.RespondSendRedBagDTOViewModel RespondSendRedBagDTOViewModel { get; set; }

        /// <summary>
        /// 重新发送
        /// </summary>
        /// <param name="id"></param>
        private void DoReSendCommand(object id)
        {
            // A null parameter means no row was given, so nothing is sent.
            if (id == null) return;
             string reqStrSend= string.Format("number=1&red_bag_order_id={1}",this.Phone,id);
            // Asynchronous request whose reply is handled by SaveSuccess. The query carries
            // number=1 and the order id.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.SendRedUrl,reqStrSend,SaveSuccess);
        }

        private void SaveSuccess(JObject resultObj)
        {
            // The result field is cast to bool. On false, the server's msg text is shown and
            // nothing else happens.
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("发送成功", "提示");
        }

        private void DoRePrintCommand(object obj)
        {
            if (obj == null) return;
            // The row object arrives as the command parameter, and its discern and QR codes
            // identify the order to reprint.
            DtoMapDtoModel.CRedBagOrderDTOViewModel viewModel=obj as DtoMapDtoModel.CRedBagOrderDTOViewModel;
            string reqStr = string.Format("discern_code={0}&qr_code={1}", viewModel.DiscernCode,viewModel.QrCode);
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.RePrintRegBag, reqStr, RePrint);
        }

        private void RePrint(JObject resultObj)
        {
            if (!(bool)resultObj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultObj["msg"].ToString(), "错误提示");
                return;
            }
            // The print event is published before the confirmation message is shown.
            eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            HttpBaseHelper.Instance.ShowMessage("发送成功", "提示");
        }

        private void DoNextPageCommand()
        {
            // Next stops at PageCount.
            if (PageIndex >=PageCount) return;
            PageIndex += 1;
            SearchDatas(PageIndex);
        }

        private void DoUpPageCommand()
        {
            // Previous stops at page 1.
            if (PageIndex<=1) return;
            PageIndex -= 1;
            SearchDatas(PageIndex);
        }

        /// <summary>
        /// A new search always restarts at page 1.
        /// </summary>
        private void DoSearchCommand() { SearchDatas(1); }

        public void SearchDatas(int pageID)
        {
            // PageIndex is set before the request is sent, so the paging bounds already use the
            // requested page while the reply is pending.
            this.PageIndex = pageID;
            // Send is the highest dispatcher priority, so the query is built ahead of other queued
            // UI work.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                string status = "";
                switch (Status)
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                        status = this.Status;
                        break;
                    case "5":
                        status = "-1";
                        break;
                }
                // For page 2 with no phone and Status "6", this gives
                // "mobile=&limit=10&page=2&start=<date>&end=<date>&status=".
                string reqStrHis = string.Format("mobile={0}&limit={1}&page={2}&start={3}&end={4}&status={5}", this.Phone, int_OnePageCount, pageID, this.StartDate, this.EndDate, status);
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.SendRedListUrl, reqStrHis, SaveSuccessData);
            }));
        }

        private void SaveSuccessData(JObject jResult)
        {
            // A missing reply or a missing result field leaves the grid unchanged.
            if (jResult == null) return;
            JToken jParse = jResult["result"];
            if (jParse == null) return;
            RespondSendRedBagDTO respondSendRedBagDTO = SingleJsonConvertHelper.Instance.ConvertToJson<RespondSendRedBagDTO>(jResult.ToString());
            if (respondSendRedBagDTO == null) return;
            // Maps into the existing view-model instance, so bindings keep the same object.
            DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel<DtoMapDtoModel.RespondSendRedBagDTOViewModel, RespondSendRedBagDTO>(RespondSendRedBagDTOViewModel, respondSendRedBagDTO);
            if (RespondSendRedBagDTOViewModel.DataItems.Count > 0)
            {
                // The page count is read from the first row's Pages value.
                PageCount = RespondSendRedBagDTOViewModel.DataItems[0].CRedBagOrder.Pages;
            }
            else
            {
                // An empty result sets PageCount to 1, so at page 1 the Next guard stops paging.
                // It then shows a notice and skips row formatting.
                PageCount = 1;
                HttpBaseHelper.Instance.ShowMessage("无发送红包记录", "提示");
                return;
            }
            RespondSendRedBagDTOViewModel.DataItems.ToList().ForEach(X =>
            {
                // The stamp in each row is replaced with formatted local time text.
                X.CRedBagOrder.SendTime = StampToDateTime(X.CRedBagOrder.SendTime);
                switch (X.CRedBagOrder.Active)
                {
                    case "-1":
                        X.CRedBagOrder.Active = SendRedBagActive.作废.ToString();
                        break;
                    case "0":
                        X.CRedBagOrder.Active = SendRedBagActive.未激活.ToString();
                        break;
                    case "1":
                        X.CRedBagOrder.Active = SendRedBagActive.已发送.ToString();
                        break;
                    case "2":
                        X.CRedBagOrder.Active = SendRedBagActive.已领取.ToString();
                        break;
                    case "3":
                        X.CRedBagOrder.Active = SendRedBagActive.激活.ToString();
                        break;
                    // Any code other than -1 to 3 is shown with the send-failed name.
                    default:
                        X.CRedBagOrder.Active = SendRedBagActive.发送失败.ToString();
                        break;
                }
            });
        }

        /// <summary>
        /// 时间戳转时间
        /// </summary>
        /// <param name="timeStamp">时间戳</param>
        /// <returns></returns>
        private string StampToDateTime(string timeStamp)
        {
            // The 1970-01-01 epoch is converted to local time, so the stamps are shown in the
            // machine's time zone.
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            // Appending seven zeros turns seconds into 100-nanosecond ticks. For example, "86400"
            // becomes 864000000000 ticks, exactly one day after the epoch. A non-numeric stamp
            // makes long.Parse throw.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow).ToString("yyyy-MM-dd HH:mm:ss");
        }

        #region 属性变量

        /// <summary>
        /// Page size, sent as the limit parameter of every search.
        /// </summary>
        private const int int_OnePageCount = 10;
        private IEventAggregator eventAggregator;

        private string startDate;
        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                RaisePropertyChangedEvent("StartDate");
            }
        }
        private string endDate;
        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                RaisePropertyChangedEvent("EndDate");
            }
        }
        private string status;
        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                RaisePropertyChangedEvent("status");
            }
        }
        private string phone;
        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                RaisePropertyChangedEvent("Phone");
            }
        }

        private int int_PageCount;
        public int PageCount
        {
            get
            {
                return int_PageCount;
            }
            set
            {
                this.int_PageCount = value;
                RaisePropertyChangedEvent("PageCount");
            }
        }

        private int int_PageIndex;
        public int PageIndex
        {
            get
            {
                return int_PageIndex;
            }
            set
            {
                this.int_PageIndex = value;
                RaisePropertyChangedEvent("PageIndex");
            }
        }

        #endregion
    }
}
