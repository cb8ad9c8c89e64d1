/*
 * Drives the reservation-record list: four state tabs, paging, date and keyword search, printing
 * of checked rows, and detail and reverse-settle windows. Every tab switch, search, page step or
 * refresh goes through RequestData. RequestData serialises RequestPredetermineRecordDTO and posts
 * it asynchronously, and AsyncLoadDatasCallback maps the reply into
 * RespondPredetermineByStateDTOViewModel and numbers the rows. Setting TabIndex triggers a reload
 * by itself, so the "LoadReservationRecordsEvent" handler only needs to assign it. The request DTO
 * is shared state: its PageID, Active, dates and keyword carry over between calls until a tab
 * switch or search sets the page back to 1. Instances are non-shared, and each one subscribes to
 * the aggregator in its constructor.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.DZC;
using MiviDor.PrintHelper;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PredetermineRecordViewModel : ScViewModelBase
    {
        #region 字段
        IEventAggregator _evtAggregator;
        //请求参数
        public RequestPredetermineRecordDTO RequestPredetermineRecordDTO;

        //回应数据
        public DtoMapDtoModel.RespondPredetermineByStateDTOViewModel RespondPredetermineByStateDTOViewModel { get; set; }

        string _eatingName;
        int _tabIndex;
        private Visibility _orderInfo;
        private PredetermineInfoViewModel _predetermineInfoViewModel;
        private Visibility dishesViewVisible;
        private Visibility blackOpacityVisible;
        private object content;
        private string startDate;
        private string endDate;
        private string keyword;
        /// <summary>
        /// Page size. It is sent as the request Limit and also used to number rows across pages, so
        /// the two always agree.
        /// </summary>
        private int _pageRowCount = 10;
        /// <summary>
        /// The print button stays hidden until Type2Command turns it on for tab 1.
        /// </summary>
        private Visibility _printVisible = Visibility.Collapsed;
        private bool _isRadio0Checked = true;
        #endregion

        public bool IsRadio0Checked
        {
            get { return _isRadio0Checked; }
            set { _isRadio0Checked = value; RaisePropertyChangedEvent("IsRadio0Checked"); }
        }
        private bool _isRadio1Checked;
        public bool IsRadio1Checked
        {
            get { return _isRadio1Checked; }
            set { _isRadio1Checked = value; RaisePropertyChangedEvent("IsRadio1Checked"); }
        }

        #region 构造函数
        [ImportingConstructor]
        public PredetermineRecordViewModel(IEventAggregator eventAggregator)
        {
            OrderInfoState = Visibility.Collapsed;
            DishesViewVisible = Visibility.Collapsed;
            BlackOpacityVisible = Visibility.Collapsed;
            _evtAggregator = eventAggregator;
            InitEventAggregator();
            LoadCommand();
            // This must be assigned before the "LoadReservationRecordsEvent" subscription below
            // can fire, because setting TabIndex writes PageID and Active into this object.
            RequestPredetermineRecordDTO = new RequestPredetermineRecordDTO()
            {
                Limit = _pageRowCount,
                PageID = 1,
                Active = 0,
            };
            RespondPredetermineByStateDTOViewModel = new DtoMapDtoModel.RespondPredetermineByStateDTOViewModel();
            this.PredetermineInfoViewModel = new PredetermineInfoViewModel(_evtAggregator)
            {
                WindowUri = new Uri("QUADETRA.Modules.ReservationModule;component/View/PredetermineInfoWin.xaml", UriKind.RelativeOrAbsolute),
            };
            // When the detail window raises its refresh, the current page is reloaded with the
            // filters already stored in the request.
            this.PredetermineInfoViewModel.Evt_Refresh += RefreshDatas;
            //反结账
            this.BackSettleAccountsViewModel = new BackSettleAccountsViewModel(_evtAggregator);
            this.BackSettleAccountsViewModel.WindowUri = new Uri("QUADETRA.Modules.ReservationModule;component/View/BackSettleAccountsWindow.xaml", UriKind.RelativeOrAbsolute);
            // Closing reverse-settle goes through CloseBackSettleAccountsViewModel, which also
            // hides the order-info panel.
            this.BackSettleAccountsViewModel.CloseCommand = new RelayCommand(CloseBackSettleAccountsViewModel);

            _evtAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHallOrderInfoByReservation", ShowHallOrderInfoByReservationCallback, true);
            _evtAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("RefreshPredetermineMainUI", RefreshUI, true);

            // The default range shown in the response model runs from three calendar months back
            // up to today, both formatted yyyy-MM-dd.
            RespondPredetermineByStateDTOViewModel.StartDate = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");
            RespondPredetermineByStateDTOViewModel.EndDate = DateTime.Now.ToString("yyyy-MM-dd");

            _evtAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("LoadReservationRecordsEvent", (arg) =>
            {
                // MessageData picks the radio and the tab together. Assigning TabIndex reloads
                // page 1 for that state, so with 1 the request goes out with Active 1.
                IsRadio0Checked = arg.MessageData == 0;
                IsRadio1Checked = arg.MessageData == 1;
                TabIndex = arg.MessageData;
            }, true);
        }
        #endregion

        #region 命令
        private void LoadCommand()
        {
            OperationItemCommand = new RelayCommand(DoOperationItem);

            UpPageCommand = new RelayCommand(DoUpPage);

            NextPageCommand = new RelayCommand(DoNextPage);

            SearchCommand = new RelayCommand(DoSearch);

            Type1Command = new RelayCommand(DoType1Command);

            Type2Command = new RelayCommand(DoType2Command);

            Type3Command = new RelayCommand(DoType3Command);

            Type4Command = new RelayCommand(DoType4Command);

            PrintSelect = new RelayCommand(DoPrintSelect);

            //反结账
            BackSettleAccountsCommand = new RelayCommand(DoBackSettleAccountsCommand);
            CloseHallOrderInfoWinCommand = new RelayCommand(DoCloseHallOrderInfoWinCommand);
        }

        private void RefreshDatas()
        {
            RequestData();
        }
        public string EatingName
        {
            get { return _eatingName; }
            set
            {
                _eatingName = value;
                RaisePropertyChangedEvent("EatingName");
            }
        }
        /// <summary>
        /// Only the close command for the dishes view is built here. Collapsing DishesViewVisible
        /// also hides the dark overlay through its setter. DZCHandler is then closed, and
        /// "SetMainSeatsStatus" is published.
        /// </summary>
        private void InitEventAggregator()
        {
            CloseCheckOutInfoCommand = new RelayCommand(() =>
            {
                DishesViewVisible = Visibility.Collapsed;

                DZCHandler.Instance.Close();
                _evtAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetMainSeatsStatus"));
            });
        }
        #region Tab切换

        public int TabIndex
        {
            get { return _tabIndex; }
            set
            {
                // The setter always reloads, even when the same index is assigned again; this is
                // how a repeated click refreshes the list.
                _tabIndex = value;
                RaisePropertyChangedEvent("TabIndex");
                DoTabControlSelectChanged(value);
                // The print button belongs only to tab 1, so it is hidden on any other tab after
                // the reload has been started.
                if (value != 1 && PrintVisible != Visibility.Collapsed)
                {
                    PrintVisible = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// 订单消息详细 Visibility
        /// </summary>
        public Visibility OrderInfoState
        {
            get { return _orderInfo; }
            set
            {
                _orderInfo = value;
                RaisePropertyChangedEvent("OrderInfoState");
            }
        }

        /// <summary>
        /// 切换到全部预定
        /// </summary>
        public ICommand Type1Command { get; set; }

        /// <summary>
        /// 切换到已到店预订
        /// </summary>
        public ICommand Type2Command { get; set; }

        /// <summary>
        /// 切换到未到店预订
        /// </summary>
        public ICommand Type3Command { get; set; }

        /// <summary>
        /// 切换到过期
        /// </summary>
        public ICommand Type4Command { get; set; }

        /// <summary>
        /// 打印预订
        /// </summary>
        public ICommand PrintSelect { get; set; }

        /// <summary>
        /// 关闭菜品详情
        /// </summary>
        public ICommand CloseCheckOutInfoCommand { get; set; }

        /// <summary>
        /// 操作项
        /// </summary>
        public ICommand OperationItemCommand { get; set; }

        /// <summary>
        /// 上一页
        /// </summary>
        public ICommand UpPageCommand { get; set; }

        /// <summary>
        /// 下一页
        /// </summary>
        public ICommand NextPageCommand { get; set; }

        /// <summary>
        /// 查询
        /// </summary>
        public ICommand SearchCommand { get; set; }

        /// <summary>
        /// 反结账
        /// </summary>
        public ICommand BackSettleAccountsCommand { get; set; }

        /// <summary>
        /// 关闭反结账
        /// </summary>
        public ICommand CloseHallOrderInfoWinCommand { get; set; }

        /// <summary>
        /// 订单详情信息模型
        /// </summary>
        public PredetermineInfoViewModel PredetermineInfoViewModel
        {
            get { return _predetermineInfoViewModel; }
            set
            {
                _predetermineInfoViewModel = value;
                RaisePropertyChangedEvent("PredetermineInfoViewModel");
            }
        }

        /// <summary>
        /// 反结账
        /// </summary>
        public BackSettleAccountsViewModel BackSettleAccountsViewModel { get; set; }

        #endregion
        #endregion
        #region 函数

        private void LoadUI()
        {
            // The request object is replaced entirely, which discards dates, keyword and state
            // filter before reloading page 1 with Active 0.
            RequestPredetermineRecordDTO = new RequestPredetermineRecordDTO()
            {
                Limit = _pageRowCount,
                PageID = 1,
                Active = 0,
            };
            RequestData();
        }
        private void RefreshUI(WpfClientMessageEventArg arg)
        {
            // Reloads the current page with whatever filters the request already holds.
            RequestData();
        }
        void DoCloseHallOrderInfoWinCommand()
        {
            OrderInfoState = Visibility.Collapsed;
        }
        void DoBackSettleAccountsCommand(object seatID)
        {
            // The command parameter is handed to the reverse-settle window as a string.
            this.BackSettleAccountsViewModel.ShowWindow(seatID.ToString());
        }

        /// <summary>
        /// 显示餐台信息
        /// </summary>
        /// <param name="arg"></param>
        void ShowHallOrderInfoByReservationCallback(WpfClientMessageEventArg arg)
        {
            OrderInfoState = Visibility.Visible;
        }


        /// <summary>
        /// 切换到全部预定
        /// </summary>
        private void DoType1Command()
        {
            TabIndex = 0;
        }

        /// <summary>
        /// 切换到已到店预订
        /// </summary>
        private void DoType2Command()
        {
            // The button is shown when the config value IsPrintReservation is null or "1"; any
            // other value hides it. It is set before TabIndex, and the TabIndex setter keeps it
            // because the new index is 1.
            PrintVisible = (ConfigManager.Instance.Config.IsPrintReservation == null || ConfigManager.Instance.Config.IsPrintReservation.Equals("1")) ? Visibility.Visible : Visibility.Collapsed;
            TabIndex = 1;
        }

        /// <summary>
        /// 切换到未到店预订
        /// </summary>
        private void DoType3Command()
        {
            TabIndex = 2;
        }

        /// <summary>
        /// 切换到过期
        /// </summary>
        private void DoType4Command()
        {
            TabIndex = 3;
        }

        /// <summary>
        /// 打印预订
        /// </summary>
        private void DoPrintSelect()
        {
            // Only rows that are checked and have a CReservation are copied into print DTOs;
            // checked rows without one are skipped without notice.
            var list = RespondPredetermineByStateDTOViewModel.Order.Where(p => p.IsChecked && p.CReservation != null)
                .Select(p => new CReservationByRespondPredetermineDTO()
                {
                    ID = p.CReservation.ID,
                    SeatName = p.CReservation.SeatName,
                    Created = p.CReservation.Created,
                    Earnest = p.CReservation.Earnest,
                    Mark = p.CReservation.Mark,
                    Mobile = p.CReservation.Mobile,
                    Name = p.CReservation.Name,
                    Number = p.CReservation.Number,
                    OnTime = p.CReservation.OnTime,
                    Use = p.CReservation.Use,
                }).ToList();
            // ToList never returns null, so in practice this branch is reached when nothing
            // printable is selected.
            if (list == null || !list.Any())
            {
                HttpBaseHelper.Instance.ShowMessage("请选择要打印订单", "提示");
            }
            else
            {
                // Printing runs on a background task so the UI does not wait. The list holds new
                // DTOs built from the rows' values at click time.
                Task.Factory.StartNew(() => { PrintManager.Instance.PrintPredetermineRecord(list); });
            }
        }

        /// <summary>
        /// 关闭反结账
        /// </summary>
        void CloseBackSettleAccountsViewModel()
        {
            // Closing reverse-settle also collapses the order-info panel that
            // ShowHallOrderInfoByReservationCallback opened.
            this.BackSettleAccountsViewModel.IsShowing = false;
            OrderInfoState = Visibility.Collapsed;
        }
        /// <summary>
        /// 上一页
        /// </summary>
        private void DoUpPage()
        {
            // The page never drops below 1, but the request is still sent, so on page 1 this
            // reloads page 1.
            if (RequestPredetermineRecordDTO.PageID > 1) RequestPredetermineRecordDTO.PageID--;

            RequestData();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        private void DoNextPage()
        {
            // PageID is increased without comparing it to Paging.PageCount; the server reply
            // decides what that page holds.
            RequestPredetermineRecordDTO.PageID++;
            RequestData();
        }

        public Visibility DishesViewVisible
        {
            get { return dishesViewVisible; }
            set
            {
                dishesViewVisible = value;
                RaisePropertyChangedEvent("DishesViewVisible");
                // The overlay follows the dishes view: Collapsed hides both, while Visible or
                // Hidden shows the overlay.
                if (dishesViewVisible == Visibility.Collapsed)
                {
                    BlackOpacityVisible = Visibility.Collapsed;
                }
                else
                {
                    BlackOpacityVisible = Visibility.Visible;
                }
            }
        }

        public Visibility BlackOpacityVisible
        {
            get { return blackOpacityVisible; }
            set
            {
                blackOpacityVisible = value;
                RaisePropertyChangedEvent("BlackOpacityVisible");
            }
        }

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                RaisePropertyChangedEvent("Content");
            }
        }

        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                RaisePropertyChangedEvent("StartDate");
            }
        }

        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                RaisePropertyChangedEvent("EndDate");
            }
        }

        public string KeyWord
        {
            get { return keyword; }
            set
            {
                keyword = value;
                RaisePropertyChangedEvent("KeyWord");
            }
        }

        public Visibility PrintVisible
        {
            get { return _printVisible; }
            set
            {
                _printVisible = value;
                RaisePropertyChangedEvent("PrintVisible");
            }
        }
        /// <summary>
        /// 异步请求返回的结果处理
        /// </summary>
        /// <param name="resultJobj"></param>
        private void AsyncLoadDatasCallback(JObject resultJobj)
        {
            RespondPredetermineByStateDTO resultDTO;
            // If the result check fails, the mapping is skipped and the list keeps its previous
            // data; only the waiting indicator is cleared.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultJobj, out resultDTO))
            {
                //先映射DTO到界面模型，才能更新PageViewData
                DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel(RespondPredetermineByStateDTOViewModel, resultDTO);

                if (RespondPredetermineByStateDTOViewModel == null) return;

                // Shows "current/total", for example "2/5" for page 2 of 5. The total comes from
                // the freshly mapped Paging, which is why mapping has to happen first.
                RespondPredetermineByStateDTOViewModel.PageViewData = string.Format("{0}/{1}", RequestPredetermineRecordDTO.PageID, RespondPredetermineByStateDTOViewModel.Paging.PageCount);

                // Row numbers continue across pages. On page 3 with 10 rows per page this starts
                // at 20, so the first row gets 21. Rows without a CReservation still use up a
                // number.
                var intTemp = (RequestPredetermineRecordDTO.PageID - 1) * _pageRowCount;
                RespondPredetermineByStateDTOViewModel.Order.ToList().ForEach(x =>
                {
                    intTemp++;
                    if (x.CReservation != null) x.CReservation.Index = intTemp;
                });
            }
            IsShowWaiting = false;
        }
        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="hasSearch">是否点击查询</param>
        private void RequestData(bool hasSearch = false)
        {
            // Dates and keyword are copied into the request only on a search. Later tab or page
            // reloads reuse whatever the last search stored.
            if (hasSearch)
            {
                string searchEndDate = string.Empty;
                if (!string.IsNullOrEmpty(EndDate))
                {
                    // Padding with times covers whole days: a date D becomes "D 00:00:00" as start
                    // and "D 23:59:59" as end. An empty field sends an empty string.
                    searchEndDate = EndDate + " 23:59:59";
                }
                string searchStartDate = string.Empty;
                if (!string.IsNullOrEmpty(StartDate))
                {
                    searchStartDate = StartDate + " 00:00:00";
                }
                RequestPredetermineRecordDTO.EndDate = searchEndDate;
                RequestPredetermineRecordDTO.StartDate = searchStartDate;
                RequestPredetermineRecordDTO.Keyword = KeyWord;
            }

            var jsonStr = SingleJsonConvertHelper.Instance.ConvertToString(RequestPredetermineRecordDTO);

            // If serialisation yields nothing, no request is sent and the waiting indicator is
            // never shown.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                IsShowWaiting = true;
                // The error callback only clears the waiting indicator. On success,
                // AsyncLoadDatasCallback clears it after mapping.
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnReservationOrderListClick,
                    jsonStr, AsyncLoadDatasCallback, ex => { IsShowWaiting = false; });

            }
        }

        /// <summary>
        /// 设置请求参数的状态属性
        /// </summary>
        /// <param name="tabIndex"></param>
        private void SetRequestActive(int tabIndex)
        {
            // Tab 3 is sent as Active -1, while tabs 0 to 2 are sent unchanged; for example, tab 2
            // becomes Active 2.
            if (tabIndex == 3)  //过期
                RequestPredetermineRecordDTO.Active = -1;
            else
                RequestPredetermineRecordDTO.Active = tabIndex;
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void DoSearch()
        {
            // A search starts again from page 1, as a tab switch does.
            RequestPredetermineRecordDTO.PageID = 1;
            // The search uses the stored tab, because no TabIndex assignment happens here to set
            // the state.
            SetRequestActive(_tabIndex);
            RequestData(true);
        }

        /// <summary>
        /// 切换选择项
        /// </summary>
        private void DoTabControlSelectChanged(int tabIndex)
        {
            // Each state change starts again from page 1, so the new list does not open on the old
            // page number.
            RequestPredetermineRecordDTO.PageID = 1;
            SetRequestActive(tabIndex);
            RequestData();
        }

        /// <summary>
        /// 切换列表操作状态
        /// </summary>
        /// <param name="obj"></param>
        private void DoOperationItem(object obj)
        {
            if (obj != null)
            {
                // TabIndex is cast to PredetermineInfoViewModelStyle, so the detail window's mode
                // follows the selected tab. The command parameter is passed on as a string.
                PredetermineInfoViewModel.Load((PredetermineInfoViewModelStyle)TabIndex, obj.ToString());

                PredetermineInfoViewModel.IsShowModel = true;
            }
        }
        #endregion
    }
}
