/*
 * Hosts the order-management screen: each command swaps a named view into the "OrderMgtRegion"
 * region through LoadRegionView, and the checked flags record which tab is selected. Badge counts
 * are fetched from OrderMgtService.GetAuditOrderCount when an "InitOrderMgtView" message or an
 * OrderMgtMsgNotifyEvent arrives, and a change in the Meida or Eleme count publishes a refresh
 * event for that list. The third-party takeaway commands first call ShowImagesOrJump, which shows
 * a guide view instead of the takeaway view when no order exists for that source. Several
 * selection flags are copied into static fields so other view models, such as the problem-deals
 * page, can read them without a reference to this shared instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using LorveZo.Tool.DataTool;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.Config;
using System.Windows;
using System.Collections.Concurrent;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.JsonConvertTool;
using WpfClient.Moudlues.OrderManagement.View;
using LorveZo.Tool.ViewTool;
using LorveZo.DataTransportObject.OrderManagementModel;




namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// 订单管理视图模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class OrderManagementMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Aggregator used for every subscription and publication in this class; it is assigned
        /// once in the constructor.
        /// </summary>
        private IEventAggregator eventAggregator;
        private AuditOrderCountModel _auditOrderCount;
        /// <summary>
        /// Holds the latest counts from UpdateMsgNumber. It stays null until the first refresh, and
        /// the null checks in this class read that case as a count of 0.
        /// </summary>
        public AuditOrderCountModel AuditOrderCount
        {
            get { return _auditOrderCount; }
            set
            {
                _auditOrderCount = value;
                RaisePropertyChangedEvent("AuditOrderCount");
            }
        }

        private bool _isHallChecked;
        /// <summary>
        /// Hall and takeaway tab flags. This class always sets them as a pair, one true and one
        /// false.
        /// </summary>
        public bool IsHallChecked
        {
            get { return _isHallChecked; }
            set
            {
                _isHallChecked = value;
                RaisePropertyChangedEvent("IsHallChecked");
            }
        }

        private bool _isTakeawayChecked;
        public bool IsTakeawayChecked
        {
            get { return _isTakeawayChecked; }
            set
            {
                _isTakeawayChecked = value;
                RaisePropertyChangedEvent("IsTakeawayChecked");
            }
        }




        /// <summary>
        /// 外卖点单命令
        /// </summary>
        public ICommand TakeAwayOrderCommand { get; set; }

        /// <summary>
        /// 大厅点单命令
        /// </summary>
        public ICommand HallOrderCommand { get; set; }

        /// <summary>
        /// 挂帐点单命令
        /// </summary>
        public ICommand RunUpAnAccountOrderCommand { get; set; }

        public ICommand RefundOrderCommand { get; set; }


        public ICommand ReservationManagementCommand { get; set; }


        /// <summary>
        /// MEF calls this with the shared aggregator and locator, and CreationPolicy.Shared makes
        /// one instance serve every importer. The commands are wired first, then the two
        /// subscriptions are added, and InitMeituan runs last to resolve the region manager and
        /// subscribe to Meituan count messages.
        /// </summary>
        [ImportingConstructor]
        public OrderManagementMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;

            TakeAwayOrderCommand = new RelayCommand(DoTakeAwayOrderCommand);

            ElemeCommand = new RelayCommand(DoElemeCommand);

            ShowMeidaCommand = new RelayCommand(DoMeidaCommand);

            ShowBaiduCommand = new RelayCommand(DoBaiduCommand);

            HallOrderCommand = new RelayCommand(DoHallOrderCommand);

            RunUpAnAccountOrderCommand = new RelayCommand(DoRunUpAnAccountOrderCommand);

            RefundOrderCommand = new RelayCommand(DoRefundOrderCommand);

            ProblemDealsCommand = new RelayCommand(DoProblemDealsCommand);

            ReservationManagementCommand = new RelayCommand(this.DoReservationManagementCommand);

            // Counts are refreshed before the initial view is chosen, so the HallOrder count sent
            // with InitHallOrderViewEvent is current rather than the 0 used while AuditOrderCount
            // is null.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("InitOrderMgtView",
                a =>
                {
                    UpdateMsgNumber();
                    InitOrderView();
                }, true);

            // ProblemDealsViewModel publishes this after each list load, which makes this handler
            // re-read the counts.
            this.eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Subscribe(a =>
            {
                UpdateMsgNumber();
            }, true);

            InitMeituan();
        }

        /// <summary>
        /// Snapshots the Meida and Eleme counts before AuditOrderCount is replaced, because the
        /// comparisons below need the old values; a null previous object counts as 0. For example,
        /// an old MeidaOrder of 2 and a new one of 3 publish RefreshMeituanOrderList, while an
        /// unchanged Eleme count publishes nothing.
        /// </summary>
        void UpdateMsgNumber()
        {
            var meituanCnt = AuditOrderCount == null ? 0 : AuditOrderCount.MeidaOrder;
            var elemeCnt = AuditOrderCount == null ? 0 : AuditOrderCount.ElemeOrder;

            var counter = OrderMgtService.GetAuditOrderCount();
            // For snack users the hall badge reuses SnackOrder. This matches DoHallOrderCommand,
            // which loads KcOrderUC for them instead of HallOrderUC.
            if (SystemValue.IsSnackUser)
            {
                counter.HallOrder = counter.SnackOrder;
            }
            AuditOrderCount = counter;

            if (meituanCnt != AuditOrderCount.MeidaOrder)
            {
                eventAggregator.GetEvent<RefreshMeituanOrderList>().Publish(true);
            }

            if (elemeCnt != AuditOrderCount.ElemeOrder)
            {
                eventAggregator.GetEvent<RefreshElemeOrderList>().Publish(true);
            }
        }

        private void DoReservationManagementCommand()
        {
            LoadRegionView("PredetermineRecord");
        }

        private void DoRefundOrderCommand()
        {
            LoadRegionView("RefundOrderUCMainView");
        }

        /// <summary>
        /// 外卖点单命令执行方法
        /// </summary>
        private void DoTakeAwayOrderCommand()
        {
            LoadRegionView("TakeawayOrder");
        }

        /// <summary>
        /// 大厅点单命令执行方法
        /// </summary>
        private void DoHallOrderCommand()
        {
            // Hall is marked as the selected tab even for snack users, whose view is KcOrderUC.
            IsHallChecked = true;
            IsTakeawayChecked = false;
            if (SystemValue.IsSnackUser)
            {
                LoadRegionView("KcOrderUC");
            }
            else
            {
                LoadRegionView("HallOrderUC");
                // The hall view receives its pending count through an InitHallOrderViewEvent
                // message published right after the view is loaded. The value is 0 while no counts
                // have been fetched.
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("InitHallOrderViewEvent"){MessageData = AuditOrderCount == null ? 0 : AuditOrderCount.HallOrder});
            }

        }


        /// <summary>
        /// Chooses the first view from SystemValue.CheckoutSource. 指定外卖 opens the takeaway tab.
        /// 指定挂账 opens RunUpAnAccountOrderUC and leaves the tab flags unchanged. Any other value
        /// takes the same hall-or-snack path as DoHallOrderCommand.
        /// </summary>
        private void InitOrderView()
        {
            if (SystemValue.CheckoutSource.Equals(CheckoutEnum.指定外卖))
            {
                IsHallChecked = false;
                IsTakeawayChecked = true;
                LoadRegionView("TakeawayOrder");
            }
            else if (SystemValue.CheckoutSource.Equals(CheckoutEnum.指定挂账))
            {
                LoadRegionView("RunUpAnAccountOrderUC");
            }
            else
            {
                IsHallChecked = true;
                IsTakeawayChecked = false;

                if (SystemValue.IsSnackUser)
                {
                    LoadRegionView("KcOrderUC");
                }
                else
                {
                    LoadRegionView("HallOrderUC");
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                    new WpfClientMessageEventArg("InitHallOrderViewEvent")
                    {
                        MessageData = AuditOrderCount == null ? 0 : AuditOrderCount.HallOrder
                    });
                }


            }
        }

        /// <summary>
        /// 挂帐点单命令
        /// </summary>
        private void DoRunUpAnAccountOrderCommand()
        {
            LoadRegionView("RunUpAnAccountOrderUC");
        }




        /// <summary>
        /// Computed on every read and never announced through a change notification. It reflects
        /// IsSnackUser at the moment a binding reads it: collapsed for snack users, visible
        /// otherwise.
        /// </summary>
        public Visibility IsShowGuaZhangBtn
        {
            get { return SystemValue.IsSnackUser ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// 加载区域视图
        /// </summary>
        private void LoadRegionView(string viewName)
        {
            // Calls removal and then load for the same view name in OrderMgtRegion, which is the
            // only region this class targets.
            RegionManage.RemoveRegionView(viewName, "OrderMgtRegion");
            RegionManage.LoadRegionView(viewName, "OrderMgtRegion");
        }

        private bool _isBaiduChecked;

          /// <summary>
          /// Static copy written by the IsBaiduChecked setter, so code without this instance can
          /// test the selection.
          /// </summary>
          public static bool BaiduChecked;

        /// <summary>
        /// 是否百度页面被选中
        /// </summary>
        public bool IsBaiduChecked
        {
            get { return _isBaiduChecked; }
            set
            {
                _isBaiduChecked = value;
                BaiduChecked = _isBaiduChecked;
                RaisePropertyChangedEvent("IsBaiduChecked");
            }
        }

        /// <summary>
        ///显示百度的页面
        /// </summary>
        public ICommand ShowBaiduCommand { get; private set; }


        private void DoBaiduCommand()
        {
            // Reaches TakeawayOrder only when ShowImagesOrJump found existing Baidu orders;
            // otherwise the guide view has already been loaded.
            if (ShowImagesOrJump("baidu")) return;
            LoadRegionView("TakeawayOrder");
        }



        private bool _isMeituanChecked;
        public bool IsMeituanChecked
        {
            get { return _isMeituanChecked; }
            set
            {
                _isMeituanChecked = value;
                RaisePropertyChangedEvent("IsMeituanChecked");
            }
        }


        /// <summary>
        /// Text for the Meituan badge. The setter skips the notification when the text is
        /// unchanged.
        /// </summary>
        private string _unprocessedMeituanOrderCount;
        public string UnprocessedMeituanOrderCount
        {
            get { return _unprocessedMeituanOrderCount; }
            set
            {
                if (_unprocessedMeituanOrderCount != value)
                {
                    _unprocessedMeituanOrderCount = value;
                    base.RaisePropertyChanged(() => UnprocessedMeituanOrderCount);
                }
            }
        }

        /// <summary>
        /// Resolves the inherited region manager from the service locator only if it is not already
        /// set, then adds the Meituan count subscription.
        /// </summary>
        private void InitMeituan()
        {
            if (this.regionManager == null)
            {
                this.regionManager = serviceLocator.GetInstance<IRegionManager>();
            }
            InitMeituanEventAggregator();
        }

        private void InitMeituanEventAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("MeituanNewOrderCount",
                    e =>
                    {
                        // Convert.ToInt32 turns a null MessageData into 0. A count of 0 becomes an
                        // empty string, so no number is shown; a count of 5 shows "5".
                        int cnt = Convert.ToInt32(e.MessageData);
                        UnprocessedMeituanOrderCount = cnt == 0 ? string.Empty : cnt.ToString();
                    }, true);
        }

        #region 饿了么外卖
        private bool _isElemeChecked;

        public static bool ElemeChecked;
        public bool IsElemeChecked
        {
            get { return _isElemeChecked; }
            set
            {
                _isElemeChecked = value;
                ElemeChecked = _isElemeChecked;
                RaisePropertyChangedEvent("IsElemeChecked");
            }
        }


        /// <summary>
        ///显示饿了么的页面
        /// </summary>
        public ICommand ElemeCommand { get; private set; }
        private void DoElemeCommand()
        {
            // Uses the same guide-or-takeaway pattern as the Baidu command, with the source key
            // "ele".
            if (ShowImagesOrJump("ele")) return;
            LoadRegionView("TakeawayOrder");
        }

        #endregion

        #region 商家外卖
        private bool _isMeidaChecked;

            public static bool MeidaChecked;
        public bool IsMeidaChecked
        {
            get { return _isMeidaChecked; }
            set
            {
                _isMeidaChecked = value;
                MeidaChecked = _isMeidaChecked;
                RaisePropertyChangedEvent("IsMeidaChecked");
            }
        }


        /// <summary>
        ///显示商家外卖的页面
        /// </summary>
        public ICommand ShowMeidaCommand { get; private set; }

        private void DoMeidaCommand()
        {
            // The source key passed here is "meituan", although the flags in this region are named
            // Meida.
            if (ShowImagesOrJump("meituan")) return;
            LoadRegionView("TakeawayOrder");
        }
        /// <summary>
        /// Returns true and shows ThirdpartGuideUC when OrderService.ExistThirdpartOrder reports no
        /// orders for fromType. Returns false when orders exist, which leaves the caller to load
        /// TakeawayOrder. In that second case gotoType stays empty, and the Length test below
        /// relies on this.
        /// </summary>
        private bool ShowImagesOrJump(string fromType)
        {
            string gotoType = "";
            if (!OrderService.ExistThirdpartOrder(fromType))
            {
                gotoType = fromType;
            }
            if (gotoType.Length > 0)
            {
                // Unpaid users get the source key only when OpenThirdPlatform is "1", and
                // "thirdpart_buy" otherwise; paid users always get the source key. For example, an
                // unpaid user pressing the Eleme button with OpenThirdPlatform "0" sets
                // ThirdpartGotoType to "thirdpart_buy".
                if (!SystemValue.IsPayedUser)
                {
                    SystemValue.ThirdpartGotoType = SystemValue.OpenThirdPlatform == "1" ? gotoType : "thirdpart_buy";
                }
                else
                {
                    SystemValue.ThirdpartGotoType = gotoType;
                }
                // The guide control is resolved from the locator and given this aggregator. The
                // region then loads ThirdpartGuideUC, and Init runs only after ThirdpartGotoType
                // has been set above.
                var thirdpartGuideUC = serviceLocator.GetInstance<ThirdpartGuideUC>();
                if (thirdpartGuideUC != null)
                {
                    thirdpartGuideUC.eventAggregator = eventAggregator;
                }
                LoadRegionView("ThirdpartGuideUC");
                thirdpartGuideUC.Init();
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 异常交易处理
        /// <summary>
        /// 是否异常交易页面被选中
        /// </summary>
        public static bool ProblemDealsChecked;
        /// <summary>
        /// The setter copies the value into the static ProblemDealsChecked. ProblemDealsViewModel
        /// checks that static before reloading its list on an ErrorDealsListChanged message.
        /// </summary>
        private bool isProblemDealsChecked;
        public bool IsProblemDealsChecked
        {
            get { return isProblemDealsChecked; }
            set
            {
                isProblemDealsChecked = value;
                ProblemDealsChecked = isProblemDealsChecked;
                RaisePropertyChangedEvent("IsProblemDealsChecked");
            }
        }

        /// <summary>
        /// 异常交易处理
        /// </summary>
        public ICommand ProblemDealsCommand { get; set; }
        
        private void DoProblemDealsCommand()
        {
            // Only loads the view; unlike DoHallOrderCommand, this method sets no selection flag.
            LoadRegionView("ProblemDealsUC");
        }
        #endregion
    }
}
