/*
 * A WPF view model that shows hall orders one page at a time from an HTTP service and opens a
 * detail window for the order the user picks. Tabs are numbered 0–3 in PageIndex. Setting
 * PageIndex converts the tab to an "active" filter with ConvertToActive and asks LoadDatas for
 * page 1. LoadDatas sends the query asynchronously, and LoadCallback passes a valid reply to
 * SetRespondHallOrderDTOViewModel, which sorts, numbers and maps the orders into
 * RespondHallOrderDTOViewModel. The paging commands read the current page number back from that
 * mapped reply. An event-aggregator message chooses the starting tab, and the detail view model's
 * refresh event reloads page 1 of the current tab.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;
using DtoMapDtoModel;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.DataTool;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.OrderManagementModel;


using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.WpfClient.Transport.ClientService;

using System.Reactive.Subjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.JsonConvertTool;

using System.Reactive.Concurrency;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Page size: every request asks for 20 rows, and LoadDatas always sends this value as the
        /// limit.
        /// </summary>
        const int int_Limit = 20;

        IEventAggregator eventAggregator;
        /// <summary>
        /// Static, so it is shared by every instance of this non-shared export. Each new instance
        /// drops the previous instance's subscription, which leaves only the most recently built
        /// one handling InitHallOrderViewEvent.
        /// </summary>
        static SubscriptionToken token;
        
        public DtoMapDtoModel.RespondHallOrderDTOViewModel RespondHallOrderDTOViewModel { get; set; }

        public HallOrderInfoViewModel HallOrderInfoViewModel { get; set; }


        public ICommand OperationCommand { get; set; }
        public ICommand NextPageCommand { get; set; }
        public ICommand UpPageCommand { get; set; }
        public ICommand Type0Command { get; set; }
        public ICommand Type1Command { get; set; }
        public ICommand Type2Command { get; set; }
        public ICommand Type3Command { get; set; }
        public ICommand SearchCommand { get; set; }

        /// <summary>
        /// Backing store for the current tab. The command handlers read it directly so that they do
        /// not trigger the reload in the PageIndex setter.
        /// </summary>
        int int_PageIndex { get; set; }

        /// <summary>
        /// Every assignment reloads page 1 for that tab, even when the value has not changed. For
        /// example, PageIndex = 3 gives Active 2, Page 1 and Limit 20, and hides the alert.
        /// </summary>
        public int PageIndex { get { return int_PageIndex; }
            set 
            { 
                int_PageIndex = value;
                RaisePropertyChangedEvent("PageIndex");
                RequestHallOrderDTO requestDTO = new RequestHallOrderDTO() 
                {
                    Active = ConvertToActive(value),
                    RequestPagingDTO = new RequestPagingDTO(){
                        Page=1,
                        Limit=int_Limit
                    }
                };
                // The alert is visible only on tab 1.
                IsShowAlert = int_PageIndex == 1 ? Visibility.Visible : Visibility.Collapsed;
                LoadDatas(requestDTO);
            }
        }
        /// <summary>
        /// ShowText and ShowTextBlock are set by DoOperationCommand just before the detail window
        /// opens; only tab 1 swaps which of them is visible.
        /// </summary>
        public Visibility ShowText { get; set; }
        public Visibility ShowTextBlock { get; set; }

        #region ctor
        [ImportingConstructor]
        public HallOrderViewModel(IEventAggregator eventAggregator)
            : base()
        {
            this.eventAggregator = eventAggregator;

            this.IsShowWaiting = false;
            // One detail-window view model is created per instance and reused for every order this
            // list opens.
            this.HallOrderInfoViewModel = new HallOrderInfoViewModel(this.eventAggregator);
            this.HallOrderInfoViewModel.WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderInfoWin.xaml", UriKind.RelativeOrAbsolute);
            // When the detail window raises Evt_Refresh, this list reloads page 1 of the current
            // tab.
            this.HallOrderInfoViewModel.Evt_Refresh += (RefreshDatas);

            RespondHallOrderDTOViewModel = new RespondHallOrderDTOViewModel();

            OperationCommand = new RelayCommand(DoOperationCommand);
            NextPageCommand = new RelayCommand(DoNextPageCommand);
            UpPageCommand = new RelayCommand(DoUpPageCommand);

            Type0Command = new RelayCommand(DoType0Command);
            Type1Command = new RelayCommand(DoType1Command);
            Type2Command = new RelayCommand(DoType2Command);
            Type3Command = new RelayCommand(DoType3Command);
            SearchCommand = new RelayCommand(DoSearchCommand);


            // Removes the earlier instance's handler, so one message does not drive two lists.
            if (token != null)
            {
                this.eventAggregator.GetEvent<WpfClientMessageEvent>().Unsubscribe(token);
            }
            token = this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                "InitHallOrderViewEvent",
                (WpfClientMessageEventArg message) =>
                {
                    // A message payload of "0" opens tab 0 with the processing toggle checked. Any
                    // other payload opens tab 3 with the audit toggle checked. Assigning PageIndex
                    // also starts the load.
                    if (message.MessageData.ToString() == "0")
                    {
                        PageIndex = 0;
                        IsProcessingChecked = true;
                    }
                    else
                    {
                        PageIndex = 3;
                        IsAuditChecked = true;
                    }
                },
                true);
        }
        #endregion

        /// <summary>
        /// A search always starts again from page 1 of the current tab.
        /// </summary>
        private void DoSearchCommand()
        {
            RequestHallOrderDTO requestDTO = new RequestHallOrderDTO()
            {
                Active = ConvertToActive(PageIndex),
                ETime = RespondHallOrderDTOViewModel.EndTime,
                Keyword = RespondHallOrderDTOViewModel.SearchContent,
                STime = RespondHallOrderDTOViewModel.StartTime,
                RequestPagingDTO = new RequestPagingDTO()
                {
                    Limit = int_Limit,
                    Page = 1
                }
            };
            LoadDatas(requestDTO);
        }

        /// <summary>
        /// Called through Evt_Refresh after the detail window reports a change.
        /// </summary>
        void RefreshDatas()
        {
            LoadDatas(new RequestHallOrderDTO() { 
                Active=ConvertToActive(PageIndex),
                RequestPagingDTO=new RequestPagingDTO(){
                    Page=1,
                    Limit=int_Limit
                }
            });
        }

        /// <summary>
        /// Type0 selects tab 3, which ConvertToActive maps to active 2.
        /// </summary>
        void DoType0Command()
        {
            PageIndex = 3;
        }

        /// <summary>
        /// Type1 selects tab 0, which maps to active 0.
        /// </summary>
        void DoType1Command()
        {
            PageIndex = 0;
        }


        #region property UserLoginViewModel AuthViewModel
        private UserLoginViewModel _authViewModel;
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set
            {
                SetProperty(ref _authViewModel, value, "AuthViewModel");
            }
        }
        #endregion

        /// <summary>
        /// Tab 1 sits behind a privilege check. The prepare action clears the displayed orders, and
        /// the success action switches to tab 1, which reloads the list.
        /// </summary>
        void DoType2Command()
        {

            Action succeedAction = () =>
            {
                PageIndex = 1;
            };

            Action prepareAction = () =>
            {
                RespondHallOrderDTOViewModel.Order.Clear();
            };

        
            UserPrivilege.ValidateAuth(PrivilegeGroup.OperationCenter, "ywcddck", succeedAction, prepareAction);
            // Exposes the authorization view model that UserPrivilege holds after the check, so
            // the view can bind to it.
            this.AuthViewModel = UserPrivilege.AuthViewModel;
  

        }

        void DoType3Command()
        {
            PageIndex = 2;
        }


        /// <summary>
        /// The next page number comes from the last mapped reply, so a reply must already have been
        /// loaded. For example, showing page 2 requests page 3. The button's enabled state follows
        /// the server's NextPage flag.
        /// </summary>
        void DoNextPageCommand()
        {
            LoadDatas(new RequestHallOrderDTO()
            {
                Active = ConvertToActive(int_PageIndex),
                RequestPagingDTO = new RequestPagingDTO(){
                    Limit=int_Limit,
                    Page=(RespondHallOrderDTOViewModel.PagingDTO.Page + 1)
                }
            });
        }

        /// <summary>
        /// Requests the page before the last mapped reply's page. The button is enabled from the
        /// server's PrevPage flag.
        /// </summary>
        void DoUpPageCommand()
        {
            LoadDatas(new RequestHallOrderDTO()
            {
                Active = ConvertToActive(int_PageIndex),
                RequestPagingDTO = new RequestPagingDTO(){
                    Limit=int_Limit,
                    Page=(RespondHallOrderDTOViewModel.PagingDTO.Page-1)
                }
            });
        }

        /// <summary>
        /// The command parameter is parsed through ToString. If it is not an integer, nothing
        /// happens.
        /// </summary>
        void DoOperationCommand(Object orderID)
        {
            int orderId = -1;
            if (Int32.TryParse(orderID.ToString(), out orderId))
            {
                OrderWaiterRelation relation = null;
                // The order/waiter relation is shared through SystemValue. OperTime is stamped
                // only when the relation is first created; later calls reuse it and only replace
                // OrderId.
                if (SystemValue.CurOrderWaiterRelation == null)
                {
                    relation = new OrderWaiterRelation();
                    relation.OperTime = DateTime.Now;
                    SystemValue.CurOrderWaiterRelation = relation;
                }
                else
                {
                    // If the stored object is not an OrderWaiterRelation, the cast yields null.
                    // OrderId is then not set, but the window still opens.
                    relation = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                }
                if (relation != null)
                {
                    relation.OrderId = orderId.ToString();
                }          

                ShowText = System.Windows.Visibility.Collapsed;
                ShowTextBlock = System.Windows.Visibility.Visible;
                // Tabs 0–3 open the detail window in Model1–Model4. Any other tab value opens
                // nothing.
                if (int_PageIndex == 0)
                {
                    this.HallOrderInfoViewModel.ShowWindow(OpenOrderInformationType.Model1, orderId);
                }
                else if (int_PageIndex == 1)
                {
                    this.HallOrderInfoViewModel.ShowWindow(OpenOrderInformationType.Model2, orderId);
                    ShowText = System.Windows.Visibility.Visible;
                    ShowTextBlock = System.Windows.Visibility.Collapsed;
                }
                else if (int_PageIndex == 2) this.HallOrderInfoViewModel.ShowWindow(OpenOrderInformationType.Model3, orderId);
                else if (int_PageIndex == 3) this.HallOrderInfoViewModel.ShowWindow(OpenOrderInformationType.Model4, orderId);
            } 
        }

        /// <summary>
        /// Maps tab to the server's active value: 0→0, 1→1, 2→-1, 3→2. Any other value passes
        /// through unchanged.
        /// </summary>
        int ConvertToActive(int pageIndex)
        {
            if (pageIndex == 2)
            {
                return -1;
            }
            else if(pageIndex == 3)
            {
                return 2;
            }
            return pageIndex;
        }

        private void SetRespondHallOrderDTOViewModel(RespondHallOrderDTO value)
        {   
            // Orders are sorted newest UpdatedTime first before mapping, so the row numbers below
            // follow that order.
            value.Order = new ObservableCollection<OrderDTO>(value.Order.OrderByDescending(it => it.COrder.UpdatedTime));
            DtoAndViewModelMapper.MapDTOToViewModel(this.RespondHallOrderDTOViewModel, value);
            if(RespondHallOrderDTOViewModel != null)
            {
                // Row numbers are 1-based and restart on every page; a page of 3 orders is
                // numbered 1, 2, 3.
                int intIndex = 0;
                RespondHallOrderDTOViewModel.Order.ToList().ForEach(X =>
                {
                    intIndex++;
                    X.COrder.Index = intIndex;
                });

                // Button states and the "page/pageCount" label (for example "2/5") come straight
                // from the server's paging data.
                RespondHallOrderDTOViewModel.NextPageBtnEnabled = RespondHallOrderDTOViewModel.PagingDTO.NextPage;
                RespondHallOrderDTOViewModel.UpPageBtnEnabled = RespondHallOrderDTOViewModel.PagingDTO.PrevPage;
                RespondHallOrderDTOViewModel.PageNo = string.Format("{0}/{1}", RespondHallOrderDTOViewModel.PagingDTO.Page, RespondHallOrderDTOViewModel.PagingDTO.PageCount);
            }
        }

        private void LoadDatas(RequestHallOrderDTO @params)
        {
            // The date and keyword filters come from the StartDate, EndDate and KeyWord
            // properties. Only Active and the page number are taken from the request. With no
            // filters, page 1 of tab 3 yields "active=2&s_time=&e_time=&keyword=&page=1&limit=20".
            string url = "active="+@params.Active.ToString();
            if (!string.IsNullOrEmpty(StartDate))
            {
                url += "&s_time=" + StartDate;
            }
            else
            {
                url += "&s_time=";
            }
            if (!string.IsNullOrEmpty(EndDate))
            {
                // Appending 23:59:59 makes the end date cover the whole of that day.
                url += "&e_time=" + EndDate + " 23:59:59";
            }
            else
            {
                url += "&e_time=";
            }
       
            // A null KeyWord adds nothing after "keyword=", because string concatenation treats
            // null as empty.
            url += "&keyword=" + KeyWord;

            url += "&page=" + @params.RequestPagingDTO.Page.ToString() + "&limit=" + int_Limit.ToString();
            // The request is asynchronous, so this method returns before any data arrives.
            // LoadCallback applies the reply later.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(
                UrlPathInfo.Instance.ScreenOrderConsoleOnSeatOrderListClick,
                url,
                LoadCallback,
                null);
        }

        private void LoadCallback(JObject resultJobj)
        {
            RespondHallOrderDTO hallOrderDTO;
            //检查回传Json结果
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondHallOrderDTO>(resultJobj, out hallOrderDTO))
            {
                SetRespondHallOrderDTOViewModel(hallOrderDTO);
            }
        }

        #region property string StartDate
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
        #endregion

        #region property string EndDate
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
        #endregion

        #region property string KeyWord
        private string keyword;
        public string KeyWord
        {
            get { return keyword; }
            set
            {
                keyword = value;
                RaisePropertyChangedEvent("KeyWord");
            }
        }
        #endregion
        


        #region property bool IsAuditChecked
        private bool _isAuditChecked;
        public bool IsAuditChecked
        {
            get { return _isAuditChecked; }
            set
            {
                _isAuditChecked = value;
                RaisePropertyChangedEvent("IsAuditChecked");
            }
        }
        #endregion

        #region property bool IsProcessingChecked
        private bool _isProcessingChecked;
        public bool IsProcessingChecked
        {
            get { return _isProcessingChecked; }
            set
            {
                _isProcessingChecked = value;
                RaisePropertyChangedEvent("IsProcessingChecked");
            }
        }
        #endregion


        #region property Visibility IsShowAlert
        /// <summary>
        /// Starts collapsed until the first PageIndex assignment sets it.
        /// </summary>
        private Visibility _isShowAlert = System.Windows.Visibility.Collapsed;
        public Visibility IsShowAlert
        {
            get { return _isShowAlert; }
            set
            {
                _isShowAlert = value;
                RaisePropertyChangedEvent("IsShowAlert");
            }
        }
        #endregion
    }
}
