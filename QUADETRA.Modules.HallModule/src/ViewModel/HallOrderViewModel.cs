/*
 * Holds the constructor and the backing state of the view model behind hall ordering. MEF exports
 * it as one shared instance and builds it through the importing constructor, passing in Prism's
 * event aggregator, service locator and region manager. The constructor stores those three
 * services and sets the food tip's visibility from a system setting. Only after that does it run
 * event setup and then command setup. The private fields below hold desk, goods, category, paging,
 * audit and saving state for the other parts of this partial class.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using DtoMapDtoModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.View;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 大厅点餐ViewModel
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HallOrderViewModel : ScViewModelBase
    {
        #region 构造函数
        /// <summary>
        /// MEF calls this constructor with the three services resolved from its container. Because
        /// the part is shared, the same instance is handed to every importer.
        /// </summary>
        [ImportingConstructor]
        public HallOrderViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            // Collapsed is the starting value, and the tip becomes visible only when
            // SystemValue.IsShowTipPopup is true.
            ShowFoodTip = Visibility.Collapsed;
            if (SystemValue.IsShowTipPopup)
            {
                ShowFoodTip = Visibility.Visible;
            }
            // These two calls come after all three service fields are assigned, so the fields are
            // already set when the calls run.
            InitEventAggregator();
            InitCommand();
        }
        #endregion

        #region 订单历史
        public IOrderView OrderView { get; set; }
        #endregion

        #region property define
        /// <summary>
        /// These four flags are static, so one value is shared by every instance of the class. Of
        /// the four, only the modify flag starts as true.
        /// </summary>
        private static bool _isShowOpGive = false;
        private static bool _isShowOpDelete = false;
        private static bool _isShowOpAdd = false;
        private static bool _isShowOpModify = true;
        /// <summary>
        /// Readonly fixes only the list reference; its contents can still be added to or cleared.
        /// </summary>
        private readonly List<string> _removedAuditIds = new List<string>();
        private bool _isAddOrLessClick = false;
        private int _currentCategoryId = 0;
        /// <summary>
        /// 修改记录来源（0：查看按钮点击；1：菜点击；2：右键菜单）
        /// </summary>
        private byte _modifyHistoryFrom = 0;
        private bool _tmpGoodSetCreatingMode = false;
        /// <summary>
        /// The sort index starts at 1, not 0.
        /// </summary>
        private int _sortIndex = 1;
        private bool _tmpIsPreOrderFood = false;
        private string _oldPrice = "";
        private bool _isCommandCompleted = true;
        private string _strGiveUrl = string.Empty;
        private string _strGiveParam = string.Empty;
        private string _defaultMark = "";
        /// <summary>
        /// The default order and kind ids are the text "0", not empty strings.
        /// </summary>
        private string _defaultOrderId = "0";
        private string _defaultKindId = "0";
        private List<GoodsModel> _totalFoodList;
        private int _newGoodSetCateId = 0;
        private string _reservationId = "";
        #region 常量设置
        /// <summary>
        /// Both names are const strings, so their values are fixed at compile time.
        /// </summary>
        private const string FUNC_SELECTEDKIND = "HallViewKindCallBack";

        private const string FUNC_SELECTEDGOODSET = "HallViewGoodSetCallBack";
        #endregion

        /// <summary>
        /// This is a public field rather than a property, so assigning it goes through no setter.
        /// </summary>
        public HistoryGoodDTOViewModel currentFoodModel = new HistoryGoodDTOViewModel();

        private readonly IEventAggregator _eventAggregator;
        private bool isSetFocusText;
        private UserLoginViewModel userLoginViewModel;
        private RequestSaveTakeAwayInfoDTOViewModel requestSaveTakeAwayInfoDTOViewModel;

        private SortableObservableCollection<HistoryGoodDTOViewModel> _currentGoods;
        /// <summary>
        /// 为套菜专用
        /// </summary>
        private SortableObservableCollection<HistoryGoodDTOViewModel> _tmpSaveCurrentGoods;

        private bool isShowAllKindsPopUp;
        private RespondGetHistoryGoodDTOViewModel respondGetHistoryGoodDTOViewModel;

        private string currentKeyWord;

        private string _orderid = "";
        private bool _isAudit = false;
        private SeatModel seatDTOViewModel;
        private object mainSeatsContent;
        private string deskName;
        /// <summary>
        /// The person count is kept as text and defaults to "4".
        /// </summary>
        private string _personNum = "4";
        private Visibility dishesViewVisible = Visibility.Collapsed;
        private string totalprice2 = "0";

        /// <summary>
        /// 是否正在执行保存方法
        /// </summary>
        private bool _isSaving = false;

        /// <summary>
        /// The page size defaults to 32.
        /// </summary>
        private int _perPageCount = 32;
        private List<GoodsModel> _blockedGoods = new List<GoodsModel>();

        private bool isShowMoreButtons2;

        private OrderViewShowWindowViewModel showWindowVM;

        private ObservableCollection<FoodCGoodsKindDTOViewModel> cgoodskindlist;

        private Visibility orderInfoTitleVisible;

        private Visibility orderTitleVisible;

        private Visibility blackOpacityVisible;
        private Visibility showTmpSetCreate;
        private Visibility showTmpSetOkCancel;
        private string _waitMessage;

        private Visibility showFoodTip;

        /// <summary>
        /// 订单历史更多
        /// </summary>
        private Visibility isMoreButton;

        private int foodHeight;

        private int orderHeight;

        private string totalORDERCount;

        /// <summary>
        /// The current page starts as an empty collection rather than null.
        /// </summary>
        private ObservableCollection<GoodsModel> _currentPageGoods = new ObservableCollection<GoodsModel>();

        private string eatingName;
        private List<GoodsCategoryModel> _goodsCategories;
        private int _pageTotalCount;

        /// <summary>
        /// 是否点预点菜页面
        /// </summary>
        private bool _isPreOrderFood;
        #endregion
    }
}
