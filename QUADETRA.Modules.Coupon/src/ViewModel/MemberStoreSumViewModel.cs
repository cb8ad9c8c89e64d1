/*
 * Counts stored goods per item for a keyword and a date range, and is shown as a modal dialog by
 * the member storage list. Construction sets default filters and runs the first query at once
 * through SearchCommand. SumStorageCount requests the counts in a background call and fills
 * StorageCounts on the UI dispatcher. Choosing a row with SeeDetailCommand stores it in
 * StorageCountGood and closes SumView. The caller reads StorageCountGood after ShowDialog returns,
 * so SumView must be assigned before a row can be chosen.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.Member;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.Config;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject;
using LorveZo.Service.Core.Helpers;
using System.Windows;
using LorveZo.SqlServiceHelper.Services;
using MiviDor.Client;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// 寄存商品查询ViewModel，共享实例
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.Shared)]
    public class MemberStoreSumViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Set by whoever creates the dialog, after construction. SeeStorageDetail closes it.
        /// </summary>
        public WpfClient.Modules.Coupon.View.MemberStoreSumView SumView;
        #region Command
        public RelayCommand SearchCommand { get; set; }
        public RelayCommand SeeDetailCommand { get; set; }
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
        private ObservableCollection<GoodStorageCount> _StorageCounts;
        public ObservableCollection<GoodStorageCount> StorageCounts
        {
            set
            {
                _StorageCounts = value;
                RaisePropertyChangedEvent("StorageCounts");
            }
            get { return _StorageCounts; }
        }
        /// <summary>
        /// Null until a row is chosen. The caller treats null as the dialog having been closed
        /// without a choice.
        /// </summary>
        public GoodStorageCount StorageCountGood = null;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="regionManager"></param>
        [ImportingConstructor]
        public MemberStoreSumViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            StorageCountGood = null;
            InitCommand();
            Init();
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // SumStorageCount ignores the command parameter. SeeStorageDetail expects the clicked
            // row.
            SearchCommand = new RelayCommand(SumStorageCount);
            SeeDetailCommand = new RelayCommand(SeeStorageDetail);
        }
        /// <summary>
        /// 查看商品寄存详细
        /// </summary>
        /// <param name="obj"></param>
        private void SeeStorageDetail(object obj)
        {
            // A parameter that is not a GoodStorageCount is ignored, and the dialog stays open.
            var detail = obj as GoodStorageCount;
            if (detail != null)
            {
                StorageCountGood = detail;
                SumView.Close();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            KeyWord = "";

            StartTime = DateTime.Now.AddDays(-15);
            EndTime = DateTime.Now;
            StorageCounts = new ObservableCollection<GoodStorageCount>();

            // Runs the first search during construction, before SumView is set. The search does
            // not use SumView.
            SearchCommand.Execute(null);
        }

        /// <summary>
        /// 汇总统计
        /// </summary>
        private void SumStorageCount()
        {
            // Cleared before the request, so on failure the list stays empty.
            StorageCounts.Clear();
            // The request is built on the calling thread, so the filter values are captured when
            // the search starts. A null date is sent as an empty string; otherwise the range is
            // widened to whole days.
            StorageCountPara countPara = new StorageCountPara
            {
                DeviceSid = ConfigManager.Instance.Config.GUID,
                Token = SystemValue.Token,
                keywords = KeyWord,
                start_time = StartTime.HasValue ? StartTime.Value.ToString("yyyy-MM-dd 00:00:00") : "",
                end_time = EndTime.HasValue ? EndTime.Value.ToString("yyyy-MM-dd 23:59:59") : "",
            };
            this.IsShowWaiting = true;
            this.Message = "正在查询……";
            //异步获取数据
            LorveZo.Service.Core.Helpers.AsyncInvokingHelper.Instance.AsyncTaskCall<Tuple<StorageCountReturn,string>>(() =>
            {
                string str = SingleJsonConvertHelper.Instance.ConvertToString(countPara);
                RemoteAccessStatuses accessState = RemoteAccessStatuses.Failed;
                string message = "";
                // The access status is not used. The message is returned alongside the result for
                // display on failure.
                var result = StoreGoodsRemoteService.GetStorageCount(str, out accessState, out message);
                return new Tuple<StorageCountReturn, string>(result, message);
            }, (Tuple<StorageCountReturn, string> result) =>
            {
                this.IsShowWaiting = false;
                this.Message = "";
                // Changes to StorageCounts are marshalled onto the UI thread through
                // Dispatcher.Invoke.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (result.Item1 != null)
                    {
                        if (result.Item1.list.Any())
                        {
                            foreach (var record in result.Item1.list)
                            {
                                StorageCounts.Add(record);
                            }
                        }
                    }
                    else
                    {
                        // A null result shows the server's message if the connection check
                        // succeeds, and a network-unavailable notice if it does not.
                        bool isConTo = MiviDor.Client.WorkerManClient.Instance.ConnectToWorkMan();
                        HttpBaseHelper.Instance.ShowMessage(isConTo ? result.Item2 : "当前网络不可用，请检查你的网络设置", "提示");
                    }
                }));
            });
        }
    }
}
