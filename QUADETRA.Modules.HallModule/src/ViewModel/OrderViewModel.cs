/*
 * Holds the state of a view model for an order-taking screen; the class is a partial class, so
 * other parts read and change these fields. MEF exports it with a shared creation policy, so
 * importers share one instance from the container. The constructor stores the event aggregator,
 * service locator and region manager, sets the food-tip visibility, and then runs the event,
 * command and visibility setup in a fixed order. The fields hold paging and sorting of goods, the
 * current category and keyword, takeaway contact, address and delivery-time input, totals, and the
 * visibility of parts of the view.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.CommonWindow.ViewModel;
using System.Windows.Input;
using LorveZo.DataTransportObject.Hall;
using System.Windows;
using LorveZo.SqlServiceHelper.Model;
using System.Collections.ObjectModel;
using LorveZo.Tool.DataTool;
using System.Windows.Controls;
using LorveZo.Tool.Config;
using LorveZo.Tool;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using System.Reactive.Concurrency;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;


namespace WpfClient.Modules.HallModule.ViewModel
{
    [Export()]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class OrderViewModel : ScViewModelBase
    {
        #region 创建实例和构造函数

        private string _defaultMark = "";
        private string _defaultOrderId = "0";
        private string _defaultKindId = "0";
        /// <summary>
        /// Fixed delivery-time text meaning "deliver as soon as possible".
        /// </summary>
        private const string Sendtime = "尽快送达";
        private int _sortIndex = 1;
        /// <summary>
        /// Goods are paged 32 at a time; for example, 100 goods fill three full pages and part of a
        /// fourth.
        /// </summary>
        private int _perPageCount = 32;//每页多少行
        private bool _isFromLdb;
        private int _currentCategoryId;
        private bool _isAddOrMinusClick = false;
        private List<GoodsModel> _totalFoodList = new List<GoodsModel>(); 
        private bool _updateCacheGoods;
        private const string FuncSelectedkind = "GetTakeoutKindCallBack";
        private readonly IEventAggregator _eventAggregator;
        private bool _isCommandCompleted = true;
        private AddressItem _edittingAddressItem;
        private string _eatingName;
        public IOrderView OrderView { get; set; }


        /// <summary>
        /// MEF builds the instance through this constructor and supplies its three services.
        /// </summary>
        [ImportingConstructor]
        public OrderViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator,IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            // The food tip follows a global setting: if that setting is off, the tip is collapsed
            // before any setup step runs.
            ShowFoodTip = SystemValue.IsShowTipPopup ? Visibility.Visible : Visibility.Collapsed;
            // The services are stored before these calls, so any setup step that uses them already
            // finds them assigned.
            InitEventAggregator();
            InitEventAggregator2();
            InitCommand();
            InitVisible();
        }


        //增加一个“增加按钮”是否点击的标志
        private static bool _isshowopgive = false;  //赠按钮是否被点击
        /// <summary>
        /// These operation flags are static, so their values belong to the type rather than to one
        /// instance.
        /// </summary>
        private static bool _isshowopdelete = false;  //删按钮是否被点击
        private static bool _isshowopadd = false;   //增按钮是否被点击
        private static bool _isshowopmodify = false;  //改按钮是否被点击
        private object _obj = new object();

        #endregion

        #region 属性
        public DtoMapDtoModel.HistoryGoodDTOViewModel CurrentFoodModel = new DtoMapDtoModel.HistoryGoodDTOViewModel();
        private String _strGiveUrl = String.Empty;
        private String _strGiveParam = String.Empty;

       


        //点击取消的菜品时候，需要更新底部的价格
        private bool _isClickFoodCancel;
       

        private int SortIndex = 1;

        //设置文字输入框焦点
        private bool _isSetFocusText = false;

        #region 初始化订单需要的信息
        private Modules.CommonWindow.ViewModel.UserLoginViewModel _userLoginViewModel;


        private DtoMapDtoModel.RequestSaveTakeAwayInfoDTOViewModel _requestSaveTakeAwayInfoDTOViewModel;

        private string _onTimeDate;


        private string _newAddress = String.Empty;
        private string _newContactName = String.Empty;
        /// <summary>
        /// This initializer runs once, when the instance is created, giving a default time 30
        /// minutes later as "HH:mm"; created at 11:45, it holds "12:15". The instance is shared, so
        /// the value stays at creation time unless other code assigns it.
        /// </summary>
        private string _onTimeTime = DateTime.Now.AddMinutes(30).ToString("HH:mm");
        /// <summary>
        /// Starts true, so the address input begins in add mode.
        /// </summary>
        private bool _isAddAddress = true;
        #endregion


        private SortableObservableCollection<DtoMapDtoModel.HistoryGoodDTOViewModel> _goods;

       
        private DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel _respondGetHistoryGoodDTOViewModel;
      

        private DtoMapDtoModel.RespondGetFoodListDTOViewModel _respondGetFoodListDTOViewModel;

        private DtoMapDtoModel.RespondGetOrderInfoDTOViewModel _respondGetOrderInfoDTOViewmodel;


        private string _currentKeyWord;

       
        
        private string _orderId = "";

        private SeatDTOViewModel _seatDTOViewModel;

        private string _deskName;

        private List<GoodsCategoryModel> _goodsCategories;

       
        private string _seatid;
        private bool _isShowMoreButtons = false;
        private bool _isShowMoreButtons2 = false;
        /// <summary>
        /// 菜品类型列表
        /// </summary>
        private ObservableCollection<DtoMapDtoModel.FoodCGoodsKindDTOViewModel> _cgoodskindlist;
        #endregion
        #region  显示与隐藏控件绑定属性


        private DtoMapDtoModel.RequestTakeAwayInfoDTOViewModel _requestTakeAwayInfoDTOViewModel;


        private Visibility _ldbMemberVisible = Visibility.Collapsed;


        private Visibility _orderInfoBtnVisible = Visibility.Visible;

        private Visibility _dishesViewVisible;

        private string _currentTime;

        private string _currentTime2;


        private Visibility _blackOpacityVisible;

        /// <summary>
        /// The add-address area starts collapsed, while the address text box below starts visible
        /// and the address list starts collapsed.
        /// </summary>
        private Visibility _addAddressVisible = Visibility.Collapsed;

        private MemberInfoModel _memberInfoModel;

        private bool _enableAddAddress = false;


        private string _totalprice;

        private string _totalcount;

        private Visibility _checkOutInfoVisible;


        private ObservableCollection<GoodsModel> _currentPageGoods = new ObservableCollection<GoodsModel>();

        private string _operTipText;

        private Visibility _showFoodTip;

        private Visibility _addressListVisibility = Visibility.Collapsed;
        private Visibility _addressTextboxVisibility = Visibility.Visible;



        private int _pageTotalCount;
        /// <summary>
        /// H is the default hurry-food key. Nothing assigns _openBoxKey here, so it keeps Key.None,
        /// the enum's zero value.
        /// </summary>
        private Key _hurryFoodKey = Key.H;
        private Key _openBoxKey;
        /// <summary>
        /// Starts checked, matching the default delivery time prepared above.
        /// </summary>
        private bool _onTimeChecked = true;
       
        #endregion
    }
}
