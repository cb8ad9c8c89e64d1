/*
 * Drives the checkout screen for an order: it resets per-order state, checks for weighed goods,
 * loads the order and checkout data in the background, and reacts to payment and checkout messages
 * arriving on the Prism event aggregator. MEF exports the class as Shared, so one instance serves
 * every checkout, and its fields carry over from one order to the next unless InitPageData resets
 * them. The constructor wires the event subscriptions before the commands, then creates the
 * payment-status poller. CheckWeight either opens the weight confirmation window, whose refresh
 * event calls LoadInitData, or calls LoadInitData directly. GetCheckoutDataAsync then fetches data
 * off the UI thread and re-enables the checkout buttons. WangPosCheckout runs a separate
 * synchronous path: it initialises and submits a checkout for an order identified by its vcode,
 * using WangPosCheckoutParameters to build the submit request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.CommonWindow.Checkout;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.View.Checkout;
using WpfClient.Modules.HallModule.View.OrderViewWindow;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Service.Core.Dto;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.CommonModel;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor;
using MiviDor.POS;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 结账视图模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 全局变量及定义

        /// <summary>
        /// Used to subscribe and publish here, and also handed to the WeightConfirmViewModel and
        /// DealStatusReQuery instances created in this class.
        /// </summary>
        public readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 退款方式列表
        /// </summary>
        private List<DtoMapDtoModel.PayTypeDTOViewModel> _refundTypeList;

        /// <summary>
        /// 消费类型：商超餐饮
        /// </summary>
        private IndustryType _industryType;

        /// <summary>
        /// 座位id
        /// </summary>
        private string _seatId = string.Empty;

        /// <summary>
        /// 是否存在进行中的充值活动
        /// </summary>
        private bool _existRechargeActivity = false;

        /// <summary>
        /// 微信支付宝支付窗口是否打开
        /// </summary>
        public bool IsWeixinAliPayWindowOpen = false;

        /// <summary>
        /// POS机编号
        /// </summary>

        /// <summary>
        /// POS机语音播报
        /// </summary>
        private string strUserVoice = string.Empty;

        /// <summary>
        /// POS机优惠券折扣
        /// </summary>
        private string strUseCoupon = string.Empty;

        /// <summary>
        /// POS机名称
        /// </summary>
        private PosHandle _posHandle;

        /// <summary>
        /// 是否需要打印前厨单
        /// </summary>
        private bool _needPrintFrontKitchen = false;

        /// <summary>
        /// 结账信息（解决点击小蚯蛇插入一行有问题）
        /// </summary>
        private string _checkoutDetail = "";

        /// <summary>
        /// 应付金额加上定金余额
        /// </summary>
        private decimal _priceWithEarnest = 0m;

        /// <summary>
        /// 优惠券视图
        /// </summary>
        public ICouponWindow CouponWin;
        /// <summary>
        /// 应用内底部菜单视图
        /// </summary>
        public IFocusView CheckoutView;
        /// <summary>
        /// 银联视图
        /// </summary>
        public IUnitePayWindow UnitePayWin;
        /// <summary>
        /// 微信支付宝支付视图
        /// </summary>
        public IWePayWindow WePayView { get; set; }
        /// <summary>
        /// 优惠权限类
        /// </summary>
        private UserAuthority _authority;
        /// <summary>
        /// 是否是退款
        /// </summary>
        private bool _isRefund = false;
        /// <summary>
        /// SendCouponMessage reads this flag to choose the snack card path; CardCheckoutClosed
        /// clears it once that checkout has been handed to the card command.
        /// </summary>
        public bool isSnackCardCheckout = false;//食客点击刷卡时是否已弹出过刷卡提示框
        public bool isSnackScanQRCodeCheckout = false;
        private PrivilegeWindow privilegeWin = null;

        /// <summary>
        /// 是否第一次加载退款弹出框
        /// </summary>
        private bool isRefundFirstInit = false;

        /// <summary>
        /// 支付状态轮询
        /// </summary>
        private DealStatusReQuery _dealStatusPolling;
        /// <summary>
        /// 结账单号
        /// </summary>
        private string _tmpCheckoutVcode = "";
        /// <summary>
        /// 订单来源微信、app点击结账
        /// </summary>
        private string _tmpPlatform = "";

        /// <summary>
        /// 微信或者app订单对应的订单id
        /// </summary>
        private string _tmpPlatformId = "";

        /// <summary>
        /// 是否属于直接结账
        /// </summary>
        private bool tmpDirectCheckout = false;

        /// <summary>
        /// Backing field for the lazily loaded pointCashRuleModel below; it stays null until
        /// GetPointCashRule fills it.
        /// </summary>
        private PointCashRuleModel _pointCashRuleModel;
        /// <summary>
        /// Double-checked locking: the unlocked null test skips the lock once a rule is loaded, and
        /// the second test inside the lock stops two threads from both calling GetPointCashRule. If
        /// the field is still null after the call, the next read takes the lock and calls it again.
        /// </summary>
        public PointCashRuleModel pointCashRuleModel
        {
            get
            {
                if (_pointCashRuleModel == null)
                {
                    lock (lock_obj)
                    {
                        if (_pointCashRuleModel == null)
                        {
                            GetPointCashRule();
                        }
                    }
                }
                return _pointCashRuleModel;
            }
        }

        #region const 全局  Url

        /// <summary>
        /// Endpoint fields. WangPosCheckout uses _pageInitUrl to initialise a checkout and
        /// _checkoutUrl to submit it, and GetOrderInfoAsync uses _getOrderInfoUrl for industries
        /// other than Fashion and Retail.
        /// </summary>
        private string _pageInitUrl;
        private string _checkoutUrl;
        private string _privilegeUrl;
        private string _privilegePreviewUrl;
        private string _cancelMemberUrl;
        private string _cancelVoucherUrl;
        private string _searchMemberUrl;
        private string _searchVoucherUrl;
        private string _getOrderInfoUrl;
        private string _otherCheckoutUrl;
        private string _wxPayFlag;
        private string _usePointToCashUrl;
        private RequestScreenCheckoutOnUsePrivilegeDTO requestScreenCheckoutOnUsePrivilegeDTO;

        #endregion

        /// <summary>
        /// 预约号
        /// </summary>
        private string _prePayCode;

        /// <summary>
        /// 支付时长
        /// </summary>
        private int _waitTime;

        /// <summary>
        /// 搜索会员
        /// </summary>
        private RequestSearchMemberDTO requestSearchMemberDTO;
        private DtoMapDtoModel.RespondSearchVoucherDTOViewModel _respondSearchVoucherDTOViewModel;
        private DtoMapDtoModel.RespondSearchMemberDTOViewModel _respondSearchMemberDTOViewModel;

        //个人优惠券
        private RespondPrivilegeDTO _RespondPrivilegeDTO;

        private DtoMapDtoModel.RespondCheckOutDTOViewModel _respondCheckOutDTOViewModel;

        //是否正在搜索中
        private bool _isMemberSearching;
        #endregion

        /// <summary>
        /// Backing field for SearchText; SendCouponMessage clears it before it triggers a refresh.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// When this equals CouponType.Voucher, SendCouponMessage first checks the selected
        /// vouchers and can stop the refresh.
        /// </summary>
        public CouponType Cameraflag { get; set; }

        /// <summary>
        /// 小蚯蛇应用模式
        /// </summary>
        public String SmallView { get; private set; }

        /// <summary>
        /// Visibility backing fields. All start as Collapsed, which takes no layout space, except
        /// _psdVisible, which starts as Hidden and so keeps its space in the WPF layout.
        /// </summary>
        private Visibility _editPrivilegeVisible = Visibility.Collapsed;
        private Visibility _iousVisible = Visibility.Collapsed;
        private Visibility _preCheckVisible = Visibility.Collapsed;
        private Visibility _cancelYouHuiQuanButtonVisible = Visibility.Collapsed;
        private Visibility _cancelPrivilegeButtonVisible = Visibility.Collapsed;
        private Visibility _cancelMemberButtonVisible = Visibility.Collapsed;
        private Visibility _backOpacityVisible = Visibility.Collapsed;
        private Visibility _backOpacityVisible2 = Visibility.Collapsed;
        private string strLastWipe = string.Empty;
        private bool _showPayWaiting = false;
        private string _payWaitingMsg = "";
        private Visibility _yVisible = Visibility.Collapsed;
        private Visibility _mVisible = Visibility.Collapsed;
        private Visibility _showMoneyVisible = Visibility.Collapsed;
        private Visibility _psdVisible = Visibility.Hidden;
        private Visibility showRecharge = Visibility.Collapsed;
        private Visibility showGoRecharge = Visibility.Collapsed;
        private Visibility _memberLabelVisible = Visibility.Collapsed;
        private string _differencePrice = "0";
        private Visibility _posLabelVisible = Visibility.Collapsed;
        private string _rechargeDiscountInfo = "";
        private string _memberAccount = "";
        /// <summary>
        /// Masked placeholder for the member account; InitPageData puts this value back for each
        /// new order.
        /// </summary>
        private string _memberAccountFront = "*****";
        private Visibility _ShowPointToCash = Visibility.Collapsed;

        /// <summary>
        /// Construction order: the pay-type list and privilege DTO exist before any subscription is
        /// made, so a handler that runs early does not find them null. The poller is created last,
        /// using the same aggregator.
        /// </summary>
        [ImportingConstructor]
        public CheckOutViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _customPayTypes = new List<DtoMapDtoModel.PayTypeDTOViewModel>();
            RespondPrivilegeDTO = new RespondPrivilegeDTO();
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            EntryEvent();
            InitCommand();
            _dealStatusPolling = new DealStatusReQuery(eventAggregator);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void EntryEvent()
        {
            // The true argument asks Prism to hold a strong reference to each handler, so this
            // shared instance stays subscribed even if nothing else keeps it alive.
            _eventAggregator.GetEvent<ScanAutoCheckoutEvent>().Subscribe(AutoCashCheckout, true);
            _eventAggregator.GetEvent<HallCheckoutMessageEvent>().Subscribe(OnCheckoutOpened, true);
            _eventAggregator.GetEvent<TakeoutCheckoutMessageEvent>().Subscribe(OnTakeoutCheckoutMessage, true);
            _eventAggregator.GetEvent<SnackCheckoutMessageEvent>().Subscribe(OnSnackCheckoutMessage, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowSnackCardCheckoutView", ReFreshCheckoutView, true);
            // The weight confirmation view model is created once. Its EventRefresh calls
            // LoadInitData, which is how checkout loading continues after CheckWeight has shown
            // the weight window.
            WeightConfirm = new WeightConfirmViewModel(_eventAggregator)
            {
                WindowUri = new Uri("QUADETRA.Modules.HallModule;component/View/Checkout/WeightConfirm.xaml", UriKind.RelativeOrAbsolute)
            };
            WeightConfirm.EventRefresh += LoadInitData;
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("DealCheckout", AutoCheckoutNotify, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("WangPosPaySucess", WangPosProcess, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("TakeawayPaySucessToCheckout", HandleCheckOutDirectly, true);
        }

        /// <summary>
        /// Returns false only in voucher mode, when GetSelectedVouchers rejects the selection; in
        /// every other case it clears the search text, starts a background refresh and returns
        /// true.
        /// </summary>
        public bool SendCouponMessage()//点击搜索优惠券
        {
            BlackOpacityVisible = Visibility.Collapsed;
            string checkoutType = "";

            if (Cameraflag == CouponType.Voucher)
            {
                // Marks coupon use with "T" before the vouchers are checked, so the mark stays set
                // even when the check fails.
                strUseCoupon = "T";
                var respons = GetSelectedVouchers();
                if (respons == false) return false;
            }

            // In the snack card flow, it announces that a card checkout is in progress and passes
            // "snackcheckout". When the refresh completes, GetCheckoutDataAsync sees that value
            // and calls CardCheckoutClosed.
            if (isSnackCardCheckout)
            {
                checkoutType = "snackcheckout";//小蚯蛇当被认为是自动结账
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                        new WpfClientMessageEventArg("SnackCardCheckoutSucess")
                        {
                            MessageData=new ScanPayModel() { Action= "IsSnackCardCheckouting" }
                        });
            }
            SearchText = string.Empty;
            GetCheckoutDataAsync(checkoutType);//重发查询接口
            return true;
        }

        /// <summary>
        /// 获取优惠类别权限
        /// </summary>
        private void InitPageData()
        {
            // Resets every per-order value before a new checkout. This is needed because the
            // shared instance still holds the previous order's member, price and privilege state.
            ClearTipMessage(false); // 清除提示
            InitAuthority();
            InitInterface();
            SmallView = string.Empty; //小蚯蛇清空
            BlackOpacityVisible = BlackOpacityVisible2 = Visibility.Collapsed;
            _existRechargeActivity = ActivityService.ExistWorkingRechargeActivity();
            ShowActivityInfo = _existRechargeActivity ? Visibility.Visible : Visibility.Collapsed; // 充值活动
            EnableShowBalance = true; //余额区域可用
            ShowShortOfBalance = Visibility.Collapsed; // 余额不足隐藏
            MemberAccountFront = "*****";
            ShowZhengyan = Visibility.Collapsed; //证言消失
            ShowBiyan = Visibility.Visible; //碑言显示
            RespondCheckOutDTOViewModel = new DtoMapDtoModel.RespondCheckOutDTOViewModel();
            CheckoutInitModel = new CheckoutInitModel();
            // The selected privilege starts with Discount -1 rather than the default 0.
            SelectedPrivilegeModel = new PrivilegeDTO(){ Discount = -1};
            PosLabelVisible = MemberLabelVisible = EditPrivilegeVisible = Visibility.Collapsed;
            FinalPrice = 0;
            _prePayCode = string.Empty;
            RealPrice = MemberAccount = DebtsMark = UniteBank = UniteCash = UniteCard = UniteCustom = string.Empty;
            // Guards against a null DTO or a null list before clearing the privileges left from
            // the previous order.
            if (RespondPrivilegeDTO != null && RespondPrivilegeDTO.Privileges != null)
            {
                RespondPrivilegeDTO.Privileges.Clear();
            }
            // Reading the property already calls GetPointCashRule when the field is null, so this
            // explicit call runs only when that first attempt also left the rule null.
            if(pointCashRuleModel==null)
            {
                GetPointCashRule();
            }
        }

        /// <summary>
        /// A new UserAuthority is built on every call, so no authority state carries over from the
        /// previous order or user.
        /// </summary>
        private void InitAuthority()
        {
            _authority = new UserAuthority();
            _authority.InitAuthViewModel(AuthViewModel);//仅收银员类型才可加载初始化优惠信息
        }

        /// <summary>
        /// 检测是否有称重商品
        /// 有则弹出窗口确认称重并校正价格
        /// 无则直接查询
        /// </summary>
        private void CheckWeight()
        {
            // Snack orders ask the API for weighed goods and treat any result as "has weighed
            // goods". Other industries test HasWeightGoods separately and pass the not-yet-weighed
            // goods to the window.
            bool flag = false;
            var lstWeightModels = new List<WeightModel>();
            if (_industryType == IndustryType.Snack)//小蚯蛇
            {
                lstWeightModels = CheckoutService.GetWeightGoodsByApi(_orderid);
                flag = lstWeightModels.Any();
            }
            else
            { 
                flag = CheckoutService.HasWeightGoods(_orderid);
                lstWeightModels = CheckoutService.GetNotWeightedGoods(_orderid);
            }
            if (flag)
            {
                // IsShowing is cleared before InitData and IsShowModel is set after it, so the
                // window opens with the current order's data already loaded. The second InitData
                // argument tells it whether the order is Retail.
                WeightConfirm.IsShowing = false;
                WeightConfirm.InitData(_orderid, _industryType == IndustryType.Retail, lstWeightModels);
                WeightConfirm.IsShowModel = true;
            }
            else
            {
                // With no weighed goods, loading goes straight on without user confirmation.
                LoadInitData();
            }
        }

        private void LoadInitData()
        {
            // Passes getOrderInfo as true, so the order header is fetched before the history data
            // on this initial load.
            GetCheckoutDataAsync("", true);
        }

        /// <summary>
        /// 同步获取初始化比较释放CheckoutInitModel比较长时间食客才初始化,防止页面加载不出来
        /// </summary>
        private void GetOrderInfoAsync()
        {
            // Fashion and Retail read the order through OrderLogic, using numeric ids. An empty
            // seat id becomes 0, and a non-numeric _orderid makes int.Parse throw.
            if (_industryType == IndustryType.Fashion || _industryType == IndustryType.Retail)
            {
                //回去消费类型和消息类型
                BaseDto<CheckoutInitOrder> data = OrderLogic.Instance.GetCheckoutOrderInfo(int.Parse(_orderid),
                    string.IsNullOrEmpty(_seatId) ? 0 : int.Parse(_seatId),_industryType);
                // On an unsuccessful response or a null result, it shows a message and returns,
                // leaving CheckoutInitModel as InitPageData left it.
                if (!data.IsSuccess)
                {
                    HttpBaseHelper.Instance.ShowMessage(data.Message, "");
                    return;
                }
                if (data.Result == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("没有查到相应的订单信息", "");
                    return;
                }
                CheckoutInitModel = CheckoutService.GetInitOrderInfo(data.Result);
            }
            else
            {
                // Other industries send a query string to _getOrderInfoUrl; for example, seat 3
                // and order 120 give "seat_id=3&order_id=120".
                string requestParams = string.Format("seat_id={0}&order_id={1}", _seatId, _orderid); //请求参数
                //获取其他业态的订单信息
                CheckoutInitModel = CheckoutService.GetInitOrderInfo(requestParams, _getOrderInfoUrl);
            }
          
        }

        /// <summary>
        /// 获取结账数据（刷新数据）
        /// </summary>
        private void GetCheckoutDataAsync(string checkoutType = "", bool getOrderInfo = false)
        {
            // Both checkout buttons are disabled while the load runs, so the user cannot check out
            // against half-loaded data.
            IsCheckoutEnabled = false;
            IsOtherCheckoutEnabled = false;
            //异步加载
            var observable = Observable.ToAsync(() =>
            {
                if (getOrderInfo)
                {
                    GetOrderInfoAsync();
                }
                LoadHistoryCheckoutData();
            })();
            observable.Subscribe(p =>
            {
                // Other payment methods are enabled only if the load set IsCheckoutEnabled back to
                // true and there is something to pay. For example, FinalPrice 0 leaves the button
                // disabled even when checkout itself is enabled.
                IsOtherCheckoutEnabled = FinalPrice > 0 && IsCheckoutEnabled;
                CanSnackCheckout = true;
                // The snack marker is checked before the recharge auto-checkout, so a snack card
                // refresh never triggers the recharge path as well.
                if (checkoutType == "snackcheckout")
                {
                    checkoutType = "";
                    CardCheckoutClosed();
                }
                else if (RechargeWindow.IsRechargeAutoCheckout)
                {
                    CardCheckOutCommand.Execute("");
                }
            });
        }
        
        #region 充值模块
        private RechargeViewModel rechargeViewModel;
        #endregion

        #region PC扫码支付
        private string _privilege;
        private RequestScreenCheckoutOnUseOtherDiscountClickDTO requestClearDTO;
        private string _realPrice;

        #endregion
        private List<DtoMapDtoModel.PayTypeDTOViewModel> _customPayTypes;
        private ObservableCollection<LorveZo.SqlServiceHelper.Model.Voucher> _vouchers;
        private bool _isWeXinPay;
        private bool isPopupMemberOpen;
        private WeightConfirmViewModel _weightConfirm;
        private CheckoutInitModel _checkoutInitModel;
        private UserLoginViewModel _authViewModel;
        private UserLoginViewModel memberLoginViewModel;
        private PrivilegeDTO selectedPrivilegeModel;
        private bool _canSnackCheckout;
        private string _PointToCashTitle;
        private string _PointToCashRule;
        private bool _IsUsePointToCash;
        private string _PointToCashCouponInfo;
        private bool _IsPointToCashEnable;
        private bool _enablePointCash;

        #region 小蚯蛇
        /// <summary>
        /// A null model does nothing. The lock makes concurrent notifications run one at a time, so
        /// two messages for the same order cannot both pass the checked-out test and submit twice.
        /// </summary>
        private void WangPosCheckout(WangPosData checkoutModel)
        {
            if(checkoutModel!=null)
            {
                lock (wangPosLock)
                {
                    // Turns the vcode into a local order id. Values below 1 stop the checkout, and
                    // a non-numeric id makes int.Parse throw.
                    int orderId = int.Parse(OrderService.GetOrderIdByVcode(checkoutModel.vcode));
                    if (orderId < 1)
                    {
                        return;
                    }
                    // The initialisation request uses seat 0 and is_debts_clear 0, because this
                    // path works from the order alone, without a seat.
                    string param = string.Format("seat_id={0}&order_id={1}&is_debts_clear={2}", 0, orderId, 0);
                    JObject retCheckOutJObj = HttpBaseHelper.Instance.GetRequestJObjectSync(_pageInitUrl, param, 0);
                    //以同步的方式调用JO接口完成出单
                    RespondCheckOutDTO respondData;
                    string errmsg;
                    // Stops and logs the parameters if the response fails the JSON result check or
                    // yields no DTO, so nothing is submitted for an order that did not initialise.
                    if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(retCheckOutJObj, out respondData, out errmsg) || respondData == null)
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("旺pos结账初始化失败！param：{0}", param));
                        return;
                    }
                    RequestCheckOutSubmitDTO requestData;
                    var retCheckout = WangPosCheckoutParameters(respondData, out requestData);
                    if (retCheckout)
                    {
                        //统一调用同步方法
                        param = SingleJsonConvertHelper.Instance.ConvertToString(requestData);
                        // The submit is skipped when the local record already shows the order as
                        // checked out, so a repeated message does not check it out again.
                        if (!OrderService.IsCOrderCheckedOut(orderId))
                        {
                            JObject checkoutObj = HttpBaseHelper.Instance.GetRequestJObjectSync(_checkoutUrl, param, 0);
                            // The response's "result" field is cast straight to bool. Success is
                            // logged and followed by an operation-log write for the order; failure
                            // is only logged.
                            if ((bool)checkoutObj["result"])
                            {
                                SysLogsManager.Instance.AddLogs(string.Format("旺pos消息结账成功:{0}", param));
                                LorveZo.SqlServiceHelper.Services.CommonServices.PhpOperateLogSync(orderId.ToString());//结账成功插入操纵日志
                                return;
                            }
                            else
                            {
                                SysLogsManager.Instance.AddLogs(string.Format("旺pos消息结账失败:{0}", param));
                                return;
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// 账单结账参数
        /// </summary>
        /// <returns></returns>
        private bool WangPosCheckoutParameters(RespondCheckOutDTO respondCheckOutDTOViewModel, out RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            // Returns false only when the initialisation DTO is null. Otherwise it always builds a
            // bank-type request for "pc" with seat "0" and ClearSeat "0", and returns true.
            if (respondCheckOutDTOViewModel == null)
            {
                requestCheckOutSubmitDTO = null;
                return false;
            }
            string privilegeBeans = string.Empty;//优惠券信息对象
            // The privilege is serialised as a one-item JSON list of id and discount, and only
            // when PrivilegeBeans exists and its id is not "0". Otherwise an empty string is sent.
            if (respondCheckOutDTOViewModel.PrivilegeBeans != null && respondCheckOutDTOViewModel.PrivilegeBeans.ID != "0")
            {
                var info = new List<RquestIdAndDiscountDTO>
                {
                    new RquestIdAndDiscountDTO
                    {
                        ID = respondCheckOutDTOViewModel.PrivilegeBeans.ID,
                        Discount = respondCheckOutDTOViewModel.PrivilegeBeans.Discount
                    }
                };
                privilegeBeans = SingleJsonConvertHelper.Instance.ConvertToJobject(info);
            }
            requestCheckOutSubmitDTO = new RequestCheckOutSubmitDTO
            {
                CheckType = "bank",
                RealPrice = respondCheckOutDTOViewModel.Discount.RealPrice,
                CustomPayId = "0",
                Invoice = respondCheckOutDTOViewModel.Discount.InvoicePrice,
                WipePrice = respondCheckOutDTOViewModel.Discount.WipePrice,
                SeatId = "0",
                OrderId = respondCheckOutDTOViewModel.OrderId,
                PrivilegeBeans = privilegeBeans,
                ClearSeat = "0",
                OrderFrom="pc",
            };
            // A member is flagged "T" only when the id is present, non-empty and not "0".
            if (respondCheckOutDTOViewModel.Member != null &&
                !string.IsNullOrEmpty(respondCheckOutDTOViewModel.Member.Id) &&
                respondCheckOutDTOViewModel.Member.Id != "0")
            {
                requestCheckOutSubmitDTO.IsUseMember = "T";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseMember = "F";
            }
            if (respondCheckOutDTOViewModel.PrivilegeBeans != null &&
                respondCheckOutDTOViewModel.PrivilegeBeans.ID != "0" && !string.IsNullOrEmpty(respondCheckOutDTOViewModel.PrivilegeBeans.ID))
            {
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "T";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "F";
            }
            // A coupon with a non-empty name sets both the voucher flag and the cash coupon flag
            // to "T"; without one, both are "F".
            if (respondCheckOutDTOViewModel.Coupon != null && !string.IsNullOrEmpty(respondCheckOutDTOViewModel.Coupon.Name))
            {
                requestCheckOutSubmitDTO.IsUseCashCoupon = "T";
                requestCheckOutSubmitDTO.IsUseVoucher = "T";
            }
            else
            {
                requestCheckOutSubmitDTO.IsUseVoucher = "F";
                requestCheckOutSubmitDTO.IsUseCashCoupon = "F";
            }
            // The staff id is read at submit time from EmployeeService, not taken from the
            // response.
            requestCheckOutSubmitDTO.StaffId = EmployeeService.GetStaffId();
            return true;
        }
        #endregion        
        
        /// <summary>
        /// 该订单刷卡结算完毕
        /// </summary>
        private void CardCheckoutClosed()
        {
            // The flag is cleared before the command runs, so a second completion callback for the
            // same checkout does nothing. It also asks for the front-kitchen ticket to be printed.
            if (isSnackCardCheckout)
            {
                isSnackCardCheckout = false;
                _needPrintFrontKitchen = true;
                CardCheckOutCommand.Execute("");
            }
        }
    }
}
