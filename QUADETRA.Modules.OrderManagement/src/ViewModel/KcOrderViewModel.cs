/*
 * Drives an order list screen with three tabs (in progress, completed, cancelled), a search box
 * and paging, and opens a detail window for a chosen order. Every load goes through LoadDatas,
 * which builds a query string and sends an asynchronous GET request; the reply arrives in
 * LoadDataCallback and is mapped onto the shared RespondKcOrderDTOViewModel. Setting PageIndex
 * switches the tab and reloads page 1. Search and paging also carry the date and keyword filters.
 * After each successful load, a background thread adds seat numbers to the serials of mobile and
 * mini-program orders.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// MEF gives each importer its own new instance because of the NonShared creation policy.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class KcOrderViewModel : ScViewModelBase
    {
        #region 字段

        /// <summary>
        /// Page size sent with every request; LoadDatas overwrites whatever limit the caller put in
        /// the request with this value.
        /// </summary>
        const int int_Limit = 20;

        IEventAggregator eventAggregator;
        UserLoginViewModel _authViewModel;

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        [ImportingConstructor]
        public KcOrderViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // The detail view model is created per instance, is handed the same event aggregator,
            // and gets the XAML window it will open.
            KcOrderInfoViewModel = new KcOrderInfoViewModel(eventAggregator) { WindowUri = new Uri(@"QUADETRA.Modules.OrderManagement;component/View/KcOrderInfoWin.xaml", UriKind.RelativeOrAbsolute) };
            // When the detail window raises Evt_Refresh, the current tab is reloaded from page 1
            // without the search filters.
            KcOrderInfoViewModel.Evt_Refresh += RefreshDatas;

            
            // Must exist before the first load, because the response is mapped into this existing
            // object rather than replacing it.
            RespondKcOrderDTOViewModel = new RespondKcOrderDTOViewModel();
            OperationCommand = new RelayCommand(new Action<object>(DoOperationCommand));
            NextPageCommand = new RelayCommand(new Action(DoNextPageCommand));
            UpPageCommand = new RelayCommand(new Action(DoUpPageCommand));
            Type1Command = new RelayCommand(new Action(DoType1Command));
            Type2Command = new RelayCommand(new Action(DoType2Command));
            Type3Command = new RelayCommand(new Action(DoType3Command));
            SearchCommand = new RelayCommand(new Action(DoSearchCommand));

            //加载待处理的数据
            PageIndex = 0;
        }

        #region 私有方法

        /// <summary>
        /// 刷新大厅
        /// </summary>
        /// <param name="arg"></param>
        void Refresh(WpfClientMessageEventArg arg)
        {
            var requestParam = new RequestHallOrderDTO
            {
                Active = ConvertToActive(PageIndex),
                RequestPagingDTO = new RequestPagingDTO
                {
                    Page = 1,
                    Limit = int_Limit
                }
            };
            LoadDatas(requestParam);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        void DoSearchCommand()
        {
            // A search always restarts at page 1 on the current tab, with the current dates and
            // keyword.
            RequestHallOrderDTO modelData = new RequestHallOrderDTO
            {
                Active = ConvertToActive(PageIndex),
                ETime = this.EndDate,
                Keyword = this.SearchContent,
                STime = this.StartDate,
                RequestPagingDTO = new RequestPagingDTO { Limit = int_Limit, Page = 1 }
            };
            LoadDatas(modelData);
        }

        /// <summary>
        /// 刷新数据时调用
        /// </summary>
        void RefreshDatas()
        {
            // Reloads page 1 of the current tab with no date or keyword filter, so any active
            // search is dropped.
            var requestParam = new RequestHallOrderDTO
            {
                Active = ConvertToActive(PageIndex),
                RequestPagingDTO = new RequestPagingDTO
                {
                    Page = 1,
                    Limit = int_Limit
                }
            };
            LoadDatas(requestParam);
        }

        /// <summary>
        /// 点击全部
        /// </summary>
        void DoType1Command()
        {
            // Assigning the property, not the backing field, is what triggers the reload in the
            // PageIndex setter.
            PageIndex = 0;
        }

        /// <summary>
        /// 权限认证
        /// </summary>
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value, "AuthViewModel"); }
        }

        /// <summary>
        /// 点击完成
        /// </summary>
        void DoType2Command()
        {
            // On success the completed tab is selected, which loads it through the setter; on
            // failure the current list is emptied so no orders stay visible.
            Action fnSucess = () => PageIndex = 1;
            Action fnFail = () => RespondKcOrderDTOViewModel.Order.Clear();
            // The checked permission key is passed as a literal. The auth view model is then
            // exposed through AuthViewModel so the view can bind to it.
            UserPrivilege.ValidateAuth(PrivilegeGroup.POS收银, "ywcddck", fnSucess, fnFail);
            this.AuthViewModel = UserPrivilege.AuthViewModel;
        }

        /// <summary>
        /// 点击撤销
        /// </summary>
        void DoType3Command()
        {
            PageIndex = 2;
        }

        /// <summary>
        /// 下一页
        /// </summary>
        void DoNextPageCommand()
        {
            // The page number is relative to the page in the last response, so on page 2 of 5 this
            // asks for page 3. The tab is read from the backing field, and the search filters are
            // kept.
            LoadDatas(new RequestHallOrderDTO
            {
                Active = ConvertToActive(int_PageIndex),
                ETime = this.EndDate,
                Keyword = this.SearchContent,
                STime = this.StartDate,
                RequestPagingDTO = new RequestPagingDTO
                {
                    Limit = int_Limit,
                    Page = RespondKcOrderDTOViewModel.PagingDTO.Page + 1
                }
            });
        }

        /// <summary>
        /// 上一页
        /// </summary>
        void DoUpPageCommand()
        {
            // Same as the next-page request but one page back; page 2 becomes page 1.
            LoadDatas(new RequestHallOrderDTO
            {
                Active = ConvertToActive(int_PageIndex),
                ETime = this.EndDate,
                Keyword = this.SearchContent,
                STime = this.StartDate,
                RequestPagingDTO = new RequestPagingDTO
                {
                    Limit = int_Limit,
                    Page = RespondKcOrderDTOViewModel.PagingDTO.Page - 1
                }
            });
        }

        /// <summary>
        /// 点击操作按钮
        /// </summary>
        /// <param name="order"></param>
        void DoOperationCommand(object order)
        {
            // The tab index picks the mode the detail window opens in. Any index other than 0, 1
            // or 2 opens nothing.
            if (int_PageIndex == 0)
                this.KcOrderInfoViewModel.ShowWindow(enumAction.进行中, (KcOrderDTOViewModel)order);
            else if (int_PageIndex == 1)
                this.KcOrderInfoViewModel.ShowWindow(enumAction.已完成, (KcOrderDTOViewModel)order);
            else if (int_PageIndex == 2)
                this.KcOrderInfoViewModel.ShowWindow(enumAction.已取消, (KcOrderDTOViewModel)order);
        }

        /// <summary>
        /// 订单转换 0-处理中, 1-已完成, 2-已撤销
        /// </summary>
        /// <param name="pageIndex"></param>
        int ConvertToActive(int pageIndex)
        {
            // Maps the tab index to the server's active value: 0 stays 0, 1 stays 1, and 2
            // (cancelled) becomes -1.
            if (pageIndex == 2)
                return -1;
            return pageIndex;
        }

        /// <summary>
        /// 设置DtoMapDto转换
        /// </summary>
        /// <param name="value"></param>
        void SetRespondHallOrderDTOViewModel(RespondKcOrderDTO value)
        {
            // Copies the response into the existing list view model, so bindings to that object
            // keep working.
            DtoAndViewModelMapper.MapDTOToViewModel(RespondKcOrderDTOViewModel, value);
            if (RespondKcOrderDTOViewModel == null)
                return;

            //统计行号
            int intIndex = 0;
            // Numbers rows from 1 in list order, so three orders get Index 1, 2 and 3.
            RespondKcOrderDTOViewModel.Order.ToList().ForEach(X =>
            {
                intIndex++;
                X.Index = intIndex;
            });

            // The paging buttons follow the server's next and previous page flags, which keeps the
            // page requests within range.
            RespondKcOrderDTOViewModel.NextPageBtnEnabled = RespondKcOrderDTOViewModel.PagingDTO.NextPage;
            RespondKcOrderDTOViewModel.UpPageBtnEnabled = RespondKcOrderDTOViewModel.PagingDTO.PrevPage;
            // Shows the current page over the page count, for example "2/5".
            RespondKcOrderDTOViewModel.PageNo = String.Format("{0}/{1}", RespondKcOrderDTOViewModel.PagingDTO.Page, RespondKcOrderDTOViewModel.PagingDTO.PageCount);

            //APP订单，查询对应的座位编号
            if (RespondKcOrderDTOViewModel.Order.Count > 0)
            {
                // Seat lookups run on a background thread so the load callback does not wait for a
                // lookup per order. Being a background thread, it does not keep the process alive.
                Thread thread = new Thread(RefreshSeatNumber);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// APP订单，查询对应的座位编号
        /// </summary>
        private void RefreshSeatNumber()
        {
            try
            {
                // Any exception in the loop, including from the seat lookup, ends it silently, and
                // later orders keep their serials unchanged.
                foreach (KcOrderDTOViewModel item in RespondKcOrderDTOViewModel.Order)
                {
                    // Only orders whose source is one of these four values get a seat number.
                    if (item.OrderFrom.Equals("手机") || item.OrderFrom.Equals("Mobile") || item.OrderFrom.Equals("微信小程序") || item.OrderFrom.Equals("small_program"))
                    {
                        string seatId = "";
                        seatId = SeatService.GetSnackSeatId(item.ID);
                        // Appends the seat id to the serial; seat id "5" adds "(5号桌)".
                        item.Serial += string.Format("({0}号桌)", seatId);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 通过网络请求获得订单数据
        /// </summary>
        /// <param name="param"></param>
        void LoadDatas(RequestHallOrderDTO param)
        {
            // The limit in the request is reset to the fixed page size, whatever the caller set.
            param.RequestPagingDTO.Limit = int_Limit;

            // For tab 2 with no dates or keyword on page 1, the query becomes
            // "active=-1&keyword=&page=1&limit=20".
            string strUrlQuery = "active=" + param.Active.ToString();
            if (!string.IsNullOrEmpty(param.STime))
            {
                strUrlQuery += "&start_time=" + param.STime;
            }
            if (!string.IsNullOrEmpty(param.ETime))
            {
                // The end date gets " 23:59:59" appended so that the whole end day falls within
                // the range.
                strUrlQuery += "&end_time=" + param.ETime + " 23:59:59" ;
            }
            // The keyword parameter is always sent, empty when there is no keyword; the start and
            // end times are sent only when set.
            strUrlQuery += "&keyword=" + (string.IsNullOrEmpty(param.Keyword) ? "" : param.Keyword);
            strUrlQuery += "&page=" + param.RequestPagingDTO.Page.ToString() + "&limit=" + int_Limit.ToString();
            // Results come back only through LoadDataCallback; nothing is returned here.
            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.KcSnackList, strUrlQuery, LoadDataCallback, null);
        }

        /// <summary>
        /// 订单数据加载完成
        /// </summary>
        /// <param name="resultjobj"></param>
        void LoadDataCallback(JObject resultjobj)
        {
            RespondKcOrderDTO responModel;
            // Only a response that passes the JSON check updates the list; otherwise the previous
            // list, paging and row numbers stay as they are.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<RespondKcOrderDTO>(resultjobj, out responModel))
            {
                SetRespondHallOrderDTOViewModel(responModel);
            }
        }
         

        #endregion

        #region 属性

        /// <summary>
        /// 订单详情ViewModel
        /// </summary>
        public KcOrderInfoViewModel KcOrderInfoViewModel { get; set; }

        /// <summary>
        /// 订单列表数据
        /// </summary>
        public RespondKcOrderDTOViewModel RespondKcOrderDTOViewModel { get; set; }

        /// <summary>
        /// 请求参数
        /// </summary>
        public RequestHallOrderDTOViewModel RequestHallOrderDTOViewModel { get; set; }

        /// <summary>
        /// 分类命令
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
        /// 全部命令
        /// </summary>
        public ICommand Type1Command { get; set; }

        /// <summary>
        /// 点击已完成命令
        /// </summary>
        public ICommand Type2Command { get; set; }

        /// <summary>
        /// 点击已撤销命令
        /// </summary>
        public ICommand Type3Command { get; set; }

        /// <summary>
        /// 搜索命令
        /// </summary>
        public ICommand SearchCommand { get; set; }


        /// <summary>
        /// Backing store for the tab index. Paging and the operation button read it directly, and
        /// writing it directly changes the tab without a reload.
        /// </summary>
        int int_PageIndex { get; set; }
        /// <summary>
        /// 页面索引
        /// </summary>
        public int PageIndex
        {
            get { return int_PageIndex; }
            set
            {
                // The new value is stored before the load, so ConvertToActive and any later reads
                // see the new tab.
                int_PageIndex = value;

                RaisePropertyChangedEvent("PageIndex");

                // The alert is visible only on the completed tab (index 1) and collapsed on the
                // others.
                IsShowAlert = int_PageIndex == 1 ? Visibility.Visible : Visibility.Collapsed;
                // Every tab change, including setting the same tab again, reloads page 1 without
                // the search filters.
                LoadDatas(new RequestHallOrderDTO {
                    Active = ConvertToActive(value),
                    RequestPagingDTO = new RequestPagingDTO {
                        Page = 1,
                        Limit = int_Limit
                    }
                });
            }
        }

        /// <summary>
        /// 是否显示提醒
        /// </summary>
        public Visibility IsShowAlert
        {
            get { return _isShowAlert; }
            set
            {
                _isShowAlert = value;
                RaisePropertyChangedEvent("IsShowAlert");
            }
        }
        /// <summary>
        /// The alert starts collapsed until a tab change sets it.
        /// </summary>
        Visibility _isShowAlert = Visibility.Collapsed;

   
        /// <summary>
        /// These are free-form date strings passed straight into the query. The search command
        /// and paging use StartDate, EndDate and SearchContent. Tab switches ignore them.
        /// </summary>
        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                RaisePropertyChangedEvent("StartDate");
            }
        }
        /// <summary>
        /// Gets " 23:59:59" appended when it is sent, so a plain date here covers that whole day.
        /// </summary>
        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                RaisePropertyChangedEvent("EndDate");
            }
        }
        public string SearchContent
        {
            get { return searchContent; }
            set
            {
                searchContent = value;
                RaisePropertyChangedEvent("SearchContent");
            }
        }

        string startDate;
        string endDate;
        string searchContent;
        #endregion
    }
}
