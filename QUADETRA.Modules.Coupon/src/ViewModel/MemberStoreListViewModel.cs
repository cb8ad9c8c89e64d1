/*
 * Lists member storage records page by page, filtered by a keyword of a chosen type and by a date
 * range on either expiry or storage time. LoadData is the one loading path: it empties the grid,
 * builds a paging request from the filter properties and _pageIndex inside a background call, then
 * fills StoreRecords and the page-button flags on the UI dispatcher. The summary, store and
 * take-out dialogs are modal, and each command reloads after its dialog closes. The summary dialog
 * can hand back a goods row, which becomes a goods-name search from page one. Clicking a row loads
 * that record's take-out history into the record itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using LorveZo.Tool.DataTool;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using LorveZo.DataTransportObject.PagingModel;
using WpfClient.Modules.Coupon.View;
using LorveZo.DataTransportObject.UrlPath;
using System.Collections.ObjectModel;
using LorveZo.Tool.Config;
using System.Collections.Concurrent;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.DataTransportObject.Member;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject;
using LorveZo.Service.Core.Helpers;
using System.Windows;
using LorveZo.SqlServiceHelper.Services;
using MiviDor.Client;


namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// 会员寄存管理ViewModel
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class MemberStoreListViewModel : ScViewModelBase
    {
        /// <summary>
        /// Held so it can be passed on to the dialog view models that the commands create.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// One-based page number sent to the server. The page buttons move it, and a new search
        /// sets it back to the first page.
        /// </summary>
        private int _pageIndex = 1;
        /// <summary>
        /// Rows per page, sent to the server as limit.
        /// </summary>
        private int _pageSize = 15;

        #region Command
        public RelayCommand BackCommand { get; set; }
        public RelayCommand SearchCommand { get; set; }
        public RelayCommand SummaryCommand { get; set; }
        public RelayCommand StoreCommand { get; set; }
        public RelayCommand TakeoutStoreCommand { get; set; }
        public RelayCommand UpPageCommand { get; set; }
        public RelayCommand NextPageCommand { get; set; }
        public RelayCommand RowClickCommand { get; set; }
        #endregion

        #region 发布属性
        private DateTime? _StartTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartTime
        {
            set
            {
                _StartTime = value;
                RaisePropertyChangedEvent("StartTime");
            }
            get { return _StartTime; }
        }
        private DateTime? _EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndTime
        {
            set
            {
                _EndTime = value;
                RaisePropertyChangedEvent("EndTime");
            }
            get { return _EndTime; }
        }
        private ObservableCollection<SpecialType> _keyWordTypes;
        /// <summary>
        /// 查询关键字段
        /// </summary>
        public ObservableCollection<SpecialType> KeyWordTypes
        {
            set
            {
                if (_keyWordTypes != value)
                {
                    _keyWordTypes = value;
                    RaisePropertyChangedEvent("KeyWordTypes");
                }
            }
            get { return _keyWordTypes; }
        }
        private SpecialType _keyWordTypeSelected;
        public SpecialType KeyWordTypeSelected
        {
            set
            {
                if (_keyWordTypeSelected != value)
                {
                    _keyWordTypeSelected = value;
                    RaisePropertyChangedEvent("KeyWordTypeSelected");
                }
            }
            get { return _keyWordTypeSelected; }
        }

        private ObservableCollection<SpecialType> _timeTypes;
        /// <summary>
        /// 查询时间类型
        /// </summary>
        public ObservableCollection<SpecialType> TimeTypes
        {
            set
            {
                if (_timeTypes != value)
                {
                    _timeTypes = value;
                    RaisePropertyChangedEvent("TimeTypes");
                }
            }
            get { return _timeTypes; }
        }

        private SpecialType _timeTypeSelected;
        public SpecialType TimeTypeSelected
        {
            set
            {
                if (_timeTypeSelected != value)
                {
                    _timeTypeSelected = value;
                    RaisePropertyChangedEvent("TimeTypeSelected");
                }
            }
            get { return _timeTypeSelected; }
        }

        private string _keyWord;
        /// <summary>
        /// 查询关键词
        /// </summary>
        public string KeyWord
        {
            set
            {
                if (_keyWord != value)
                {
                    _keyWord = value;
                    RaisePropertyChangedEvent("KeyWord");
                }
            }
            get { return _keyWord; }
        }
        public ObservableCollection<StoreRecord> _StoreRecords; 
        public ObservableCollection<StoreRecord> StoreRecords
        {
            set
            {
                
                _StoreRecords = value;
                RaisePropertyChangedEvent("StoreRecords");
            }
            get { return _StoreRecords; }

        }
        private StoreRecord _SelectStoreRecord;
        /// <summary>
        /// 选中的寄存记录
        /// </summary>
        public StoreRecord SelectStoreRecord
        {
            set
            {
                
                _SelectStoreRecord = value;
                RaisePropertyChangedEvent("SelectStoreRecord");
            }
            get { return _SelectStoreRecord; }

        }
        /// <summary>
        /// Row last handed to PrepareTakeoutItems by RowClickCommand. Clicking that same row again
        /// returns early, so its take-out list is not fetched a second time.
        /// </summary>
        public StoreRecord LastSelectStoreRecord = null;
        private bool _UpPageEnable;
        /// <summary>
        /// Set by LoadData on a successful result to _pageIndex &gt; 1. For example, page 2 gives
        /// true and page 1 gives false.
        /// </summary>
        public bool UpPageEnable
        {
            get { return _UpPageEnable; }
            set
            {
                _UpPageEnable = value;
                RaisePropertyChangedEvent("UpPageEnable");
            }
        }
        private bool _NextPageEnable;

        /// <summary>
        /// Set by LoadData on a successful result from the server's paging.nextPage flag.
        /// </summary>
        public bool NextPageEnable
        {
            get { return _NextPageEnable; }
            set
            {
                _NextPageEnable = value;
                RaisePropertyChangedEvent("NextPageEnable");
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="regionManager"></param>
        [ImportingConstructor]
        public MemberStoreListViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            // Init runs the first query during construction, so the filter defaults it sets are
            // what the first page is loaded with.
            InitCommand();
            Init();
        }
        /// <summary>
        /// Goods row chosen in the summary dialog. It is reset to null before each dialog, and it
        /// stays null when the dialog closes without a choice.
        /// </summary>
        private GoodStorageCount goodStorage = null;
        private void InitCommand()
        {
            BackCommand = new RelayCommand(() => {
            });
            // Searching resets _pageIndex, so a new keyword is searched from the first page.
            SearchCommand = new RelayCommand(() => { _pageIndex = 1; LoadData(); });
            // ShowDialog blocks until the summary dialog closes, and only then is the choice read
            // from vm.StorageCountGood. The summary view model is created here with new, so each
            // dialog starts with no choice.
            SummaryCommand = new RelayCommand(() =>
                {
                    goodStorage = null;
                    MemberStoreSumView view = new MemberStoreSumView();
                    MemberStoreSumViewModel vm = new MemberStoreSumViewModel(_eventAggregator, serviceLocator, this.regionManager);
                    view.DataContext = vm;
                    vm.SumView = view;
                    view.ShowDialog();
                    goodStorage = vm.StorageCountGood;
                    if (goodStorage != null)
                    {
                        // Switches the search to the goods_name key type. Init always adds that
                        // entry, so FirstOrDefault finds it.
                        KeyWordTypeSelected = this.KeyWordTypes.Where(it=>it.TypeAlias=="goods_name").FirstOrDefault();
                        KeyWord = goodStorage.goods_name;
                        _pageIndex = 1;
                    }
                    // Runs whether or not a row was chosen. Without a choice, the current page is
                    // reloaded with the unchanged filters.
                    LoadData();
                });
            // Opens the store-goods dialog modally and reloads the current page once it closes, so
            // newly stored records appear.
            StoreCommand = new RelayCommand(() =>
                {
                    MemberStoreGoodsView view = new MemberStoreGoodsView();
                    MemberStoreGoodsViewModel vm = new MemberStoreGoodsViewModel(_eventAggregator, serviceLocator, this.regionManager);
                    view.DataContext = vm;
                    vm.StoreGoodsView = view;
                    view.ShowDialog();
                    LoadData();
                });
            TakeoutStoreCommand = new RelayCommand(TakeoutStoreGoods);
            // Each command moves _pageIndex by one and reloads. Whether a previous or next page
            // exists is reported by UpPageEnable and NextPageEnable, which LoadData sets.
            UpPageCommand = new RelayCommand(() => { _pageIndex--; LoadData(); });
            NextPageCommand = new RelayCommand(() => { _pageIndex++; LoadData(); });
            // The command parameter is the clicked row. Null or any object that is not a
            // StoreRecord is ignored.
            RowClickCommand = new RelayCommand(x =>
                {
                    if (x != null)
                    {
                        StoreRecord tk = x as StoreRecord;
                        if (tk != null)
                        {

                            if (tk == LastSelectStoreRecord)
                            {
                                return;
                            }
                            LastSelectStoreRecord = tk;
                            PrepareTakeoutItems(x as StoreRecord);
                        }
                    }
                });
        }
        private void Init()
        {
            // Each TypeAlias is sent to the server as key_type. The first entry, "all", is the
            // default selection.
            KeyWordTypes = new ObservableCollection<SpecialType>();
            KeyWordTypes.Add(new SpecialType { TypeAlias = "all", TypeName = "全部" });
            KeyWordTypes.Add(new SpecialType { TypeAlias = "name", TypeName = "姓名" });
            KeyWordTypes.Add(new SpecialType { TypeAlias = "sid", TypeName = "会员卡号" });
            KeyWordTypes.Add(new SpecialType { TypeAlias = "mobile", TypeName = "电话号码" });
            KeyWordTypes.Add(new SpecialType { TypeAlias = "sn", TypeName = "寄存单号" });
            KeyWordTypes.Add(new SpecialType { TypeAlias = "goods_name", TypeName = "商品名称" });

            // Each TypeAlias here is sent as time_type and chooses which date the range filters
            // on. The first entry, "expire", is the default.
            TimeTypes = new ObservableCollection<SpecialType>();
            TimeTypes.Add(new SpecialType { TypeAlias = "expire", TypeName = "到期时间" });
            TimeTypes.Add(new SpecialType { TypeAlias = "create", TypeName = "寄存时间" });

            KeyWordTypeSelected = KeyWordTypes[0];
            TimeTypeSelected = TimeTypes[0];
            KeyWord="";

            // By default the range covers the last 15 days. LoadData widens it to whole days, from
            // 00:00:00 on the start day to 23:59:59 on the end day.
            StartTime = DateTime.Now.AddDays(-15);
            EndTime = DateTime.Now;

            // Created before LoadData runs, because LoadData clears this collection as its first
            // step.
            StoreRecords = new ObservableCollection<StoreRecord>();

            UpPageEnable = false;
            NextPageEnable = false;

            LoadData();
        }

        /// <summary>
        /// 提取加载数据
        /// </summary>
        private void LoadData()
        {
            // Cleared on the calling thread before the request starts, so the grid is empty while
            // the query runs.
            StoreRecords.Clear();
            this.IsShowWaiting = true;
            this.Message = "正在查询……";
            //异步获取数据
            LorveZo.Service.Core.Helpers.AsyncInvokingHelper.Instance.AsyncTaskCall<Tuple<StoreRecordsReturn,string>>(() =>
            {
                // The filter properties are read inside the background delegate, when the request
                // is actually built.
                string kw = KeyWord;
                // For a serial-number search that begins with "C" in either case, the letter is
                // replaced by "20". For example, "C1234" becomes "201234" and "c9" becomes "209".
                if (KeyWordTypeSelected.TypeAlias == "sn" && kw.StartsWith("C", StringComparison.OrdinalIgnoreCase))
                {
                    kw = "20" + kw.Remove(0, 1);
                }
                // When a date is null, an empty string is sent for it. Otherwise only the day is
                // kept, padded to the day's first or last second.
                StoreRecordsPara para = new StoreRecordsPara()
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    key_type = KeyWordTypeSelected.TypeAlias,
                    keywords = kw,
                    time_type = TimeTypeSelected.TypeAlias,
                    start_time = StartTime.HasValue ? StartTime.Value.ToString("yyyy-MM-dd 00:00:00") : "",
                    end_time = EndTime.HasValue ? EndTime.Value.ToString("yyyy-MM-dd 23:59:59") : "",
                    page = _pageIndex,
                    limit = _pageSize
                };
                string str = SingleJsonConvertHelper.Instance.ConvertToString(para);
                RemoteAccessStatuses accessState = RemoteAccessStatuses.Failed;
                string message = "";
                // The access status is not used. The message travels with the result so the
                // completion callback can show it on failure.
                var result = StoreGoodsRemoteService.GetStoreRecords(str, out accessState, out message);
                return new Tuple<StoreRecordsReturn, string>(result, message);
            }, (Tuple<StoreRecordsReturn, string> result) =>
            {
                // The waiting indicator is cleared before dispatching. Collection and flag changes
                // are then marshalled onto the UI thread through Dispatcher.Invoke.
                this.IsShowWaiting = false;
                this.Message = "";
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // A null result means the call failed. A connection check chooses between
                    // showing the server's message and a network-unavailable notice.
                    if (result.Item1 != null)
                    {
                        if (result.Item1.StoreRecords.Any())
                        {
                            foreach (var record in result.Item1.StoreRecords)
                            {
                                StoreRecords.Add(record);
                            }
                        }
                        // Both page flags are updated only on success. After a failure they keep
                        // their previous values.
                        this.UpPageEnable = _pageIndex > 1;
                        this.NextPageEnable = result.Item1.paging.nextPage;
                    }
                    else
                    {
                        bool isConTo = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                        HttpBaseHelper.Instance.ShowMessage(isConTo ? result.Item2 : "当前网络不可用，请检查你的网络设置", "提示");
                    }
                }));
            });
        }
        /// <summary>
        /// 展开获取消耗详细
        /// </summary>
        /// <param name="recordObj"></param>
        public void PrepareTakeoutItems(object recordObj)
        {
            // Runs synchronously on the caller's thread. It fetches up to 1000 take-out entries
            // with a single page-1 request.
            var record = recordObj as StoreRecord;
            if (record != null)
            {

                if (record.TakeoutRecords == null)
                {
                    record.TakeoutRecords = new ObservableCollection<TakeoutRecord>();
                }
                // The record's collection is reused and cleared first, so calling this again does
                // not duplicate entries.
                record.TakeoutRecords.Clear();
                TakeoutListPara para = new TakeoutListPara
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    storage_id = Int32.Parse(record.storage_id),
                    page = 1,
                    limit = 1000
                };
                string str = SingleJsonConvertHelper.Instance.ConvertToString(para);
                RemoteAccessStatuses accessState = RemoteAccessStatuses.Failed;
                string message = "";
                var result = StoreGoodsRemoteService.GetTakeoutList(str,  out accessState, out message);
                if (result != null)
                {
                    foreach (var takeout in result.list)
                    {
                        record.TakeoutRecords.Add(takeout);
                    }
                }
                else
                {
                    // On failure the same connection check decides between the server's message
                    // and the network-unavailable notice.
                    bool isConTo = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                    HttpBaseHelper.Instance.ShowMessage(isConTo ? message : "当前网络不可用，请检查你的网络设置", "提示");
                }
            }
        }

        /// <summary>
        /// 寄存商品取出
        /// </summary>
        /// <param name="obj"></param>
        public void TakeoutStoreGoods(object obj)
        {
            // The record comes from the command parameter and is passed into the fetch dialog's
            // view model. Any other object does nothing.
            var record = obj as StoreRecord;    
            if (record != null)
            {
                MemberStoreFetchView storeView = new MemberStoreFetchView();
                MemberStoreFetchViewModel vm = new MemberStoreFetchViewModel(_eventAggregator, serviceLocator, this.regionManager, record);
                storeView.DataContext = vm;
                vm.FetchGoodsView = storeView;
                storeView.ShowDialog();
                // Reloads the current page after the take-out dialog closes, so the remaining
                // quantities shown are up to date.
                LoadData();
            }
        }
    }
}
