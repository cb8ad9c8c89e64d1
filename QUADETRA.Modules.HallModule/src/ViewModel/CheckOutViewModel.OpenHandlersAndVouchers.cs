/*
 * Runs the checkout screen's entry points, its voucher selection and its points-to-cash state for
 * the hall, takeout and snack flows. Each open handler first resets the button and snack-mode
 * flags on the caller's thread. It then writes the static order id, the seat and the checkout
 * source on a background thread before running page initialisation and the weight check. The
 * automatic cash path initialises, waits for the order to have a positive total, posts the
 * checkout with retries and then returns to the main view. Vouchers are loaded with their saved
 * selections, edited through three commands, checked against the deductible goods total and saved
 * to the server.
 */
#region 引用
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using System.Windows.Threading;
using LorveZo.Tool.CommonModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using WpfClient.Modules.CommonWindow.ViewModel;
using MiviDor.POS;
using WpfClient.Modules.HallModule.View.OrderViewWindow;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using Newtonsoft.Json.Linq;
using LorveZo.Service.Core.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ClientService = LorveZo.WpfClient.Transport.ClientService;
using JsonConvertTool = LorveZo.Tool.JsonConvertTool;
#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 字段
        /// <summary>
        /// Both lock objects are static, so every CheckOutViewModel instance shares one lock rather
        /// than having one per screen.
        /// </summary>
        private static readonly object lock_obj = new object();//退款时使用的线程锁
        public static readonly object wangPosLock = new object();//刷卡线程锁

        /// <summary>
        /// Static, so all instances share one current order id; each of the three open handlers and
        /// AutoCashCheckout overwrite it from a background thread.
        /// </summary>
        private static string _orderid = "";
        #endregion



        #region 属性
        private void LoadRegionView(string viewName)
        {
            // Records the loaded view name so that CloseRegionView knows what to remove; the
            // region is chosen by the refund flag in the same way in both methods.
            SmallView = viewName;

            BlackOpacityVisible = Visibility.Visible;
            RegionManage.LoadRegionView(viewName, _isRefund ? "RefundWinRegion" : "CheckoutWinRegion");
        }

        private void CloseRegionView()
        {
            EditPrivilegeVisible = Visibility.Collapsed;
            BlackOpacityVisible = Visibility.Collapsed;
            // The overlays are hidden even when no small view is loaded; only the region removal
            // is skipped.
            if (string.IsNullOrEmpty(SmallView)) return;
            //小键盘是后台线程 关闭前端UI需要同步
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Dispatcher.Invoke runs synchronously on the UI thread, so the caller waits until
                // the view is removed.
                var result=RegionManage.RemoveRegionView(SmallView, _isRefund ? "RefundWinRegion" : "CheckoutWinRegion");
                if (result)
                {
                    // SmallView is cleared only when the removal succeeded, so a failed removal
                    // keeps the name for a later close.
                    SmallView = string.Empty;
                }
                if (CheckoutView != null)
                {
                    // Focus goes back to the main checkout view after every close attempt, whether
                    // or not the removal succeeded.
                    CheckoutView.SetViewFocus();
                }
            }));
        }

        /// <summary>
        /// 是否微信支付
        /// </summary>
        public bool IsWeXinPay
        {
            get { return _isWeXinPay; }
            set
            {
                _isWeXinPay = value;
                RaisePropertyChangedEvent("IsWeXinPay");
            }
        }

        /// <summary>
        /// 弹出会员窗口
        /// </summary>
        public bool IsPopupMemberOpen
        {
            get { return isPopupMemberOpen; }
            set
            {
                isPopupMemberOpen = value;
                RaisePropertyChangedEvent("IsPopupMemberOpen");
            }
        }

        /// <summary>
        /// 称重确认
        /// </summary>
        public WeightConfirmViewModel WeightConfirm
        {
            get { return _weightConfirm; }
            set
            {
                _weightConfirm = value;
                RaisePropertyChangedEvent("WeightConfirm");
            }
        }


        /// <summary>
        /// 结账时的基本信息
        /// </summary>
        public CheckoutInitModel CheckoutInitModel
        {
            get { return _checkoutInitModel; }
            set
            {
                _checkoutInitModel = value;
                RaisePropertyChangedEvent("CheckoutInitModel");
            }
        }

        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value, "AuthViewModel"); }
        }

        public UserLoginViewModel MemberLoginViewModel
        {
            get { return memberLoginViewModel; }
            set { SetProperty(ref memberLoginViewModel, value, "MemberLoginViewModel"); }
        }

        public RechargeViewModel RechargeViewModel
        {
            get { return rechargeViewModel; }
            set { SetProperty(ref rechargeViewModel, value, "RechargeViewModel"); }
        }

        public PrivilegeDTO SelectedPrivilegeModel { get => selectedPrivilegeModel; set => SetProperty(ref selectedPrivilegeModel, value, "SelectedPrivilegeModel"); }


        /// <summary>
        /// 付款方式实体类
        /// </summary>
        public List<PayTypeDTOViewModel> CustomPayTypes
        {
            get { return _customPayTypes; }
            set
            {
                // The list is stored and announced first, because the refund list below is derived
                // from it through the getter.
                _customPayTypes = value;
                RaisePropertyChangedEvent("CustomPayTypes");
                //退款列表
                RefundTypeList = CustomPayTypes.Where(s => s.Id != -1).ToList();
            }
        }
        /// <summary>
        /// 退款列表（去除了优惠券和微信支付）
        /// </summary>
        public List<PayTypeDTOViewModel> RefundTypeList
        {
            get { return _refundTypeList; }
            set
            {
                _refundTypeList = value;
                RaisePropertyChangedEvent("RefundTypeList");
            }
        }

        public bool CanSnackCheckout
        {
            get
            {
                return _canSnackCheckout;
            }
            set
            {
                _canSnackCheckout = value;
                // The page status is pushed to the WeChat pay view before the change notification
                // is raised, so that view is updated even when no binding listens.
                if (WePayView != null)
                {
                    WePayView.SetPageStatus(value);
                }
                RaisePropertyChangedEvent("CanSnackCheckout");
            }
        }

        /// <summary>
        /// 会员是否正在查询中
        /// </summary>
        public bool IsMemberSearching
        {
            get { return _isMemberSearching; }
            set
            {
                _isMemberSearching = value;
                if (CouponWin != null)
                {
                    // The search box is focusable only while no member search runs (false while
                    // searching).
                    CouponWin.SetSearchTextFocus(!value);
                }
                // EnablePointCash is recomputed here and in IsPointToCashEnable, so both setters
                // keep it equal to "not searching and enabled". For example, enabled with a search
                // running gives false; when the search ends it becomes true.
                EnablePointCash = !_isMemberSearching && _IsPointToCashEnable;
                RaisePropertyChangedEvent("IsMemberSearching");
            }
        }

        private double ToDouble(string doubleStr)
        {
            // Null, empty and unparsable text all give 0, so callers can't tell "0" apart from bad
            // input; for example "12.5" gives 12.5 and "abc" gives 0. TryParse uses the current
            // culture's number format.
            if (string.IsNullOrEmpty(doubleStr))
                return 0f;
            else
            {
                double total;
                if (double.TryParse(doubleStr, out total))
                {
                    return total;
                }
                else
                    return 0f;
            }
        }

        public Visibility ShowPointToCash
        {
            get
            {

                return _ShowPointToCash;
            }
            set
            {
                _ShowPointToCash = value;
                // For an account payment the assigned value is overridden: the area is forced to
                // Collapsed and the points option is unticked, so assigning Visible has no effect
                // for that source.
                if (SystemValue.CheckoutSource == CheckoutEnum.AccountPayment)
                {
                    IsUsePointToCash = false;
                    _ShowPointToCash = Visibility.Collapsed;
                }
                RaisePropertyChangedEvent("ShowPointToCash");
            }
        }

        /// <summary>
        /// 积分抵现区域的标题（积分抵现/积分减免）
        /// </summary>
        public string PointToCashTitle
        {
            get { return _PointToCashTitle; }
            set
            {
                _PointToCashTitle = value;
                RaisePropertyChangedEvent("PointToCashTitle");
            }
        }

        /// <summary>
        /// 积分抵现区域的规则
        /// </summary>
        public string PointToCashRule
        {
            get { return _PointToCashRule; }
            set
            {
                _PointToCashRule = value;
                RaisePropertyChangedEvent("PointToCashRule");
            }
        }

        /// <summary>
        /// 是否使用积分抵现
        /// </summary>
        public bool IsUsePointToCash
        {
            get { return _IsUsePointToCash; }
            set
            {
                _IsUsePointToCash = value;
                RaisePropertyChangedEvent("IsUsePointToCash");
            }
        }

        public string PointToCashCouponInfo
        {
            get { return _PointToCashCouponInfo; }
            set
            {
                _PointToCashCouponInfo = value;
                RaisePropertyChangedEvent("PointToCashCouponInfo");
            }
        }

        /// <summary>
        /// 积分抵现是否可用
        /// </summary>
        public bool IsPointToCashEnable
        {
            get { return _IsPointToCashEnable; }
            set
            {
                _IsPointToCashEnable = value;
                // Turning the option off also unticks it, so a disabled option can't stay
                // selected; turning it on does not tick it.
                if (!value)
                {
                    IsUsePointToCash = false;
                }
                EnablePointCash = !_isMemberSearching && _IsPointToCashEnable;

                RaisePropertyChangedEvent("IsPointToCashEnable");
            }
        }

        /// <summary>
        /// 积分抵现界面是否可用
        /// </summary>
        public bool EnablePointCash
        {
            get { return _enablePointCash; }
            set
            {
                _enablePointCash = value;
                RaisePropertyChangedEvent("EnablePointCash");
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 现金自动结账
        /// </summary>
        private void AutoCashCheckout(Tuple<string, string, string> args)
        {
            // Invoking the function returned by ToAsync starts the work on a background thread at
            // once. The subscriber below runs after that work finishes, on the same background
            // thread, so the order state is set up before the checkout parameters are built.
            Observable.ToAsync(() =>
            {
                // _orderid is static, so a later checkout on any instance may overwrite it while this
                // chain is still polling; the polling and desk cleanup below read args instead.
                _seatId = args.Item1;
                _orderid = args.Item2;
                RealPrice = "0";
                RespondCheckOutDTOViewModel = new RespondCheckOutDTOViewModel();
                //订单结账默认数据实体类
                InitInterface();
                //加载历史订单信息
                LoadHistoryCheckoutData();
            })()
            .Subscribe(p =>
            {
                string paytype = "cash";
                //请求结账的Dto
                RequestCheckOutSubmitDTO requestCheckOutDTO;
                // If the parameters can't be built, the method returns here without publishing
                // ReturnMainViewEvent.
                if (!CheckoutParameters(paytype, out requestCheckOutDTO))
                    return;

                #region 等待订单生成
                bool isCreateOrder = false;
                // The order total is polled up to 10 times, 200 ms apart (about 2 seconds), and
                // only a positive total counts as the order existing.
                int count = 10;
                while (count > 0)
                {
                    decimal price = OrderService.GetOrderTotalPrice(args.Item2);
                    if (price <= 0)
                    {
                        Thread.Sleep(200);
                        count--;
                    }
                    else
                    {
                        isCreateOrder = true;
                        break;
                    }
                }
                if (!isCreateOrder)//没有产生订单
                {
                    // When the order never shows a positive total, nothing is posted and
                    // ReturnMainViewEvent is not published.
                    return;
                }
                #endregion
                //服务器结果是否执行成功
                int len = 4;
                bool result = false;
                // Serialised once, outside the retry loop.
                string json = JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(requestCheckOutDTO);
                // Posts the checkout up to 4 times, 500 ms apart. The same serialized json is
                // resent on every try, so the server sees identical requests. A missing reply or a
                // missing or non-boolean "result" counts as a failed try.
                while (len > 0)
                {
                    JObject jsonData = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(_checkoutUrl, json);

                    if (jsonData == null || jsonData["result"] == null || jsonData["result"].Type != JTokenType.Boolean || !(bool)jsonData["result"])
                    {
                        Thread.Sleep(500);
                        len--;
                    }
                    else
                    {
                        result = true;
                        break;
                    }
                }
                // Desk cleanup and the log sync run only after a confirmed server result.
                // int.Parse throws if the seat id is empty, which is the value the snack path sets.
                if(result)
                {
                    //结算完成，将订单可用餐厅设置为未就餐状态
                    SeatService.AutoCleanDesk(int.Parse(args.Item2),int.Parse(args.Item1));
                    //同步结算操作记录
                    CommonServices.PhpOperateLogSync(requestCheckOutDTO.OrderId);
                }
                // Once the order exists, the return to the main view is published whether the
                // checkout post succeeded or not.
                _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
            });
        }

        private void OnCheckoutOpened(Tuple<List<string>,string> args)
        {
            // These flags are reset synchronously on the caller's thread, before the background
            // work starts, so each open begins outside every snack mode.
            SomeButtonsEnable = true;
            isSnackScanQRCodeCheckout = false;
            isSnackCardCheckout = false;
            RechargeWindow.IsRechargeAutoCheckout = false;//普通自动跳转到结账界面

            // The observable returned by ToAsync is never subscribed; calling it is enough to
            // start the work, and nothing here waits for it to finish.
            Observable.ToAsync(() =>
            {
                _industryType = IndustryType.Hall;
                strUserVoice = "F";
                strUseCoupon = "F";
                // args.Item1 is read by position: [0] order id, [1] eating name, [2] the name of a
                // CheckoutEnum member. Enum.Parse throws when [2] does not match a member name.
                _orderid = args.Item1[0];
                EatingName = args.Item1[1];
                // Reset on every open before the account-payment check, so a previous debt
                // repayment does not carry over to a normal checkout.
                isRefundFirstInit = false;
                SystemValue.CheckoutSource = (CheckoutEnum) Enum.Parse(typeof (CheckoutEnum), args.Item1[2]);
                // A debt repayment (order management's AccountPayment) marks the first refund
                // initialisation. The ShowPointToCash setter also hides points-to-cash for it.
                if (SystemValue.CheckoutSource == CheckoutEnum.AccountPayment)
                {
                    isRefundFirstInit = true; 
                }
                _seatId = args.Item2;
                // InitPageData runs before CheckWeight, and both run after the order, seat and
                // source fields are set.
                InitPageData();
                CheckWeight();
            })();

        }

        /// <summary>
        /// 这个索引就相当于KC的参数
        /// </summary>
        /// <param name="args"></param>
        /// <summary>
        /// 外卖结账：参数依次为订单号、座位（空）、结账来源、联系电话
        /// </summary>
        private void OnTakeoutCheckoutMessage(string[] args)
        {
            SomeButtonsEnable = true;
            isSnackScanQRCodeCheckout = false;
            isSnackCardCheckout = false;
            RechargeWindow.IsRechargeAutoCheckout = false;

            Observable.ToAsync(() =>
            {
                // Only args[0] and args[2] are read here, so the array needs at least three
                // elements; the seat is forced to empty for takeout.
                _industryType = IndustryType.Takeout;
                _orderid = args[0];
                _seatId = string.Empty;
                strUserVoice = "F";
                strUseCoupon = "F";
                SystemValue.CheckoutSource = (CheckoutEnum)Enum.Parse(typeof(CheckoutEnum), args[2]);
                InitPageData();
                CheckWeight();
            })();
        }

        private void OnSnackCheckoutOpened(string[] args)
        {
            SomeButtonsEnable = true;
            isSnackScanQRCodeCheckout = false;
            isSnackCardCheckout = false;
            RechargeWindow.IsRechargeAutoCheckout = false;//普通自动跳转到结账界面

            // The mode is read only when exactly five arguments are passed. args[4] is a single
            // string, so at most one of the two snack modes can be set, and any other value leaves
            // both off.
            if (args.Length == 5)
            {
                if (args[4] == "ScanQRCodeCheckout")
                {
                    isSnackScanQRCodeCheckout = true;
                }

                if (args[4] == "CardCheckout")
                {
                    isSnackCardCheckout = true;
                }
            }

            Observable.ToAsync(() =>
            {
                // Same setup order as the hall handler, but with an empty seat, since snack orders
                // are not tied to a desk.
                _industryType = IndustryType.Snack;

                _orderid = args[0];
                _seatId = string.Empty;
                strUserVoice = "F";
                strUseCoupon = "F";
                SystemValue.CheckoutSource = (CheckoutEnum)Enum.Parse(typeof(CheckoutEnum), args[2]);
                InitPageData();
                CheckWeight();
            })();
        }
        #endregion

        #region 代金券
        public ObservableCollection<Voucher> Vouchers
        {
            get { return _vouchers; }
            set
            {
                _vouchers = value;
                RaisePropertyChangedEvent("Vouchers");
            }
        }

        public ICommand LessNumberCommand { get; set; }
        public ICommand AddNumberCommand { get; set; }

        public ICommand FoodSelectedChangedCommand { get; set; }


        /// <summary>
        /// 获取优惠券列表
        /// </summary>
        public void GetVoucherList()
        {
            // An existing collection is cleared rather than replaced, so anything bound to
            // Vouchers keeps the same instance.
            if (Vouchers == null)
            {
                Vouchers = new ObservableCollection<Voucher>();
            }
            else
            {
                Vouchers.Clear();
            }
            VoucherModel model = CheckoutService.GetVoucherList();
            if (model.Data != null && model.Data.Any())
            {
                //已选择的优惠券
                List<CustomCashCouponRecord> list = MerchantEventCashCouponRecordLogic.Instance.GetCashCouponRecordsPartProps(int.Parse(OrderId));
                if (list != null && list.Any())
                {
                    foreach (var selCoupon in list)
                    {
                        // A saved record is matched to a voucher by Event_id == Id and copies its
                        // count; a count of 2 gives Number 2 and selected, while a count of 0
                        // leaves the voucher unselected.
                        var src = model.Data.FirstOrDefault(it => it.Id == selCoupon.Event_id);
                        if (src != null)
                        {
                            src.Number = selCoupon.Number;
                            src.IsSelected = src.Number > 0;
                        }
                    }
                }
                foreach (Voucher s in model.Data)
                {
                    Vouchers.Add(s);
                }
            }
        }

        private void InitVoucherCommand()
        {
            // The three commands together keep IsSelected true exactly when Number is above 0: a
            // toggle sets the count to 1 or 0, Add always selects, and Less stops at 0 and
            // deselects when it reaches 0.
            FoodSelectedChangedCommand = new RelayCommand(x =>
            {
                var model = x as Voucher;
                if (model == null) return;
                model.IsSelected = !model.IsSelected;
                model.Number = model.IsSelected ? 1 : 0;
            });
            AddNumberCommand = new RelayCommand(s =>
            {
                var model = s as Voucher;
                if (model == null) return;
                model.Number++;
                model.IsSelected = true;
            });
            LessNumberCommand = new RelayCommand(s =>
            {
                var model = s as Voucher;
                if (model == null || model.Number == 0) return;
                model.Number--;
                if (model.Number == 0)
                {
                    model.IsSelected = false;
                }
            });
        }

        private bool GetSelectedVouchers()
        {
            // Without a loaded voucher list the method reports success and saves nothing.
            if (Vouchers == null) return true;
            var selvouchers = Vouchers.Where(s => s.IsSelected && s.Number > 0).ToList();
            // Each selected voucher adds "Name(N张) " with a trailing space, for example "A(2张)
            // B(1张) ".
            var selected = selvouchers.Aggregate(string.Empty, (current, item) => current + string.Format("{0}({1}张) ", item.Name, item.Number));
            string backusedinfo = YouHuiQuanInfo;
            // An empty summary or the "未使用" placeholder is replaced; any other text gets the new
            // selection appended on a new line.
            if (YouHuiQuanInfo == "" || YouHuiQuanInfo == "未使用")
            {
                YouHuiQuanInfo = selected;
            }
            else
            {
                YouHuiQuanInfo = string.Format("{0}{1}{2}", YouHuiQuanInfo, Environment.NewLine, selected);
            }


            // The server format is "id:count" pairs joined by commas; vouchers 12 with 2 copies
            // and 15 with 1 copy give "12:2,15:1".
            var text = string.Join(",", selvouchers.Select(s => string.Format("{0}:{1}", s.Id, s.Number)));

            if (selvouchers.Any())
            {
                decimal lastdiffmoney = PreCalcVoucher(selvouchers.ToList());
                if (lastdiffmoney > 0)
                {
                    MessageBoxService msgBox = new MessageBoxService();
                    if (
                        msgBox.Show(string.Format("当前使用的代金券金额超出可以抵扣的菜品金额￥{0}，是否继续使用？", lastdiffmoney), "提示",
                            MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        // Declining the prompt restores the earlier summary and returns false
                        // without saving, so the server keeps the previous selection.
                        YouHuiQuanInfo = backusedinfo;
                        return false;
                    }
                }
            }

            // This is also reached with no selection, in which case an empty id list is saved.
            SaveVoucherInfo(text);
            return true;
        }

        /// <summary>
        /// 计算所选代金券金额超出可抵扣菜品金额的部分
        /// </summary>
        /// <returns></returns>
        private decimal PreCalcVoucher(List<Voucher> usedVouchers)
        {
            // Any failure, such as a non-numeric OrderId, CateNo or SellPrice, is logged and gives
            // 0, so the caller shows no excess prompt.
            try
            {
                if (usedVouchers != null && usedVouchers.Any())
                {
                    int orderid = int.Parse(OrderId);
                    var kcorderinfo = OrderLogic.Instance.GetKcOrderGoodInfoByOrderId(orderid);
                    List<HistoryGoodDTO> list = kcorderinfo.Goods.ToList();

                    //第一步排除赠送商品
                    List<HistoryGoodDTO> datalist = list.FindAll(it => !it.IsGive);
                    //排除赠送商品后的订单价格（这里未排除已赠送（IsGive==false，但有活动是满赠送的）的没排除）
                    decimal totalprice = GoodsDataService.CalculateTotalPrice(datalist, false);
                    decimal oldsumdiffmoney = 0;
                    foreach (var voucher in usedVouchers)
                    {
                        //一张/类代金券可以抵扣的菜品列表
                        List<HistoryGoodDTO> lasthistorygoods = datalist;
                        List<int> notSupportCateIds = new List<int>();
                        // CateNo holds a JSON array of category ids as strings, and goods in those
                        // categories are removed from this voucher's base.
                        if (!string.IsNullOrEmpty(voucher.CateNo))
                        {
                            List<string> cateids = JsonConvert.DeserializeObject<List<string>>(voucher.CateNo);
                            cateids.ForEach(it => notSupportCateIds.Add(int.Parse(it)));
                        }
                        voucher.Name = voucher.Name;
                        decimal preoffervoucheramount = 0;
                        if (notSupportCateIds.Any())
                        {
                            lasthistorygoods = datalist.FindAll(
                               it => !notSupportCateIds.Exists(cateId => cateId == it.CategoryId));
                            //从最终的菜品列表排除出来的最终菜品金额
                            preoffervoucheramount = GoodsDataService.CalculateTotalPrice(lasthistorygoods, false);
                        }
                        else
                        {
                            preoffervoucheramount = totalprice;//参与菜品没设置分类，先按可抵扣总菜品金额计算
                        }
                        // Each voucher is checked on its own against the full base and not against
                        // what other vouchers left. With a base of 80, voucher A at 50 × 2 = 100
                        // adds 20 and voucher B at 30 × 1 adds 0, so the total is 20.
                        decimal sellamount = decimal.Parse(voucher.SellPrice) * voucher.Number;
                        oldsumdiffmoney += sellamount > preoffervoucheramount
                            ? sellamount - preoffervoucheramount
                            : 0;
                    }

                    return oldsumdiffmoney;
                }
                return 0;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return 0;
            }
        }

       
        #endregion

        #region 方法
        /// <summary>
        /// 保存优惠券使用信息
        /// </summary>
        private void SaveVoucherInfo(string eventIds = "")
        {
            // A null id list becomes empty so the format below never writes "null"; the order id
            // comes from the checkout response model, not from OrderId.
            if (eventIds == null) eventIds = string.Empty;
            // Example body: "order_id=1001&event_ids=12:2,15:1".
            var json = string.Format("order_id={0}&event_ids={1}", RespondCheckOutDTOViewModel.OrderId, eventIds);
            CheckoutService.SaveVoucherInfo(json);
        }

        #endregion

        #region 释放资源

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handle is set to null after closing, so a second Dispose call does nothing.
                if (_posHandle != null)
                {
                    _posHandle.Close();
                    _posHandle = null;
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose() // 省略 virtual 关键字
        {
            Dispose(true);//释放托管资源
            // Suppressing finalization after an explicit dispose keeps the finalizer from running
            // later.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CheckOutViewModel()
        {
            // Called with false, so the branch above is skipped and the finalizer releases
            // nothing; the POS handle is closed only through Dispose().
            Dispose(false);
        }

        #endregion
    }
}
