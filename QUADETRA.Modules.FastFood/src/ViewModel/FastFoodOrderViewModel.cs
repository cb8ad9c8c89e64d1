/*
 * Holds the state and startup logic of the fast-food ordering screen's view model, which MEF
 * exports as one shared instance. Construction stores the injected event aggregator, service
 * locator and region manager, fixes how many goods fit on one page, and seeds the order view model
 * from an empty order DTO. It then runs command, data, event and initial-data setup in that order.
 * Any exception during construction is logged and swallowed, so a partly initialised instance can
 * still be handed out. SearchFood hands outside search text to the search command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using DtoMapDtoModel;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.TraceManager;
using System.Windows.Forms;
using LorveZo.Service.Core.Dto;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace WpfClient.Modules.FastFood.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        #region 依赖对象
        private readonly IEventAggregator _eventAggregator;

        private bool _isChangeFee;
        private string _defaultMark = "";
        private string _defaultOrderId = "0";
        private string _defaultKindId = "0";
        /// <summary>
        /// Static, so every instance of the type shares this flag and it keeps its value for the
        /// life of the process; the same holds for the _isShowOp flags below.
        /// </summary>
        private static bool _updateCacheGoods;

        private const int FoodListBlankHeight = 260;
        private const int FoodListItemHeight = 114;
        private const int FoodListItemWidth = 114;
        private const int FoodListBlankWidth = 400;
        private bool _isClickFoodCancel;
        private bool _isAddOrMinusClick;
        private const string FUNC_SELECTEDKIND = "GetFastFoodKindCallBack";
        private const string FUNC_FOODADD = "GetFastFoodOprationAddCallBack";
        private const string FUNC_FOODUPDATE = "GetFastFoodOprationHistoryCallBack";
        private int _currentCategoryId;
        private static bool _isShowOpGive;
        private static bool _isShowOpDelete;
        private static bool _isShowOpAdd;
        private static bool _isShowOpModify;
        private int _operateType;
        private bool _hasCheckoutAuth;
        private CheckoutTypeEnum _checkOutType;
        private bool _bolComplete;
        private SnacksDto _SnackInfo;
        private OrderDto _OrderInfo;
        private UserLoginViewModel _authViewModel;
        private bool _isShowMoreButtons2;
        private object _content;
        private Visibility _dishesViewVisible;
        private string _totalOrderCount;
        private string _totalPrice;
        private string _currentKeyWord;
        private RespondGetHistoryGoodDTOViewModel _respondGetHistoryGoodDTOViewModel;
        private SortableObservableCollection<HistoryGoodDTOViewModel> _currentGoods;
        private RespondGetOrderInfoDTOViewModel _respondGetOrderInfoDTOViewmodel;
        private List<GoodsCategoryModel> _goodsCategories;
        private string _eatingName;
        private Visibility _isMoreButton;
        private Visibility _isShowSn;
        private string _buttonText;
        private string _sNum;
        private string _checkoutTipText;
        private FastFoodLshViewModel _fastLsh;
        private int _pageTotalCount;
        private FastFoodWeightConfirm _fastFoodWeightConfirm;

        /// <summary>
        /// Fallback of 32 goods per page, which CalaInfo replaces during construction.
        /// </summary>
        private int _perPageCount = 32;
        private int _sortIndex = 1;
        public HistoryGoodDTOViewModel currentFoodModel = new HistoryGoodDTOViewModel();
        private string _orderId = string.Empty;
        private string _hangOrderId = string.Empty;
        private bool _canClearUI = true;
        private int _rowsCount = 2;
        private List<GoodsModel> _totalFoodList = new List<GoodsModel>();
        private ObservableCollection<GoodsModel> _currentPageGoods = new ObservableCollection<GoodsModel>();
        private Visibility _isShowCheckoutTip = Visibility.Collapsed;
        private Visibility _isShowHangOrder = Visibility.Collapsed;
        private Visibility _isShowPresentOrReturnDishes = Visibility.Collapsed;
        private Visibility _isShowReturnDishes = Visibility.Collapsed;
        private Visibility _isShowUrgeDishes = Visibility.Collapsed;
        private Visibility _isShowReprintKitchen = Visibility.Collapsed;
        private Visibility _isShowPresentDishes = Visibility.Collapsed;

        /// <summary>
        /// Loads the serial-code setting lazily: the service call runs only while
        /// SystemValue.IsAutoSerialCode has no value, and later reads use the stored value.
        /// </summary>
        private bool _isAutoFlowCode
        {
            get
            {
                if (!SystemValue.IsAutoSerialCode.HasValue)
                {
                    SettingService.GetSerialCodeType();
                }
                // Reading .Value needs IsAutoSerialCode to be set by this point.
                return SystemValue.IsAutoSerialCode.Value;
            }
        }

        public IOrderView OrderView { get; set; }

        #endregion

        #region 构造函数
        /// <summary>
        /// MEF builds the view model through this constructor and supplies all three parameters
        /// from the container.
        /// </summary>
        [ImportingConstructor]
        public FastFoodOrderViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            try
            {
                _eventAggregator = eventAggregator;
                this.serviceLocator = serviceLocator;
                this.regionManager = regionManager;
                // Runs first, so the page size is settled before the later setup steps run.
                CalaInfo();
                RespondGetOrderInfoDTOViewmodel = new RespondGetOrderInfoDTOViewModel();
                // Fills the order view model from a freshly constructed DTO, so its properties
                // start with the DTO's default values rather than null mappings.
                DtoAndViewModelMapper.MapDTOToViewModel(RespondGetOrderInfoDTOViewmodel, new RespondGetOrderInfoDTO());
                InitCommand();
                InitData();
                InitEvent();
                GetInitData();

            }
            catch (Exception ex)
            {
                // Errors are only logged here, so callers get no sign that the setup steps after
                // the failing one were skipped.
                SysLogsManager.Instance.AddError(ex, "FastFoodOrderViewModel", "");
            }
        }
        #endregion


        /// <summary>
        /// Computes goods per page. A positive configured PageSize wins. Otherwise a grid of 114 by
        /// 114 pixel tiles is fitted into the primary screen after 260 pixels of height and 400 of
        /// width are reserved. For a 1920 by 1080 screen: (1080 - 260) / 114 = 7.19, floored to 7
        /// rows; (1920 - 400) / 114 = 13.33, floored to 13 columns; 7 * 13 = 91 goods per page.
        /// </summary>
        private void CalaInfo()
        {
            if (ConfigManager.Instance.Config.GoodsSize.PageSize > 0)
            {
                _perPageCount = ConfigManager.Instance.Config.GoodsSize.PageSize;
            }
            else
            {
                double _blankHeight = Screen.PrimaryScreen.Bounds.Height - FoodListBlankHeight;
                double _blankWidth = Screen.PrimaryScreen.Bounds.Width - FoodListBlankWidth;
                int _rowCount = (int)Math.Floor(_blankHeight / FoodListItemHeight);
                int _colCount = (int)Math.Floor(_blankWidth / FoodListItemWidth);
                _perPageCount = _rowCount * _colCount;
                // Writes the computed size back to the config, so later calls take the configured
                // branch and reuse it instead of measuring the screen again.
                ConfigManager.Instance.Config.GoodsSize.PageSize = _perPageCount;
            }
        }

        /// <summary>
        /// 搜索食材
        /// </summary>
        /// <param name="strText"></param>
        public void SearchFood(string strText)
        {
            // Routes the text through the search command as its parameter, so code calling this
            // method and bound UI take the same search path.
            SearchFoodsCommand.Execute(strText);
        }

    }
}
