/*
 * Holds the bindable state and helper methods of the fast-food ordering screen. Most properties
 * store into a private backing field and raise a change notification with their own name, so WPF
 * bindings refresh. Setting OrderTotalPrice formats the amount and passes it to CustomerShow,
 * which publishes it through the event aggregator when a customer-display port is configured.
 * PublishShowWindowMessage opens a pop-up view in the SnackWinRegion region and then sends it two
 * messages: one to show it and one to load its data. UpdateBtnsVisibility derives the dish-action
 * button visibilities and RowsCount from whether CurrentGoods holds items whose IsNotHistory is
 * false.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using System.ComponentModel.Composition;
using LorveZo.Tool.DataTool;
using LorveZo.Tool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.SqlServiceHelper.Model;
using System.Collections.ObjectModel;
using LorveZo.SqlServiceHelper.Services;
using DtoMapDtoModel;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System;
using System.Linq;
using LorveZo.Service.Core.Dto;
using WpfClient.Modules.CommonWindow.View;
using System.Dynamic;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Reactive.Linq;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        #region 属性


        public SnacksDto SnackInfo
        {
            get
            {
                return _SnackInfo;
            }
            set
            {
                _SnackInfo = value;
                RaisePropertyChangedEvent("SnackInfo");
            }
        }

        public OrderDto OrderInfo
        {
            get
            {
                return _OrderInfo;
            }
            set
            {
                _OrderInfo = value;
                // The event names OrderInfo, so bindings to OrderInfo are told of the new value.
                RaisePropertyChangedEvent("OrderInfo");
            }
        }

        public UserLoginViewModel AuthViewModel
        {
            get
            {
                return _authViewModel;
            }
            set
            {
                SetProperty(ref _authViewModel, value, () => AuthViewModel);
            }
        }

        /// <summary>
        /// Backed by _isShowMoreButtons2; PublishShowWindowMessage sets it to false each time a
        /// pop-up is opened.
        /// </summary>
        public bool IsShowMoreCheckOutButtons
        {
            get
            {
                return _isShowMoreButtons2;
            }
            set
            {
                _isShowMoreButtons2 = value;
                RaisePropertyChangedEvent("IsShowMoreCheckOutButtons");
            }
        }
        /// <summary>
        /// UpdateBtnsVisibility sets this to 3 or 2; the setter itself accepts any value without
        /// checking it.
        /// </summary>
        public int RowsCount
        {
            get
            {
                return _rowsCount;
            }
            set
            {
                _rowsCount = value;
                RaisePropertyChangedEvent("RowsCount");
            }
        }
        public Object Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                RaisePropertyChangedEvent("Content");
            }
        }
        /// <summary>
        /// PublishShowWindowMessage sets this to Visible only after the pop-up has been sent both
        /// of its messages.
        /// </summary>
        public Visibility DishesViewVisible
        {
            get
            {
                return _dishesViewVisible;
            }
            set
            {
                _dishesViewVisible = value;
                RaisePropertyChangedEvent("DishesViewVisible");
            }
        }

        /// <summary>
        /// Kept as text rather than a number; the setter stores the incoming value first and only
        /// afterwards may overwrite it.
        /// </summary>
        public string TotalOrderCount
        {
            get
            {
                return _totalOrderCount;
            }
            set
            {
                _totalOrderCount = value;
                double count = 0;
                // A failed parse leaves count at 0, which is not below zero, so "abc" is kept as
                // "abc", while "-2" parses to -2 and is replaced by "0".
                double.TryParse(_totalOrderCount, out count);
                if (count < 0)
                {
                    _totalOrderCount = "0";
                }
                RaisePropertyChangedEvent("TotalOrderCount");
            }
        }
        /// <summary>
        /// Normalised with N2, which rounds to two decimals and adds the current culture's group
        /// separators; under an en-US culture "1234.5" is stored as "1,234.50".
        /// </summary>
        public string OrderTotalPrice
        {
            get
            {
                return _totalPrice;
            }
            set
            {
                double result;
                // If the value does not parse, the stored text stays unchanged and no notification
                // is raised, but the customer display is still pushed with the previous
                // _totalPrice.
                if (double.TryParse(value, out result))
                {
                    _totalPrice = result.ToString("N2");
                    RaisePropertyChangedEvent("OrderTotalPrice");
                }
                //客显
                CustomerShow(_totalPrice);
            }
        }
        /// <summary>
        /// 当前页食物数据源
        /// </summary>
        public ObservableCollection<GoodsModel> CurrentPageGoods
        {
            get
            {
                return _currentPageGoods;
            }
            set
            {
                _currentPageGoods = value;
                RaisePropertyChangedEvent("CurrentPageGoods");
            }
        }
        /// <summary>
        /// 当前搜索的关键字
        /// </summary>
        public string CurrentKeyWord
        {
            get
            {
                return _currentKeyWord;
            }
            set
            {
                _currentKeyWord = value;
                RaisePropertyChangedEvent("CurrentKeyWord");
            }
        }
        /// <summary>
        /// 服务器返回的最近食物数据
        /// </summary>
        public RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel
        {
            get
            {
                return _respondGetHistoryGoodDTOViewModel;
            }
            set
            {
                _respondGetHistoryGoodDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetHistoryGoodDTOViewModel");
            }
        }

        /// <summary>
        /// Replacing this collection only raises CurrentGoods; the dish-button visibilities are
        /// recalculated only when UpdateBtnsVisibility runs.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get
            {
                return _currentGoods;
            }
            set
            {
                _currentGoods = value;
                RaisePropertyChangedEvent("CurrentGoods");
            }
        }

        public RespondGetOrderInfoDTOViewModel RespondGetOrderInfoDTOViewmodel
        {
            get
            {
                return _respondGetOrderInfoDTOViewmodel;
            }
            set
            {
                _respondGetOrderInfoDTOViewmodel = value;
                RaisePropertyChangedEvent("RespondGetOrderInfoDTOViewmodel");
            }
        }

        public List<GoodsCategoryModel> GoodsCategories
        {
            get
            {
                return _goodsCategories;
            }
            set
            {
                _goodsCategories = value;
                // && binds tighter than ||, so the clear is scheduled when value is null, or when
                // value is an empty list while CurrentPageGoods is set. A non-empty list never
                // clears, and an empty list with CurrentPageGoods null skips the block.
                if (value == null || value.Any() == false && CurrentPageGoods != null)
                {
                    // BeginInvoke queues the clear to run later on the dispatcher thread, so the
                    // GoodsCategories notification below fires before the goods are emptied.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // CurrentPageGoods may be null here too, so it is checked first.
                        if (CurrentPageGoods != null)
                            CurrentPageGoods.Clear();
                        if (_totalFoodList != null)
                            _totalFoodList.Clear();
                    }));
                }
                RaisePropertyChangedEvent("GoodsCategories");
            }
        }


        /// <summary>
        /// 餐段名字
        /// </summary>
        public string EatingName
        {
            get
            {
                return _eatingName;
            }
            set
            {
                _eatingName = value;
                RaisePropertyChangedEvent("EatingName");
            }
        }

        /// <summary>
        /// 是否显示更多营业按钮
        /// </summary>
        public Visibility IsMoreButton
        {
            get
            {
                return _isMoreButton;
            }
            set
            {
                _isMoreButton = value;
                RaisePropertyChangedEvent("IsMoreButton");
            }
        }
        public Visibility IsShowSn
        {
            get
            {
                return _isShowSn;
            }
            set
            {
                _isShowSn = value;
                RaisePropertyChangedEvent("IsShowSn");
            }
        }
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                _buttonText = value;
                RaisePropertyChangedEvent("ButtonText");
            }
        }
        public string SNum
        {
            get
            {
                return _sNum;
            }
            set
            {
                _sNum = value;
                RaisePropertyChangedEvent("SNum");
            }
        }

        /// <summary>
        /// 客显
        /// </summary>
        private void CustomerShow(string finaPprice, int intType = 2)
        {
            //客显端口
            string portName = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
            // With no port configured, nothing is published and finaPprice is never parsed.
            if (string.IsNullOrEmpty(portName))
            {
                return;
            }
            // Observable.Start runs the publish on a background scheduler, so the property setter
            // that called this method does not wait for the event's subscribers.
            Observable.Start(() =>
            {
                WpfClientMessageEvent _seatNumberEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                WpfClientMessageEventArg arg = new WpfClientMessageEventArg("CustomerShow");
                // The amount is parsed back with the current culture, which reads the N2 text that
                // OrderTotalPrice stores, and is reformatted with N. DisplayType carries intType,
                // which is 2 unless a caller passes another value.
                arg.MessageData.Money = double.Parse(finaPprice).ToString("N");
                arg.MessageData.PortName = portName;
                arg.MessageData.DisplayType = intType;
                _seatNumberEvent.Publish(arg);
            });
        }


        /// <summary>
        /// 是否显示结账的提示信息
        /// </summary>
        public Visibility IsShowCheckoutTip
        {
            get
            {
                return _isShowCheckoutTip;
            }
            set
            {
                _isShowCheckoutTip = value;
                RaisePropertyChangedEvent("IsShowCheckoutTip");
            }
        }
        /// <summary>
        /// This property and the five visibility properties after it are set together by
        /// UpdateBtnsVisibility.
        /// </summary>
        public Visibility IsShowHangOrder
        {
            get
            {
                return _isShowHangOrder;
            }
            set
            {
                _isShowHangOrder = value;
                RaisePropertyChangedEvent("IsShowHangOrder");
            }
        }
        public Visibility IsShowPresentOrReturnDishes
        {
            get
            {
                return _isShowPresentOrReturnDishes;
            }
            set
            {
                _isShowPresentOrReturnDishes = value;
                RaisePropertyChangedEvent("IsShowPresentOrReturnDishes");
            }
        }
        public Visibility IsShowReturnDishes
        {
            get
            {
                return _isShowReturnDishes;
            }
            set
            {
                _isShowReturnDishes = value;
                RaisePropertyChangedEvent("IsShowReturnDishes");
            }
        }
        public Visibility IsShowUrgeDishes
        {
            get
            {
                return _isShowUrgeDishes;
            }
            set
            {
                _isShowUrgeDishes = value;
                RaisePropertyChangedEvent("IsShowUrgeDishes");
            }
        }
        public Visibility IsShowReprintKitchen
        {
            get
            {
                return _isShowReprintKitchen;
            }
            set
            {
                _isShowReprintKitchen = value;
                RaisePropertyChangedEvent("IsShowReprintKitchen");
            }
        }
        public Visibility IsShowPresentDishes
        {
            get
            {
                return _isShowPresentDishes;
            }
            set
            {
                _isShowPresentDishes = value;
                RaisePropertyChangedEvent("IsShowPresentDishes");
            }
        }
        public string CheckoutTipText
        {
            get
            {
                return _checkoutTipText;
            }
            set
            {
                _checkoutTipText = value;
                RaisePropertyChangedEvent("CheckoutTipText");
            }
        }
        #region 命令
        /// <summary>
        /// These command properties are plain auto-properties that raise no change notification, so
        /// a binding that reads one before it is assigned keeps the null value.
        /// </summary>
        public ICommand PageChangedCommand { get; set; }

        public ICommand SearchFoodsCommand { get; set; }

        public ICommand LessNumberCommand { get; set; }

        public ICommand AddNumberCommand { get; set; }

        public ICommand KitchenCommand { get; set; }

        public ICommand CheckOutCommand { get; set; }

        public ICommand FoodClickCommand { get; set; }

        public ICommand CloseCheckOutInfoCommand { get; set; }

        public ICommand ShowFoodAddOprationCommand { get; set; }
        public ICommand SaveGdCommand { get; set; }
        public ICommand MoneyCommand { get; set; }
        public ICommand KindChangedCommand { get; set; }
        public ICommand ShowMoreBtn { get; set; }
        //赠菜或退菜的命令
        public ICommand PresentOrReturnDishesCommand { get; set; }

        //退菜的命令
        public ICommand ReturnedDishesCommand { get; set; }

        //催菜的命令
        public ICommand UrgeDishesCommand { get; set; }

        //重打水单命令
        public ICommand ReprintKitchenCommand { get; set; }

        //赠菜的命令
        public ICommand PresentDishesCommand { get; set; }

        //会员结算的命令
        public ICommand MemberCheckoutCommand { get; set; }

        //扫描二维码支付的命令
        public ICommand ScanQRCodeCheckoutCommad { get; set; }
        //清空食品
        public ICommand ClearFastGoodsCommand { get; set; }

        #endregion
        public FastFoodLshViewModel FastLsh
        {
            get
            {
                return _fastLsh;
            }
            set
            {
                _fastLsh = value;
                RaisePropertyChangedEvent("FastLsh");
            }
        }

        /// <summary>
        /// Backed by _perPageCount rather than a field named after the property.
        /// </summary>
        public int PageSize
        {
            get
            {
                return _perPageCount;
            }
            set
            {
                _perPageCount = value;
                RaisePropertyChangedEvent("PageSize");
            }
        }

        public int PageTotalCount
        {
            get
            {
                return _pageTotalCount;
            }
            set
            {
                _pageTotalCount = value;
                RaisePropertyChangedEvent("PageTotalCount");
            }
        }

        //添加商品页面
        private void PublishShowWindowMessage<T>(string viewName, T dataSource,string strSubscribe= "",bool isModifyConsumption=false)
        {
            // Opens the pop-up named viewName and feeds it. Two WpfClientMessageEvent messages are
            // published in order: "Show"+viewName and then "Send"+viewName+"Source". For viewName
            // "X", these are "ShowX" followed by "SendXSource".
            IsShowMoreCheckOutButtons = false;
            var view = regionManager.Regions["SnackWinRegion"].GetView(viewName);
            // A missing view is resolved from the service locator by the same name and registered
            // under it, so later calls reuse that instance instead of creating another one.
            if (view == null)
            {
                view = serviceLocator.GetInstance<object>(viewName);
                regionManager.Regions["SnackWinRegion"].Add(view, viewName);
            }
            regionManager.Regions["SnackWinRegion"].Activate(view);
            // The pop-up's 关闭 (CloseWindowCommand) hides the panel as this screen's own close does.
            if ((view as FrameworkElement)?.DataContext is ScViewModelBase popModel) popModel.CloseWindowCommand = CloseCheckOutInfoCommand;
            SetOperationFlags(false);
            var addSeatEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var arg = new WpfClientMessageEventArg(string.Format("Show{0}", viewName));
            // MessageData is written through dynamic, so its member names are bound at run time
            // rather than checked by the compiler.
            dynamic showData = arg.MessageData;
            showData.SeatDTOViewModel = null;
            showData.DeskName = "";
            addSeatEvent.Publish(arg);
            var sendSeatIDEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            arg = new WpfClientMessageEventArg(string.Format("Send{0}Source", viewName));
            dynamic sourceData = arg.MessageData;
            sourceData.ItemSource = dataSource;
            sourceData.SeatDTOViewModel = null;
            sourceData.DeskName = "";
            // The data message carries the current _orderId with a fixed seat id "0" and source
            // "snack", plus the caller's subscribe name and modify-consumption flag.
            sourceData.OrderId = _orderId;
            sourceData.SeatId = "0";
            sourceData.Source="snack";
            sourceData.Subscribe = strSubscribe;
            sourceData.IsModifyConsumption = isModifyConsumption;

            sendSeatIDEvent.Publish(arg);
            // This runs after both messages are published; the order view's search box then takes
            // keyboard focus.
            this.DishesViewVisible = System.Windows.Visibility.Visible;
            OrderView.SetSearchBoxFocus();
        }
        /// <summary>
        /// Reads the goods kinds straight from GoodsDataService on every call, with no caching
        /// here.
        /// </summary>
        private List<GoodsKindModel> GetKindsByGoodsId(int goodsId)
        {
            return GoodsDataService.GetKindsByGoodsId(goodsId);
        }
        private void SetOperationFlags(bool flag)
        {
            // Sets all four operation flags in one chained assignment; they are plain fields, so
            // no change notification is raised.
            _isShowOpModify = _isShowOpAdd = _isShowOpDelete = _isShowOpGive = flag;
        }
        private void UpdateBtnsVisibility()
        {
            // When CurrentGoods is null, nothing changes and every button keeps its last
            // visibility.
            if (this.CurrentGoods != null)
            {
                // hasHistoryGoods is true when any item has IsNotHistory false. When it is true,
                // IsShowHangOrder and IsShowPresentDishes collapse, IsShowPresentOrReturnDishes,
                // IsShowReturnDishes, IsShowUrgeDishes and IsShowReprintKitchen become visible,
                // and RowsCount becomes 3. When it is false, each of these is reversed and
                // RowsCount becomes 2.
                bool hasHistoryGoods = this.CurrentGoods.Any((HistoryGoodDTOViewModel it) => !it.IsNotHistory);
                this.IsShowHangOrder = ((!hasHistoryGoods) ? Visibility.Visible : Visibility.Collapsed);
                this.IsShowPresentOrReturnDishes = ((!hasHistoryGoods) ? Visibility.Collapsed : Visibility.Visible);
                this.IsShowReturnDishes = ((!hasHistoryGoods) ? Visibility.Collapsed : Visibility.Visible);
                this.IsShowUrgeDishes = ((!hasHistoryGoods) ? Visibility.Collapsed : Visibility.Visible);
                this.IsShowReprintKitchen = ((!hasHistoryGoods) ? Visibility.Collapsed : Visibility.Visible);
                this.IsShowPresentDishes = ((!hasHistoryGoods) ? Visibility.Visible : Visibility.Collapsed);
                this.RowsCount = (hasHistoryGoods ? 3 : 2);
            }
        }
        /// <summary>
        /// 打开过称菜窗口
        /// </summary>
        /// <param name="good"></param>
        private void OpenWeightDialog(HistoryGoodDTOViewModel good)
        {
            // The match against "is_weight" is exact and case-sensitive; a null good or any other
            // Goods_type does nothing. The good itself is passed as the command parameter.
            if (good != null && good.Goods_type == "is_weight")//需要过称
            {
                ShowFoodAddOprationCommand.Execute(good);
            }
        }
        #endregion
    }
}
