/*
 * Queries refunded-deposit orders from the server page by page and opens one order's details in a
 * popup. The search, previous-page and next-page commands change
 * RespondRefundOrderDTOViewModel.Paging.Page and then call LoadListOfServer. That method builds a
 * query string from Start, End, OrderType and the page, fetches the list synchronously and maps
 * the result into the same view model. The operation command passes an order id to the child
 * RefundOrderInfoViewModel, which loads and shows the details. The constructor creates both view
 * models before InitData triggers the first load, because that load reads and writes Paging.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    ///  退订金查询主控
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RefundOrderUCMainViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Page size: sent as the limit of every list request and used to compute row numbers.
        /// </summary>
        const int int_Limit = 20;

        private int orderType;
        /// <summary>
        /// 订单类型
        /// </summary>
        public int OrderType
        {
            get { return orderType; }
            set
            {
                orderType = value;
                RaisePropertyChangedEvent("OrderType");
            }
        }

        private string curentSelStatus = string.Empty;

        private string start;
        /// <summary>
        /// 搜索时间框开始
        /// </summary>
        public string Start
        {
            get { return start; }
            set
            {
                start = value;
                RaisePropertyChangedEvent("Start");
            }
        }

        private string end;
        /// <summary>
        /// 搜索时间框结束
        /// </summary>
        public string End
        {
            get { return end; }
            set
            {
                end = value;
                RaisePropertyChangedEvent("End");
            }
        }
 
        
        /// <summary>
        /// 操作命令
        /// </summary>
        public ICommand OperationCommand { get; set; }
     
        /// <summary>
        /// 下一页命令
        /// </summary>
        public ICommand NextPageCommand { get; set; }

        /// <summary>
        /// 上一页命令
        /// </summary>
        public ICommand UpPageCommand { get; set; }

        /// <summary>
        /// 查找命令
        /// </summary>
        public ICommand SearchCommand { get; set; }

        /// <summary>
        /// 退订金子界面
        /// </summary>
        public RefundOrderInfoViewModel RefundOrderInfoViewModel { get; set; }

        public RespondRefundOrderDTOViewModel RespondRefundOrderDTOViewModel { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator">消息代理</param> 
        /// <param name="serviceLocator">提供一些对象的获取方式</param>
        [ImportingConstructor]
        public RefundOrderUCMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
             
            OperationCommand = new RelayCommand(DoOperationCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand);
            SearchCommand = new RelayCommand(DoSearchCommand);

            // The child popup shares this event aggregator; its WindowUri points at the XAML view
            // that appears once ShowWindow sets IsShowing.
            this.RefundOrderInfoViewModel = new RefundOrderInfoViewModel(this.eventAggregator)
            {
                WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/RefundOrderInfoView.xaml", UriKind.RelativeOrAbsolute)
            };

            // Must exist before InitData, because LoadListOfServer reads its Paging and maps the
            // response into it.
            this.RespondRefundOrderDTOViewModel = new RespondRefundOrderDTOViewModel();

            InitData();
        }

        /// <summary>
        /// 加载初始化用的数据
        /// </summary>
        private void InitData()
        {
            RequestRunUpAnAccountOrderDTO dto = new RequestRunUpAnAccountOrderDTO()
            {
                Limit = int_Limit,
                Page = 0,
                Status = "0"
            };

            //加载初始化用的数据
             LoadListOfServer();        
        }
 
        #region 单击命令

        /// <summary>
        /// 检索退订金订单
        /// </summary>
        private void DoSearchCommand()
        { 
            RespondRefundOrderDTO searchDto = new RespondRefundOrderDTO();
            DtoAndViewModelMapper.MapViewModelToDTO(this.RespondRefundOrderDTOViewModel, searchDto);
             

            // A new search always restarts at page 1, so a narrower filter is not read at a page
            // number left over from earlier browsing.
            this.RespondRefundOrderDTOViewModel.Paging.Page = 1;
             
            LoadListOfServer();
        }

        /// <summary>
        /// 上一页命令
        /// </summary>
        private void DoUpPageCommand()
        {
            RespondRefundOrderDTO searchDto = new RespondRefundOrderDTO();
            DtoAndViewModelMapper.MapViewModelToDTO(this.RespondRefundOrderDTOViewModel, searchDto);

            // The page number does not go below 1.
            if (this.RespondRefundOrderDTOViewModel.Paging.Page <= 1)
            {
                return;
            }
            // Steps back one page; the guard above has already returned when the page is 1 or
            // lower.
            this.RespondRefundOrderDTOViewModel.Paging.Page = this.RespondRefundOrderDTOViewModel.Paging.Page - 1;
             
            LoadListOfServer();
        }

        /// <summary>
        /// 下一页命令
        /// </summary>
        private void DoNextPageCommand()
        {
            RespondRefundOrderDTO searchDto = new RespondRefundOrderDTO();
            DtoAndViewModelMapper.MapViewModelToDTO(this.RespondRefundOrderDTOViewModel, searchDto);

            // Advances one page and reloads; whatever the server returns for that page replaces
            // the list.
            this.RespondRefundOrderDTOViewModel.Paging.Page = this.RespondRefundOrderDTOViewModel.Paging.Page + 1;
            
            LoadListOfServer();
        }

        /// <summary>
        /// 操作命令
        /// </summary>
        private void DoOperationCommand(object orderID)
        {
            int intId; 
            // The parameter must not be null, because ToString is called on it; text that does not
            // parse as an integer opens no window.
            if (int.TryParse(orderID.ToString(), out intId))
            {
                this.RefundOrderInfoViewModel.ShowWindow(intId);
            }
        }
 
        #endregion

        private void LoadListOfServer()
        {
            #region 参数定义

            RespondRefundOrderDTO resultDto = null;
            string strResultDesc = string.Empty;
            string strPrarms = string.Empty;

            // Slashes become dashes and the start gets a midnight time; an empty Start sends
            // "start=" with no value.
            if (!string.IsNullOrEmpty(this.Start))
            {
                strPrarms = "start=" + this.Start.Replace("/", "-") + " 0:00:00";
            }
            else
            {
                strPrarms = "start=";
            }

            // The end gets 23:59:59, so the whole end day is included; an empty End sends "&end=".
            if (!string.IsNullOrEmpty(this.End))
            {
                strPrarms += "&end=" + this.End.Replace("/", "-") + " 23:59:59";
            }
            else
            {
                strPrarms += "&end=";
            }

            //类型
            if (this.OrderType == 0)
            {
                // OrderType 0 sends none, 1 sends c_takeaway and 2 sends c_seat_order; any other
                // value, negatives included, falls through to c_reservation.
                strPrarms += "&type=none";
            }
            else if (this.OrderType == 1)
            {
                strPrarms += "&type=c_takeaway";
            }
            else if (this.OrderType == 2)
            {
                strPrarms += "&type=c_seat_order";
            }
            else
            {
                strPrarms += "&type=c_reservation";
            }

            //当前页
            strPrarms += "&page=" + RespondRefundOrderDTOViewModel.Paging.Page.ToString();

            // The limit is always int_Limit, whichever command caused the load.
            strPrarms += "&limit=" + int_Limit.ToString();

            #endregion

            // Fetched with the Sync variant and used on the next line, so the list is filled
            // before this method returns.
            JObject resultObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CRefundList, strPrarms);
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondRefundOrderDTO>(resultObj, out resultDto, out strResultDesc))
            {
                // Mapping replaces the list with the server's page before the rows are numbered
                // below.
                DtoAndViewModelMapper.MapDTOToViewModel(RespondRefundOrderDTOViewModel, resultDto);

                // Row numbers continue from earlier pages: on page 3 with a limit of 20 the start
                // index is 40, so the rows get 41, 42 and so on.
                int intPageIndex = (RespondRefundOrderDTOViewModel.Paging.Page - 1) * int_Limit;
                RespondRefundOrderDTOViewModel.OrderItems.ToList().ForEach(x => { x.Xh = intPageIndex + 1; intPageIndex++; });
                 
            }
            else
            {
                 
                // The failure text is prefixed, written to the system log and shown to the user;
                // the list keeps its previous contents.
                strResultDesc = string.Format("获取退订金订单列表失败：{0}", strResultDesc);
                SysLogsManager.Instance.AddError(strResultDesc, "");
                HttpBaseHelper.Instance.ShowMessage(strResultDesc, "错误提示");
            }
        } 
    }
}
