/*
 * Drives a member recharge popup: it loads the member, custom pay types, recharge activities and
 * staff, validates the typed amount, and recharges by cash, a custom pay type, or a scanned WeChat
 * or Alipay code. Cash and custom recharges call RechargeSubmit on a background thread, while
 * scanned codes first hit a micro-pay endpoint and poll its status under a one-second countdown. A
 * paid scan then reaches RechargeSubmit through CheckOutSumbitCommandAction, which first records
 * an unfinished charge. RechargeSubmit posts an activity or plain recharge, logs it, marks scanned
 * charges done and shows the result, and a static "DealRechargeOk" handler completes scanned
 * charges left unfinished.
 */
using System;
using System.Windows;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System.Reactive.Linq;
using LorveZo.Tool.Common;
using System.Collections.ObjectModel;
using LorveZo.Tool.Config;
using LorveZo.DataTransportObject.Hall.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Member;
using DtoMapDtoModel;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Service.Core.Dto;
using WpfClient.Modules.HallModule.Model;
using LorveZo.Service.Business.Logic;
using MiviDor.XMPP;
using System.Linq;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.CommonWindow.View;
using LorveZo.SqlServiceHelper.Services;
using System.Windows.Threading;
using LorveZo.Tool.DataTool;
using System.Windows.Input;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;

namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{   
    /// <summary>
    /// 充值窗口
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RechargeViewModel : PopWindowViewModelBase
    {
        #region 接口

        /// <summary>
        /// The view this model drives: the result panel stops its cameras, a finished activity
        /// recharge or the close command closes it, and the end of a scan payment resets its page
        /// state. It must be assigned before any of those paths run, because they call into it
        /// directly.
        /// </summary>
        public INetPayWindow RechargePayView { get; set; }
        #endregion

        #region 成员变量
        /// <summary>
        /// Read only at the end of RechargeSubmit: while false, the default, a finished activity
        /// recharge closes the window with true; when true the window stays open.
        /// </summary>
        public bool MemberPayNeedPassword = false;
        private IEventAggregator _eventAggregator;
        private string _memId;
        public string MemberId
        {
            get { return _memId; }
            // Stores the id at once, then fetches the member's details off the UI thread. Name,
            // level and balance fill in later, only if the request succeeds; callers do not wait
            // for them. The DealRechargeOk handler also sets this property, which starts a fresh
            // fetch.
            set
            {
                _memId = value;

                // Observable.Start begins running the lambda immediately on a pool thread; nothing
                // here subscribes to the result, so the setter returns before the request ends.
                var subscriber = Observable.Start(() =>
                {
                    var resultDTO = this.GetMemberInfo(_memId);
                    if (resultDTO != null)
                    {
                        MemberName = resultDTO.MemberInfo.Name;
                        MemberLevel = resultDTO.MemberInfo.LevelName;
                        InitBalance = resultDTO.MemberInfo.AccountAmount;
                    }
                });
            }
        }

        /// <summary>
        /// Sent only in the activity recharge request; the plain recharge request carries no order
        /// id.
        /// </summary>
        public string OrderId { get; set; }

        public DtoMapDtoModel.RespondMemberInfoDTOViewModel RespondMemberInfoDTOViewModel { get; set; }
        /// <summary>
        /// Base for an activity's minimum recharge: the discount command multiplies it by the
        /// chosen item's Multiple, so a total of 120 with a Multiple of 2 requires at least 240.
        /// </summary>
        public decimal OrderTotalPrice;
        /// <summary>
        /// Filled by InitRechargeDiscountTypes; its Id selects the activity items shown in
        /// RechargeDiscounts.
        /// </summary>
        public ActivityDto RechargeAct;                 //充优惠惠活动

        /// <summary>
        /// The selected activity item, or null for none. While set, RechargeSubmit posts to the
        /// activity endpoint and CheckRechargeAmount also enforces _currentActivityStartAmount.
        /// </summary>
        private RechargeActivityItem _currentSelectActivity = null;
        private ObservableCollection<RechargeActivityItem> rechargeDiscounts;
        /// <summary>
        /// Minimum amount for the selected activity; reset to 0 when the selection is cleared, so
        /// the check in CheckRechargeAmount drops out.
        /// </summary>
        private decimal _currentActivityStartAmount = 0;   //充优惠标准

        public ObservableCollection<RechargeActivityItem> RechargeDiscounts
        {
            get
            {
                return rechargeDiscounts;
            }
            set
            {
                rechargeDiscounts = value;
                this.RaisePropertyChangedEvent("Recharges");
            }
        }

        private double orderFinalPrice;
        public double OrderFinalPrice
        {
            get
            {
                return orderFinalPrice;
            }
            // A positive price is copied into RechargeAmount as text, which also revalidates the
            // input; 58.5 becomes "58.5". Zero or a negative price leaves the typed amount
            // untouched.
            set
            {
                orderFinalPrice = value;
                if (value > 0)
                {
                    this.RechargeAmount = value.ToString();
                }
                this.RaisePropertyChangedEvent("OrderFinalPrice");
            }
        }

        private Visibility showOrderFinalPrice;
        public Visibility ShowOrderFinalPrice 
        { 
            // Computed on every read from OrderFinalPrice: Visible only for a price above zero,
            // otherwise Collapsed.
            get
            {
                return OrderFinalPrice > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        

        private RechargePayType customRechargeType;
        /// <summary>
        /// Set by InitCustomPayTypes to the returned type whose Type is "custom", or null if none.
        /// CustomRechargeCommand passes its Type as the pay type, and RechargeSubmit looks up its
        /// CustomItems to name the result.
        /// </summary>
        public RechargePayType CustomRechargeType
        {
            get
            {
                return customRechargeType;
            }
            set
            {
                customRechargeType = value;
                this.RaisePropertyChangedEvent("CustomPayType");
            }
        }
        /// <summary>
        /// Only the custom items that allow recharging; the commands clear their CustomPayTypeCheck
        /// flags so at most one payment choice stays checked.
        /// </summary>
        public ObservableCollection<CustomRecharPayType> CustRechargeTypes
        {
            get
            {
                return custRechargeTypes;
            }
            set
            {
                custRechargeTypes = value;
                this.RaisePropertyChangedEvent("CustRechargeTypes");
            }
        }

        private Visibility _backOpacityVisible2 = Visibility.Collapsed;
        /// <summary>
        /// Overlay shown while a recharge is in progress. CanMobilePay treats Visible as a payment
        /// already running and rejects a second scanned code, so every path must set it back to
        /// Collapsed when done.
        /// </summary>
        public Visibility BlackOpacityVisible2
        {
            get
            {
                return this._backOpacityVisible2;
            }
            set
            {
                SetProperty<Visibility>(ref this._backOpacityVisible2, value, () => BlackOpacityVisible2);
            }
        }

        private string initBalance;
        /// <summary>
        /// Balance text from the member lookup. When a recharge fails or is abandoned, it is parsed
        /// back with TryParse to show an unchanged balance; text that does not parse shows 0.
        /// </summary>
        public string InitBalance
        {
            get
            {
                return initBalance;
            }
            set
            {
                initBalance = value;
                this.RaisePropertyChangedEvent("InitBalance");
            }
        }

        private Visibility showButtonsModule;
        /// <summary>
        /// ShowButtonsModule, ShowWeixinModule, ShowAliModule and ShowRechargeResultModule pick the
        /// visible panel; the code sets all four together, at most one Visible, and a successful
        /// scan collapses all of them.
        /// </summary>
        public Visibility ShowButtonsModule
        {
            get
            {
                return showButtonsModule;
            }
            set
            {
                showButtonsModule = value;
                this.RaisePropertyChangedEvent("ShowButtonsModule");
            }
        }

        private Visibility showWeixinModule;
        public Visibility ShowWeixinModule
        {
            get
            {
                return showWeixinModule;
            }
            set
            {
                showWeixinModule = value;
                this.RaisePropertyChangedEvent("ShowWeixinModule");
            }
        }

        private Visibility showAliModule;
        public Visibility ShowAliModule
        {
            get
            {
                return showAliModule;
            }
            set
            {
                showAliModule = value;
                this.RaisePropertyChangedEvent("ShowAliModule");
            }
        }

        private Visibility showRechargeResultModule;
        public Visibility ShowRechargeResultModule
        {
            get
            {
                return showRechargeResultModule;
            }
            // Setting Visible also stops the view's cameras. The setter can run on a pool thread,
            // so the call is marshalled synchronously to the UI thread at Send priority before the
            // setter returns.
            set
            {
                showRechargeResultModule = value;
                this.RaisePropertyChangedEvent("ShowRechargeResultModule");

                if (value == Visibility.Visible)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                    {
                        this.RechargePayView.StopCameras(false);
                    }));
                }            
            }
        }

        private Visibility showApplyInfo;
        /// <summary>
        /// Set by ShowWindow: Visible when WeChat or Alipay payment has not been approved, with the
        /// notice in ApplyAliWxPayInfo.
        /// </summary>
        public Visibility ShowApplyInfo
        {
            get
            {
                return showApplyInfo;
            }
            set
            {
                showApplyInfo = value;
                this.RaisePropertyChangedEvent("ShowApplyInfo");
            }
        }

        private string applyAliWxPayInfo;
        public string ApplyAliWxPayInfo
        {
            get
            {
                return applyAliWxPayInfo;
            }
            set
            {
                applyAliWxPayInfo = value;
                this.RaisePropertyChangedEvent("ApplyAliWxPayInfo");
            }
        }

        private string rechargeResult;
        /// <summary>
        /// Result text, formed as the pay type's display name followed by the outcome, for example
        /// the cash label plus the success wording.
        /// </summary>
        public string RechargeResult
        {
            get
            {
                return rechargeResult;
            }
            set
            {
                rechargeResult = value;
                this.RaisePropertyChangedEvent("RechargeResult");
            }
        }

        private string currentBalance;
        /// <summary>
        /// Balance shown after the attempt: the server's AccountAmount on success, otherwise the
        /// balance parsed from InitBalance.
        /// </summary>
        public string CurrentBalance
        {
            get
            {
                return currentBalance;
            }
            set
            {
                currentBalance = value;
                this.RaisePropertyChangedEvent("CurrentBalance");
            }
        }

        private MemberInfoModel curMemberModel;
        /// <summary>
        /// The member model from the recharge response, or one built locally with the old balance
        /// when the recharge fails or is abandoned.
        /// </summary>
        public MemberInfoModel CurMemberModel
        {
            get
            {
                return curMemberModel;
            }
            set
            {
                curMemberModel = value;
                this.RaisePropertyChangedEvent("CurMemberModel");
            }
        }

        private Visibility showRechargeDiscounts;
        /// <summary>
        /// 显示取和赠送
        /// </summary>
        public Visibility ShowRechargeDiscounts
        {
            get { return showRechargeDiscounts; }
            set
            {
                showRechargeDiscounts = value;
                RaisePropertyChangedEvent("ShowRechargeDiscounts");
            }
        }

        /// <summary>
        /// The opposite of ShowRechargeDiscounts' base value: Visible only when no activity items
        /// were loaded.
        /// </summary>
        private Visibility showNoneDiscounts;
        /// <summary>
        /// 当优惠活动为空时 取消满减显示
        /// </summary>
        public Visibility ShowNoneDiscounts
        {
            get { return showNoneDiscounts; }
            set
            {
                showNoneDiscounts = value;
                RaisePropertyChangedEvent("ShowNoneDiscounts");
            }
        }

        private string memberName;
        public string MemberName
        {
            get
            {
                return memberName;
            }
            set
            {
                memberName = value;
                this.RaisePropertyChangedEvent("MemberName");
            }
        }

        private string memberLevel;
        public string MemberLevel
        {
            get
            {
                return memberLevel;
            }
            set
            {
                memberLevel = value;
                this.RaisePropertyChangedEvent("MemberLevel");
            }
        }

        /// <summary>
        /// The chosen activity's name with its minimum amount appended; empty when nothing is
        /// selected.
        /// </summary>
        private string selectRechargeInfo;
        /// <summary>
        /// 选取的满减
        /// </summary>
        public string SelectRechargeInfo
        {
            get { return selectRechargeInfo; }
            set
            {
                selectRechargeInfo = value;
                RaisePropertyChangedEvent("SelectRechargeInfo");
            }
        }

        private string rechargeValidInfo;
        /// <summary>
        /// Message and colour written together by CheckRechargeAmount: red text for each rejection,
        /// green for a valid amount.
        /// </summary>
        public string RechargeValidInfo
        {
            get { return rechargeValidInfo; }
            set
            {
                rechargeValidInfo = value;
                RaisePropertyChangedEvent("RechargeValidInfo");
            }
        }

        private string noteInfoFace;
        public string NoteInfoFace
        {
            get { return noteInfoFace; }
            set
            {
                noteInfoFace = value;
                RaisePropertyChangedEvent("NoteInfoFace");
            }
        }

        private string rechargeAmount;
        /// <summary>
        /// 充值金额
        /// </summary>
        public string RechargeAmount
        {
            get
            {
                return rechargeAmount;
            }
            // Every assignment reruns CheckRechargeAmount and enables or disables the recharge
            // buttons from its result, so assigning the current value to itself is a way to
            // revalidate after the rules change.
            set
            {
                this.rechargeAmount = value;
                this.RaisePropertyChangedEvent("RechargeAmount");

                double rechargeAmount;
                this.RechargeButtonsEnabled = CheckRechargeAmount(out rechargeAmount);
            }
        }        

        private Visibility showInputValidInfo;
        /// <summary>
        /// 显示是否充值合法
        /// </summary>
        public Visibility ShowInputValidInfo
        {
            get { return showInputValidInfo; }
            set
            {
                showInputValidInfo = value;
                RaisePropertyChangedEvent("ShowInputValidInfo");
            }
        }

        private bool rechargeAmountEnabled;
        /// <summary>
        /// Turned off after a successful recharge so the amount cannot be edited and resubmitted.
        /// </summary>
        public bool RechargeAmountEnabled
        {
            get { return rechargeAmountEnabled; }
            set
            {
                rechargeAmountEnabled = value;
                RaisePropertyChangedEvent("RechargeAmountEnabled");
            }
        }

        private bool rechargeButtonsEnabled;
        public bool RechargeButtonsEnabled
        {
            get { return rechargeButtonsEnabled; }
            set
            {
                rechargeButtonsEnabled = value;
                RaisePropertyChangedEvent("RechargeButtonsEnabled");
            }
        }

        private bool cashBtnCheck;
        /// <summary>
        /// Toggle states of the cash, WeChat and Alipay buttons; each command clears its own flag
        /// when it refuses to start, and the custom command clears all three.
        /// </summary>
        public bool CashBtnCheck
        {
            get { return cashBtnCheck; }
            set
            {
                cashBtnCheck = value;
                RaisePropertyChangedEvent("CashBtnCheck");
            }
        }

        private bool wxBtnCheck;
        public bool WxBtnCheck
        {
            get { return wxBtnCheck; }
            set
            {
                wxBtnCheck = value;
                RaisePropertyChangedEvent("WxBtnCheck");
            }
        }

        private bool aliBtnCheck;
        public bool AliBtnCheck
        {
            get { return aliBtnCheck; }
            set
            {
                aliBtnCheck = value;
                RaisePropertyChangedEvent("AliBtnCheck");
            }
        }
        /// <summary>
        /// Created at declaration, so InitCustomPayTypes can Clear and Add on it; field
        /// initializers run before the constructor body calls ShowWindow.
        /// </summary>
        private ObservableCollection<CustomRecharPayType> custRechargeTypes = new ObservableCollection<CustomRecharPayType>();
        #endregion

        #region 操作员

        private ObservableCollection<HallStaffModel> _staffList;
        public ObservableCollection<HallStaffModel> StaffList
        {
            get
            {
                return _staffList;
            }
            set
            {
                if (_staffList != value)
                {
                    this._staffList = value;
                    this.RaisePropertyChangedEvent("StaffList");
                }
            }
        }
        private HallStaffModel _staffSelected;
        /// <summary>
        /// The operator charged with the recharge. Every payment command refuses to start while
        /// this is null, and its Id is parsed as an integer StaffId, so it must be numeric text.
        /// </summary>
        public HallStaffModel StaffSelected
        {
            get
            {
                return _staffSelected;
            }
            set
            {
                if (_staffSelected != value)
                {

                    this._staffSelected = value;
                    this.RaisePropertyChangedEvent("StaffSelected");
                }
            }
        }
        /// <summary>
        /// The staff entry matching the logged-in user, kept so InitStaffList can preselect it.
        /// </summary>
        HallStaffModel loginStaff;
        #endregion

        #region 构造函数
        /// <summary>
        /// MEF builds this through the imported event aggregator and locator. Commands are created
        /// before ShowWindow, and ShowWindow makes synchronous HTTP requests, so construction
        /// blocks until they return.
        /// </summary>
        [ImportingConstructor]
        public RechargeViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitCommand();
            ShowWindow();
            // Cleared for each new window; CheckOutSumbitCommandAction sets it to the serial code
            // of the scan payment being completed.
            this.tmpVcode = "";//如果中间有结账失败，这个是没充完成，记录着这个单子号   
            CashBtnCheck = false;
            WxBtnCheck = false;
            AliBtnCheck = false;

            // The flag and the action are static, so only the first instance built creates and
            // subscribes the handler, and the lambda captures that first instance; later instances
            // leave the subscription as it is.
            if (!rechargeActionRegistered) 
            {
                dealRechargeAction = new Action<WpfClientMessageEventArg>(a =>
                {
                    // The message may arrive on any thread: Invoke moves to the UI thread, then
                    // BeginInvoke queues the work at Background priority so it runs after pending
                    // UI work.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                        {
                            AutoCheckoutSuccModel autoCheckoutSucc = a.MessageData as AutoCheckoutSuccModel;
                            if (autoCheckoutSucc != null)
                            {
                                // A message without a serial code cannot be matched to a stored
                                // record, so it is ignored.
                                if (string.IsNullOrEmpty(autoCheckoutSucc.VCode))
                                {
                                    return;
                                }
                                // Looks up the stored unfinished record by platform id and serial
                                // code; PlatformId must be numeric text or int.Parse throws.
                                ProblemMemModel undoneOrder = PayRecordsService.GetUndoneRechargeRecord(int.Parse(autoCheckoutSucc.PlatformId), autoCheckoutSucc.VCode);
                                if (undoneOrder != null)
                                {
                                    // ChargeOk 1 means this payment was already credited, so
                                    // nothing is submitted a second time.
                                    if (undoneOrder.ChargeOk == 1)
                                        return;
                                    // Takes the member from the stored record, which also starts a
                                    // background refresh of the member's details through the
                                    // MemberId setter.
                                    MemberId = undoneOrder.MemberId.ToString();
                                }
                                else
                                {
                                    return;
                                }
                                if (!string.IsNullOrEmpty(MemberId))
                                {
                                    // Passes isWxOrAli true with the record's platform id and
                                    // serial code, so RechargeSubmit marks the record done and
                                    // returns before changing any panels.
                                    this.RechargeSubmit(double.Parse(autoCheckoutSucc.TotalFee), autoCheckoutSucc.PayType, "", autoCheckoutSucc.PlatformId, true, undoneOrder.Vcode);
                                }
                            }
                        }));
                    }));
                });
                // Removing the delegate before subscribing keeps it from being registered twice
                // under the "DealRechargeOk" key.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Unsubscribe(dealRechargeAction);
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("DealRechargeOk",
                    dealRechargeAction, true);
                rechargeActionRegistered = true;
            }
        }
        public static bool rechargeActionRegistered = false;
        #region 显示初始的充值界面
        /// <summary>
        /// Resets the popup to its first screen: the button panel, all toggles off, freshly loaded
        /// pay types, activities and staff, and an empty amount. Pay types and activities load
        /// through synchronous requests on the calling thread.
        /// </summary>
        public void ShowWindow()
        {
            this.ShowButtonsModule = Visibility.Visible;
            this.ShowWeixinModule = Visibility.Collapsed;
            this.ShowAliModule = Visibility.Collapsed;
            this.ShowRechargeResultModule = Visibility.Collapsed;

            this.RechargeAmountEnabled = true;

            this.CashBtnCheck = false;
            this.WxBtnCheck = false;
            this.AliBtnCheck = false;

            //获取会员充值方式                
            InitCustomPayTypes();
            //初始化优惠活动
            InitRechargeDiscountTypes();
            InitStaffList();

            // Assigning an empty amount runs validation, which fails on empty input and so
            // disables the recharge buttons until something is typed.
            this.RechargeAmount = "";

            // Both approvals are checked together so one notice can name whichever payment methods
            // are missing.
            bool isWxPayHaveApply = SettingService.IsPayApplyPassed("yee_wx");
            bool isAliPayHaveApply = SettingService.IsPayApplyPassed("alipay");
            // Builds the notice from pieces: with both missing it names WeChat, adds the joining
            // word, then Alipay; with one missing only that one is named.
            if (!isWxPayHaveApply || !isAliPayHaveApply)
            {
                ShowApplyInfo = Visibility.Visible;
                ApplyAliWxPayInfo = "您尚未开通";
                if (!isWxPayHaveApply)
                {
                    ApplyAliWxPayInfo += "微信支付";
                }
                if (!isAliPayHaveApply)
                {
                    if (!isWxPayHaveApply) ApplyAliWxPayInfo += "和";
                    ApplyAliWxPayInfo += "支付宝支付";
                }
                ApplyAliWxPayInfo += "，请到后台开通";

            }
            else
            {
                ShowApplyInfo = Visibility.Collapsed;
                ApplyAliWxPayInfo = "";
            }
        }
        #endregion

        #endregion

        #region 充值功能
        /// <summary>
        /// 会员充值
        /// </summary>
        /// <param name="chargeAmount"></param>
        /// <param name="rechargeType"></param>
        /// <param name="custom_id"></param>
        private void RechargeSubmit(double chargeAmount, string rechargeType,string custom_id,string memberRechargeRecordId="",bool isWxOrAli=false,string vcode="")
        {
            // Runs on a pool thread and blocks on a synchronous request. With an activity selected
            // it posts an activity recharge, otherwise a plain one, then sets the result text,
            // logs success, marks scanned charges complete and switches to the result panel. When
            // isWxOrAli is true, from the DealRechargeOk handler, a success returns before
            // touching the panels.
            string url = "";
            string paramValue = "";

            if (_currentSelectActivity != null)
            {
                //充值活动结账
                var ac_custom_id = custom_id;
                // Activity requests need a numeric custom id even for named pay types: "cash" maps
                // to "1" and "wxpay" to "5". For "custom", or any name not listed, the custom_id
                // argument is kept.
                if (rechargeType != "custom")
                {
                    switch (rechargeType)
                    {
                        case "cash":
                            ac_custom_id = "1";
                            break;
                        case "card":

                            ac_custom_id = "2";
                            break;
                        case "bank":

                            ac_custom_id = "3";
                            break;
                        case "online":

                            ac_custom_id = "4";
                            break;
                        case "wxpay":

                            ac_custom_id = "5";
                            break;
                        case "alipay":

                            ac_custom_id = "6";
                            break;
                    }
                }

                // MemberId is parsed as an integer here, so it must hold numeric text. PlatformId
                // is 0 unless a recharge record id was given, and StaffId falls back to
                // SystemValue.UserId when no operator is selected.
                var dto = new RequestActivityRechargeDTO()
                {
                    ActivityId = _currentSelectActivity.ActivityId,
                    CustomId = ac_custom_id,
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    From = "csharp",
                    MemberId = int.Parse(MemberId),
                    OrderId = OrderId,
                    PayType = rechargeType,
                    PlanId = _currentSelectActivity.Id,
                    PlatformId = string.IsNullOrEmpty(memberRechargeRecordId) ? 0 : int.Parse(memberRechargeRecordId),
                    Value =  chargeAmount.ToString(),
                    StaffId = StaffSelected != null ? int.Parse(StaffSelected.Id) : int.Parse(SystemValue.UserId)
                };

                paramValue = SingleJsonConvertHelper.Instance.ConvertToString(dto);
                url = UrlPathInfo.Instance.ScreenMemberActivityRecharge;
            }
            else
            {
                // Plain recharge request; unlike the activity request it carries MemberId as text
                // and no order or activity ids.
                var dsi = new RequestRechargeSubmitDTO()
                {
                    CustomId = custom_id,
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    From = "csharp",
                    MemberId = MemberId,
                    PayType = rechargeType,
                    PlatformId = string.IsNullOrEmpty(memberRechargeRecordId) ? 0 : int.Parse(memberRechargeRecordId),
                    RechargeAmountValue = chargeAmount.ToString(),
                    StaffId = StaffSelected != null ? int.Parse(StaffSelected.Id) : int.Parse(SystemValue.UserId)
                };

                paramValue = SingleJsonConvertHelper.Instance.ConvertToString(dsi);
                url = UrlPathInfo.Instance.ScreenMemberRechargeClick;
            }

            // Blocking request; this is why every caller starts RechargeSubmit through
            // Observable.Start instead of on the UI thread.
            var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, paramValue);
            MemberInfoModel mim;
            string errInfo;
            // mim comes back null when the response reports failure, with errInfo holding the
            // server's reason if any; the null check below decides the outcome.
            var resultJson = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out mim, out errInfo);

            bool bUsedApply = false;
            string rt = "";
            // Picks the display name used in result and log text. "wxpay" and "alipay" also flag a
            // scanned charge and replace vcode with tmpVcode; "card" and "online" have no case and
            // leave the name empty.
            switch (rechargeType)
            {
                case "cash":
                    rt = "现金";
                    break;              
                case "bank":
                    rt = "银行卡";
                    break;
                case "wxpay":
                    bUsedApply = true;
                    vcode = tmpVcode;

                    rt = "微信";
                    break;
                case "alipay":
                    bUsedApply = true;
                    vcode = tmpVcode;
                    rt = "支付宝";
                    break;
                case "custom":
                    // Names a custom recharge after the item matching custom_id, or the custom
                    // type itself when no item matches; CustomRechargeType must be set whenever
                    // "custom" is the pay type.
                    var pt = CustomRechargeType.CustomItems.FirstOrDefault(it => it.CustomId.Equals(custom_id));
                    rt = pt == null ? CustomRechargeType.Name : pt.Name;
                    break;
            }
            // On failure the server's reason goes only to the log; the screen shows a generic
            // failure text. A model is built from the old balance so the result panel shows it
            // unchanged: InitBalance "85" gives AccountAmount 85.
            if (mim == null)
            {
                if (!string.IsNullOrEmpty(errInfo))
                {
                    SysLogsManager.Instance.AddLogs(string.Format("会员充值失败：{0}", errInfo));
                }
                errInfo = "充值失败";

                this.RechargeResult = string.Format("{0} {1}", rt, errInfo);
                var initB = 0d;
                double.TryParse(this.initBalance, out initB);
                mim = new MemberInfoModel()
                {
                    AccountAmount = initB,
                    ActualAmount = chargeAmount,
                    CreditedAmount = 0
                };
            }
            else
            {
                // Success locks the amount box and buttons so the same recharge cannot be sent
                // twice from this window.
                this.RechargeResult = rt + " 充值成功";
                this.RechargeButtonsEnabled = false;
                this.RechargeAmountEnabled = false;
                string memberCardId = mim.Sid;

                string contentStr = string.Format("会员卡号：{0}，充值金额：{1}，付款方式：{2}，备注：{3}", memberCardId, chargeAmount, rt, "结账充值");
                // Records the recharge in the operation log with member card number, amount and
                // pay type, under type "hycz".
                OperationLogService.Add(new OperationlogModel
                {
                    GoodsId = 0,
                    ServerId = 0,
                    IsSyn = false,
                    AuthorizerId = 0,
                    ComeFrom = "pc",
                    Content = contentStr,
                    Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                    MemberId = int.Parse(MemberId),
                    OrderId = 0,
                    Type = "hycz",
                    OperatorId = OperationLogService.GetLoginStuffId()
                });
                // Scanned charges mark the stored record ChargeOk 1 and the pay record "success".
                // memberRechargeRecordId must be numeric here: scan payments get it from
                // CheckOutSumbitCommandAction, the DealRechargeOk handler from the message's
                // PlatformId.
                if ((isWxOrAli || bUsedApply))
                {                  

                    var undoneM = new ProblemMemModel();
                    undoneM.IsReplaceCharge = 0;
                    undoneM.ChargeOk = 1;
                    undoneM.ReplaceType = "";
                    undoneM.PlatformId = int.Parse(memberRechargeRecordId);
                    undoneM.ReplaceTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    undoneM.Vcode = vcode;

                    PayRecordsService.UpdatePayRecordStatus("client_scan_recharge", undoneM.PlatformId, "success");
                    
                    PayRecordsService.UpdateChargeModel(undoneM);
                    // The DealRechargeOk path stops here so the window's panels are left as they
                    // are.
                    if (isWxOrAli)
                    {
                        return;
                    }
                }
            }
            // Shared tail for failures and for successes outside the DealRechargeOk path: shows
            // the balance, collapses the payment panels and removes the overlay.
            this.CurrentBalance = mim.AccountAmount.ToString();
            if (!isWxOrAli)
            {
                this.ShowRechargeResultModule = Visibility.Visible;
            }
            this.ShowAliModule = Visibility.Collapsed;
            this.ShowWeixinModule = Visibility.Collapsed;
            this.ShowButtonsModule = Visibility.Collapsed;
            this.CurMemberModel = mim;
            this.BlackOpacityVisible2 = Visibility.Collapsed;

            // After an activity recharge the window closes with true unless a member password is
            // still required; the close call is marshalled synchronously to the UI thread.
            if (_currentSelectActivity != null && mim!=null && MemberPayNeedPassword==false)
            {
                this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    this.RechargePayView.CloseWindow(true);
                }));
            }

        }


        #endregion

        #region 命令
        /// <summary>
        /// Creates all command objects; the constructor calls this before ShowWindow so bindings
        /// find them ready.
        /// </summary>
        private void InitCommand()
        {
            // Toggles an activity item: clicking with none selected selects it, clicking the
            // selected one clears it, and clicking another switches to it. Selecting sets the
            // minimum to OrderTotalPrice times Multiple, so 120 with Multiple 2 requires 240.
            RechargeDiscountMouseDown = new RelayCommand(s =>
            {
                RechargeActivityItem info = s as RechargeActivityItem;
                if (info != null)
                {
                    // Every item is unmarked first, so at most one IsSelect stays true after the
                    // branches below.
                    RechargeDiscounts.ToList().ForEach(it => it.IsSelect = false);
                    if (_currentSelectActivity == null)
                    {
                        info.IsSelect = true;
                        SelectRechargeInfo = info.Name;
                        _currentActivityStartAmount = OrderTotalPrice * info.Multiple;
                        string _minAmountStr = string.Format("（最低充值金额 ￥{0}）", _currentActivityStartAmount);
                        SelectRechargeInfo += _minAmountStr;
                        _currentSelectActivity = info;
                    }
                    else
                    {
                        if (_currentSelectActivity == info)
                        {
                            SelectRechargeInfo = "";
                            _currentActivityStartAmount = 0;
                            _currentSelectActivity = null;

                            // Self-assignment reruns the RechargeAmount setter so the cleared
                            // minimum no longer blocks the typed amount.
                            RechargeAmount = RechargeAmount;
                        }
                        else
                        {
                            _currentSelectActivity.IsSelect = false;
                            info.IsSelect = true;
                            SelectRechargeInfo = info.Name;
                            _currentActivityStartAmount = OrderTotalPrice * info.Multiple;
                            string _minAmountStr = string.Format("（最低充值金额 ￥{0}）", _currentActivityStartAmount);
                            SelectRechargeInfo += _minAmountStr;
                            _currentSelectActivity = info;
                        }
                    }
                }
                double rcValue;
                // Runs after every click because the minimum may have changed, enabling or
                // disabling the buttons for the current amount.
                RechargeButtonsEnabled = CheckRechargeAmount(out rcValue);
            });
            // Checks an operator is selected and the client is online, shows the overlay, unchecks
            // custom pay types, then validates and submits a cash recharge with custom id "0" on a
            // pool thread.
            CashCheckOutCommand = new RelayCommand(() =>
            {
                if (StaffSelected == null)
                {
                    new MessageBoxService().Show("请选择操作员!", "提示", MessageBoxButton.OK);
                    return;
                }
                if (!IsOnline())
                {
                    CashBtnCheck = false;
                    return;
                }
                BlackOpacityVisible2 = Visibility.Visible;
                this.Message = "现金充值中……";
                CustRechargeTypes.ToList().ForEach(it => it.CustomPayTypeCheck = false);
                var subscriber = Observable.Start(() =>
                {
                    double _chargeAmount = 0;
                    if (!CheckRechargeAmount(out _chargeAmount)) return;
                    this.RechargeSubmit(_chargeAmount, "cash", "0");//"现金"充值

                });
            });
            // Does not charge anything itself: after the operator, online and approval checks and
            // a valid amount, it switches to the WeChat panel and asks the camera to start. The
            // charge happens when WeiXinPay receives a scanned code.
            WxPayCommand = new RelayCommand(() =>
            {
                if (StaffSelected == null)
                {
                    new MessageBoxService().Show("请选择操作员!", "提示", MessageBoxButton.OK);
                    return;
                }
                if (!IsOnline())
                {
                    WxBtnCheck = false;
                    return;
                }
                if (!SettingService.IsPayApplyPassed("yee_wx"))
                {
                    new MessageBoxService().Show("您尚未开通微信支付", "提示", MessageBoxButton.OK);
                    WxBtnCheck = false;
                    return;
                }
                CustRechargeTypes.ToList().ForEach(it => it.CustomPayTypeCheck = false);
                double rcValue;
                if (!CheckRechargeAmount(out rcValue)) return;
                ShowAliModule = Visibility.Collapsed;
                ShowWeixinModule = Visibility.Visible;
                ShowRechargeResultModule = Visibility.Collapsed;
                ShowButtonsModule = Visibility.Collapsed;
                _eventAggregator.GetEvent<StartWxCameraEvent>().Publish(true);
            });
            // Mirrors the WeChat command for Alipay: approval under "alipay", the Alipay panel,
            // and StartAliCameraEvent; AliPay does the charging.
            AliPayCommand = new RelayCommand(() =>
            {
                if (StaffSelected == null)
                {
                    new MessageBoxService().Show("请选择操作员!", "提示", MessageBoxButton.OK);
                    return;
                }
                if (!IsOnline())
                {
                    AliBtnCheck = false;
                    return;
                }
                if (!SettingService.IsPayApplyPassed("alipay"))
                {
                    new MessageBoxService().Show("您尚未开通支付宝支付", "提示", MessageBoxButton.OK);
                    AliBtnCheck = false;
                    return;
                }
                CustRechargeTypes.ToList().ForEach(it => it.CustomPayTypeCheck = false);
                double rcValue;
                if (!CheckRechargeAmount(out rcValue)) return;
                ShowAliModule = Visibility.Visible;
                ShowWeixinModule = Visibility.Collapsed;
                ShowRechargeResultModule = Visibility.Collapsed;
                ShowButtonsModule = Visibility.Collapsed;
                _eventAggregator.GetEvent<StartAliCameraEvent>().Publish(true);
            });
            // The parameter is the clicked item's custom id. Other custom items and the cash,
            // WeChat and Alipay toggles are cleared, then the recharge is submitted with
            // CustomRechargeType's Type, which InitCustomPayTypes only sets when it equals
            // "custom", so RechargeSubmit keeps this custom id.
            CustomRechargeCommand = new RelayCommand(CustomId =>
            {
                if (StaffSelected == null)
                {
                    new MessageBoxService().Show("请选择操作员!", "提示", MessageBoxButton.OK);
                    return;
                }
                if (!IsOnline())
                {
                    CustRechargeTypes.ToList().ForEach(it => it.CustomPayTypeCheck = false);
                    return;
                }
                BlackOpacityVisible2 = Visibility.Visible;
                this.Message = "自定义结账中……";
                CustRechargeTypes.ToList().FindAll(it => it.CustomId != CustomId.ToString()).ForEach(it => it.CustomPayTypeCheck = false);
                CashBtnCheck = false;
                WxBtnCheck = false;
                AliBtnCheck = false;
                var subscriber = Observable.Start(() =>
                {
                    double _chargeAmount = 0;
                    if (!CheckRechargeAmount(out _chargeAmount)) return;

                    if (CustomRechargeType != null && !string.IsNullOrEmpty(CustomId.ToString()))
                    {
                        this.RechargeSubmit(_chargeAmount, CustomRechargeType.Type, CustomId.ToString());
                    }
                    else
                    {
                        // Without a custom type or id nothing is submitted, and the overlay is
                        // removed so the window is usable again.
                        BlackOpacityVisible2 = Visibility.Collapsed;
                    }
                });
            });
            // If a scan payment was left with a serial code in tmpVcode, the pay records service
            // is asked to settle it by that code before the window closes with false.
            this.RechargeClosed = new RelayCommand(() =>
            {
                //window关闭后查看本次订单是否有没充完的我就给充了
                if(!string.IsNullOrEmpty(tmpVcode))
                {
                    PayRecordsService.UpdateChargeInfoByVcode(tmpVcode);
                }
                this.RechargePayView.CloseWindow(false);

            });
            
        }
        /// <summary>
        /// 检测输入的合法性
        /// </summary>
        /// <param name="rechargeFloat"></param>
        /// <returns></returns>
        private bool CheckRechargeAmount(out double rechargeFloat)
        {
            // Checks in order: empty text, parse failure, not above zero, below the selected
            // activity's minimum. Each rejection sets a red message and returns false with 0 out;
            // "abc" fails parsing, "-5" fails the zero check, "200" fails against a 240 minimum,
            // and "250" passes with 250 out and a green message.
            rechargeFloat = 0;
            if (string.IsNullOrEmpty(RechargeAmount))
            {
                RechargeValidInfo = "金额输入不能为空";
                NoteInfoFace = "#FF0000";
                return false;
            }
            double inputAmount;
            if (double.TryParse(RechargeAmount, out inputAmount))
            {
                if (inputAmount <= 0)
                {
                    RechargeValidInfo = "充值金额必须大于0";
                    NoteInfoFace = "#FF0000";
                    return false;
                }
                else if (_currentSelectActivity != null && (decimal)inputAmount < _currentActivityStartAmount)
                {
                    RechargeValidInfo = "金额未达满减标准";
                    NoteInfoFace = "#FF0000";
                    return false;
                }
                else
                {
                    rechargeFloat = inputAmount;
                    RechargeValidInfo = "金额输入正确";
                    NoteInfoFace = "#00FF00";
                    return true;
                }
            }
            else
            {
                RechargeValidInfo = "金额输入有误";
                NoteInfoFace = "#FF0000";
                return false;
            }
        }
        #region 充值优惠
        public ICommand RechargeDiscountMouseDown { get; set; }
        #endregion

        #region 按下现金充值的命令
        public ICommand CashCheckOutCommand { get; set; }
        #endregion

        #region 微信支付命令
        public ICommand WxPayCommand { get; set; }
        #endregion

        #region 支付宝支付
        public System.Windows.Input.ICommand AliPayCommand { get; set; }
        #endregion

        #region 自定义充值选项
        public ICommand CustomRechargeCommand { get; set; }
        #endregion

        #region 关闭充值窗口
        public ICommand RechargeClosed { get; set; }
        #endregion

        #region 关闭充值窗口的命令
        public ICommand CloseRechargeCommand { get; set; }
        #endregion
        #endregion

        #region 自定义支付
        /// <summary>
        /// Starts from an empty list so the panel hides when nothing loads. Activities are fetched
        /// only when SystemValue.CheckoutSource is not NeverCheckout.
        /// </summary>
        private void InitRechargeDiscountTypes()
        {
            bool booDis = false;
            this.RechargeDiscounts = new ObservableCollection<RechargeActivityItem>();
            if (!SystemValue.CheckoutSource.Equals(CheckoutEnum.NeverCheckout))
            {
                RechargeAct = ActivityServiceLogic.Instance.GetRechargeActivity();
                if(RechargeAct!=null)
                {
                    this.RechargeDiscounts = ActivityService.GetRechargeActivityItems(RechargeAct.Id);
                }
            }
            booDis = RechargeDiscounts.Any();
            ShowRechargeDiscounts = booDis ? Visibility.Visible : Visibility.Collapsed;

            //如果点击账单进来且有满减，则查看是否已用过，已用过则不显示满减
            if (booDis && !string.IsNullOrEmpty(CheckOutViewModel.OrderId) && ActivityService.OrderUsedRechargeActivity(CheckOutViewModel.OrderId))
            {
                ShowRechargeDiscounts = Visibility.Collapsed;
            }

            // Written to the field directly, so no change notice is raised from here.
            showNoneDiscounts = booDis ? Visibility.Collapsed : Visibility.Visible;
            this.BlackOpacityVisible2 = Visibility.Collapsed;
        }
        #endregion

        #region 操作员
        /// <summary>
        /// Rebuilds the operator list and preselects the logged-in staff member, falling back to
        /// the first entry; an empty list leaves no operator, which stops every payment command.
        /// </summary>
        private void InitStaffList()
        {
            StaffList = new ObservableCollection<HallStaffModel>();
            var lst = EmployeeLogic.Instance.GetEmployees();
            if (lst.Any())
            {
                lst.ForEach(it => StaffList.Add(new HallStaffModel() { Id = it.Id, Name = it.Name, WorkerNum = it.Worker_num }));
                // Ids are compared as strings, so the login id is converted with ToString first.
                loginStaff = StaffList.FirstOrDefault(it => it.Id == SystemValue.LoginStaffId.ToString());//得到当前登录的职员
                StaffSelected = loginStaff != null ? loginStaff : StaffList.First();
            }
            else
            {
                StaffSelected = null;
            }
        }
        #endregion

        #region 获取该会员所有信息
        /// <summary>
        /// Runs on the pool thread started by the MemberId setter. On a successful response it maps
        /// the data into RespondMemberInfoDTOViewModel and returns it; on failure it returns null
        /// and the setter leaves the member fields as they were.
        /// </summary>
        private RespondMemberInfoDTO GetMemberInfo(string memId)
        {
            string paramValue = string.Format("member_id={0}", memId);
            var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberOnGetMemberInfoClick, paramValue);
            RespondMemberInfoDTO resultDTO = null;
            bool resultJson = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out resultDTO);
            if (resultJson)
            {
                //字段赋值
                DtoAndViewModelMapper.MapDTOToViewModel
                    (this.RespondMemberInfoDTOViewModel, resultDTO);
                return resultDTO;
            }
            return null;
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// Loads pay types for this device; only a successful, non-empty response clears and
        /// refills the list. Only items of the "custom" type with AllowRecharge above zero are
        /// offered, unchecked; without a "custom" type CustomRechargeType becomes null and the list
        /// stays empty.
        /// </summary>
        private void InitCustomPayTypes()
        {
            string paramValue = string.Format("device_sid={0}", ConfigManager.Instance.Config.GUID);
            var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMemberGetRechargeType, paramValue);
            RechargePayType[] types;
            bool resultJson = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObject, out types);
            if (resultJson)
            {
                if (types.Any())
                {
                    CustRechargeTypes.Clear();
                    CustomRechargeType = types.FirstOrDefault(it => it.Type.Equals("custom"));
                    if (CustomRechargeType != null)
                        foreach (var custm in CustomRechargeType.CustomItems)
                        {
                            if (custm.AllowRecharge > 0)
                            {
                                custm.CustomPayTypeCheck = false;
                                CustRechargeTypes.Add(custm);
                            }
                        }
                }
            }

        }

        /// <summary>
        /// Called once a scanned payment is confirmed. It stores the payment's last successful
        /// serial code in tmpVcode and writes an unfinished charge record with ChargeOk 0 before
        /// submitting, so a charge that never completes can still be settled by the DealRechargeOk
        /// handler or on close.
        /// </summary>
        private void CheckOutSumbitCommandAction(string type, double chargeAmount, string memberRechargeRecordId)
        {
            string vcode = PayRecordsService.GetLastPayRecordVcode("client_scan_recharge", memberRechargeRecordId, "success");
            tmpVcode = vcode;//记录流水号，如果没充完是有用的
            var undoneOrder = new ProblemMemModel();
            undoneOrder.MemberId = int.Parse(MemberId);
            undoneOrder.MemberSid = MemberService.GetMemberSidById(MemberId);
            undoneOrder.ExceptionTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            undoneOrder.RechargeAmount = chargeAmount.ToString();
            // The cashier is the main user, not the selected operator; the id must be numeric
            // text.
            undoneOrder.CashierId = int.Parse(SystemValue.MainUserId);
            undoneOrder.CashierName = UserService.GetNameByCashierId(undoneOrder.CashierId.ToString());
            undoneOrder.Vcode = vcode;
            undoneOrder.ChargeOk = 0;
            undoneOrder.IsReplaceCharge = 0;
            undoneOrder.ReplaceType = "";
            undoneOrder.ReplaceTime = "";
            undoneOrder.PlatformId = int.Parse(memberRechargeRecordId);
            PayRecordsService.AddWxAliMemChargeRecord(undoneOrder);
            this.IsShowWaiting = true;
            this.Message = "结账中，请稍等...";
            // Submits on a further pool thread; this method returns without waiting, so the scan
            // payment's completion step can run before the recharge finishes.
            Observable.Start(() =>
            {
                this.RechargeSubmit(chargeAmount, type, "0",memberRechargeRecordId);
            });
        }

        /// <summary>
        /// 检验二维码合法性
        /// </summary>
        /// <param name="authCode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool CanMobilePay(string authCode, string type)
        {
            // A visible overlay means another payment is running, so this scan is only logged and
            // refused.
            if (BlackOpacityVisible2 == Visibility.Visible)
            {
                SysLogsManager.Instance.AddLogs(type + "重复付款二维码：" + authCode);
                return false;
            }
            if (!IsOnline())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pings the server only when the cached flag says offline, stores the answer in
        /// SystemValue.IsOnline and warns the user if still offline; a cached true returns at once
        /// without a request.
        /// </summary>
        private bool IsOnline()
        {
            if (!SystemValue.IsOnline)
            {
                string url = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "Other/keepOnline");
                var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "");
                SystemValue.IsOnline = (bool)jObject["result"];
                if (!SystemValue.IsOnline)
                {
                    new MessageBoxService().Show("网络好像不通，请稍后再试", "提示", MessageBoxButton.OK);
                }
            }
            return SystemValue.IsOnline;
        }

        //自动结账改成会员充值
        public void AliPay(string authCode)//支付宝
        {
            // Takes a scanned Alipay code: creates a recharge record, calls the micro-pay
            // endpoint, and on success completes through CheckOutSumbitCommandAction. Other
            // failures poll the order status until success or until the user declines to keep
            // waiting.
            if (!CanMobilePay(authCode, "zfb")) return;
            this.BlackOpacityVisible2 = Visibility.Visible;
            this.Message = string.Empty;
            _prePayCode = authCode;

            // The countdown starts at 16 and drops by one each second but never below 1; the
            // polling loop asks the user whether to continue once it reaches 1.
            _waitTime = 16;
            this.Message = string.Empty;
            // A one-second timer updates the waiting message from _waitTime; it keeps running
            // until the completion handler below disposes it.
            var exchangeWait = Observable.Interval(TimeSpan.FromSeconds(1))
                .Subscribe(A => { if (_waitTime > 1) { _waitTime--; } this.Message = string.Format("正在支付中，请稍等{0}秒", _waitTime); });

            var subscriber = Observable.Start(() =>
            {

                string sellerId = StaffSelected != null ? StaffSelected.Id : SystemValue.UserId;
                // A new recharge record is created for every scan; its id is the platform_id for
                // both the payment and the status queries.
                var memberRechargeRecordId = MemberService.AddMemberRechargeRecord(MemberId, sellerId);
                if (string.IsNullOrEmpty(memberRechargeRecordId))
                {
                    SysLogsManager.Instance.AddLogs("获取会员充值记录ID失败");
                    this.ShowMessageBox("获取会员充值记录ID失败", "提示");
                    return;
                }
                // The amount is read again from RechargeAmount; unparseable text gives 0, which
                // stops the payment with a message.
                double chargeAmount = getRechargeAmountDouble();
                if (chargeAmount <= 0)
                {
                    this.ShowMessageBox("充值金额必须大于0元", "提示");
                    return;
                }

                string payPath = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/aliMicroPay");
                // The auth code is escaped for the query string; total_fee sends the
                // RechargeAmount text as typed, not the parsed number.
                var params1 = string.Format("auth_code={0}&platform={1}&platform_id={2}&total_fee={3}",
                    Uri.EscapeDataString(authCode), "client_scan_recharge", memberRechargeRecordId, RechargeAmount);
                // Uses the payment timeout from SystemValue instead of the default.
                var jObject1 = HttpBaseHelper.Instance.GetRequestJObjectSync(payPath, params1, SystemValue.PayTimeout);
                if ((bool)jObject1["result"])
                {
                    ShowRechargeResultModule = Visibility.Collapsed;
                    ShowAliModule = Visibility.Collapsed;
                    ShowWeixinModule = Visibility.Collapsed;
                    ShowButtonsModule = Visibility.Collapsed;
                    _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                    CheckOutSumbitCommandAction("alipay", chargeAmount, memberRechargeRecordId);
                }
                else
                {
                    string msg = jObject1["msg"].ToString();
                        // A code the server reports as invalid ends the attempt with a message;
                        // any other failure goes to the polling loop because the charge may still
                        // go through.
                        if (msg.Contains("PAYMENT_AUTH_CODE_INVALID") || msg.Contains("40004"))
                        {
                            this.ShowMessageBox("支付宝支付失败，请重新支付！\r\n失败原因：支付码无效！", "提示");
                        }
                        else
                        {
                            // Polls with no delay between queries. Success completes the recharge
                            // and leaves the loop; a missing status, "fail" or "internal_error" is
                            // only logged and polling goes on, so the loop otherwise ends only
                            // when the user declines to wait.
                            while (true)
                            {
                                WxOrAliPayModel searchAliPay = SearchAliPayStatus(memberRechargeRecordId);
                                if (searchAliPay.Data != null && searchAliPay.Data.Status != null && searchAliPay.Data.Status.Equals("success"))
                                {
                                    BlackOpacityVisible2 = Visibility.Collapsed;
                                    ShowRechargeResultModule = Visibility.Collapsed;
                                    ShowAliModule = Visibility.Collapsed;
                                    ShowWeixinModule = Visibility.Collapsed;
                                    ShowButtonsModule = Visibility.Collapsed;
                                    _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                    CheckOutSumbitCommandAction("alipay", chargeAmount, memberRechargeRecordId);
                                    break;
                                }
                                else if (!(searchAliPay.Data != null && searchAliPay.Data.Status != null && !searchAliPay.Data.Status.Equals("fail")) || searchAliPay.Data.Status.Equals("internal_error"))
                                {
                                    SysLogsManager.Instance.AddLogs(string.Format("{0}{1}{2}{3}", "支付宝失败原因：", msg, "\r\n", searchAliPay.Msg));
                                }
                                // While the countdown is above 1 the loop simply queries again; at
                                // 1 the user is asked whether to keep waiting.
                                if (_waitTime > 1) { } 
                                else 
                                { 
                                    this.Message = string.Empty;
                                    var isWaiting = true;
                                    // Invoke is synchronous, so the dialog's answer is in
                                    // isWaiting before the break check after it.
                                    this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                    {
                                        var win = serviceLocator.GetInstance<AlertWin>();
                                        win.Messenger = "等待超时，是否继续等待？";
                                        var isHaveConfirmed = win.ShowDialog().Value;
                                        if (isHaveConfirmed)
                                        {
                                            isWaiting = true;
                                            // Continuing restarts the countdown at 16, giving
                                            // about another fifteen seconds of polling.
                                            _waitTime = 16;
                                        }
                                        else
                                        {
                                            //Failed
                                            string vcode = PayRecordsService.GetLastPayRecordVcode("client_scan_recharge", memberRechargeRecordId, "error");
                                            var undoneOrder = new ProblemMemModel();
                                            undoneOrder.MemberId = int.Parse(MemberId);
                                            undoneOrder.MemberSid = MemberService.GetMemberSidById(MemberId);
                                            undoneOrder.ExceptionTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            undoneOrder.RechargeAmount = chargeAmount.ToString();
                                            undoneOrder.CashierId = int.Parse(SystemValue.MainUserId);
                                            undoneOrder.CashierName = UserService.GetNameByCashierId(undoneOrder.CashierId.ToString());                                           
                                            undoneOrder.Vcode = vcode;
                                            undoneOrder.ChargeOk = 0;
                                            undoneOrder.IsReplaceCharge = 0;
                                            undoneOrder.ReplaceType = "";
                                            undoneOrder.ReplaceTime = "";
                                            undoneOrder.PlatformId = int.Parse(memberRechargeRecordId);
                                            PayRecordsService.AddWxAliMemChargeRecord(undoneOrder);
                                            RechargeResult = "支付宝充值失败";
                                            isWaiting = false;
                                            PayRecordsService.UpdatePayRecordStatus("client_scan_recharge", int.Parse(memberRechargeRecordId), "error");
                                        }
                                        // Shows the failure result with the old balance, as
                                        // RechargeSubmit does, and tells other listeners through
                                        // OrderMgtMsgNotifyEvent.
                                        if (!isWaiting)
                                        {
                                            _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
                                            var initB = 0d;
                                            double.TryParse(this.initBalance, out initB);
                                            var mim = new MemberInfoModel()
                                            {
                                                AccountAmount = initB,
                                                ActualAmount = chargeAmount,
                                                CreditedAmount = 0
                                            };
                                            this.CurrentBalance = mim.AccountAmount.ToString();
                                            this.ShowRechargeResultModule = Visibility.Visible;
                                            this.ShowAliModule = Visibility.Collapsed;
                                            this.ShowWeixinModule = Visibility.Collapsed;
                                            this.ShowButtonsModule = Visibility.Collapsed;
                                            this.CurMemberModel = mim;
                                            this.Message = string.Empty;
                                        }
                                    }));
                                    if (!isWaiting) { break; }
                                }
                            }
                        }
                }
            });

            // Runs once the background work finishes, including the early returns: stops the
            // countdown, resets the view's page state and removes the overlay.
            subscriber.Subscribe(task =>
            {
                exchangeWait.Dispose();
                RechargePayView.SetPageStatus(true, false);
                this.BlackOpacityVisible2 = Visibility.Collapsed;
                this.Message = string.Empty;
            });
        }

        /// <summary>
        /// Asks the server for the Alipay status of the given recharge record and converts the
        /// whole response into a WxOrAliPayModel.
        /// </summary>
        private WxOrAliPayModel SearchAliPayStatus(string recordRechargeId)
        {
            string searchPath = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/aliPayQueryOrderByPlatform");
            var params1 = string.Format("platform={0}&platform_id={1}", "client_scan_recharge", recordRechargeId);
            var jObject2 = HttpBaseHelper.Instance.GetRequestJObjectSync(searchPath, params1);
            return SingleJsonConvertHelper.Instance.ConvertToJson<WxOrAliPayModel>(jObject2.ToString());
       }

        /// <summary>
        /// Same flow as AliPay with the WeChat pay and query endpoints. Invalid-code failures show
        /// the server's message, and the final page state call passes true for both arguments.
        /// </summary>
        public void WeiXinPay(string authCode)
        {
            if (!CanMobilePay(authCode, "wx")) return;
            this.BlackOpacityVisible2 = Visibility.Visible;
            this.Message = string.Empty;
            _waitTime = 16;
            _prePayCode = authCode;
            var exchangeWait1 = Observable.Interval(TimeSpan.FromSeconds(1))
                .Subscribe(A => { if (_waitTime > 1) { _waitTime--; } this.Message = string.Format("正在支付中，请稍等{0}秒", _waitTime); });

            var subscriber = Observable.Start(() =>
            {

                string sellerId = StaffSelected != null ?
                    StaffSelected.Id : SystemValue.UserId;
                var memberRechargeRecordId = MemberService.AddMemberRechargeRecord(MemberId, sellerId);
                if (string.IsNullOrEmpty(memberRechargeRecordId))
                {
                    SysLogsManager.Instance.AddLogs("获取会员充值记录ID失败");
                    this.ShowMessageBox("获取会员充值记录ID失败", "提示");
                    return;
                }

                double chargeAmount = getRechargeAmountDouble();
                if (chargeAmount <= 0)
                {
                    this.ShowMessageBox("充值金额必须大于0元", "提示");
                    return;
                }

                string payPath = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/yeeWXMicroPay");
                var params1 = string.Format("auth_code={0}&platform={1}&platform_id={2}&total_fee={3}", Uri.EscapeDataString(authCode), "client_scan_recharge", memberRechargeRecordId, RechargeAmount);
                var jObject1 = HttpBaseHelper.Instance.GetRequestJObjectSync(payPath, params1, SystemValue.PayTimeout);
                if ((bool)jObject1["result"])
                {
                    ShowRechargeResultModule = Visibility.Collapsed;
                    ShowAliModule = Visibility.Collapsed;
                    ShowWeixinModule = Visibility.Collapsed;
                    ShowButtonsModule = Visibility.Collapsed;
                    _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                    CheckOutSumbitCommandAction("wxpay", chargeAmount, memberRechargeRecordId);
                }
                else
                {

                    string msg = jObject1["msg"].ToString();
                    // Only a code reported as wrong or expired ends the attempt here; other
                    // failures are polled because the charge may still succeed.
                    if (msg.Contains("授权码错误") || msg.Contains("授权码已过期"))
                    {
                        this.ShowMessageBox("微信支付失败，请重新支付！\r\n失败原因：" + msg, "提示");
                    }
                    else
                    {
                        // Same polling rules as the Alipay loop: success completes and exits, a
                        // missing status, "fail" or "internal_error" is logged and polling
                        // continues until the user gives up.
                        while (true)
                        {
                            WxOrAliPayModel searchwxpay = SearchWxPayStatus(memberRechargeRecordId);
                            if (searchwxpay.Data != null && searchwxpay.Data.Status != null && searchwxpay.Data.Status.Equals("success"))
                            {
                                BlackOpacityVisible2 = Visibility.Collapsed;
                                ShowRechargeResultModule = Visibility.Collapsed;
                                ShowAliModule = Visibility.Collapsed;
                                ShowWeixinModule = Visibility.Collapsed;
                                ShowButtonsModule = Visibility.Collapsed;
                                _eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                                CheckOutSumbitCommandAction("wxpay", chargeAmount, memberRechargeRecordId);
                                break;
                            }
                            else if (!(searchwxpay.Data != null && searchwxpay.Data.Status != null && !searchwxpay.Data.Status.Equals("fail")) || searchwxpay.Data.Status.Equals("internal_error"))
                            {
                                SysLogsManager.Instance.AddLogs(string.Format("{0}{1}{2}{3}", "微信支付失败原因：", msg, "\r\n", searchwxpay.Msg));
                            }
                            // Above 1 the loop queries again at once; at 1 the timeout dialog is
                            // shown.
                            if (_waitTime > 1) { }
                            else
                            {
                                this.Message = string.Empty;
                                var isWaiting = true;
                                this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                                {
                                    var win = serviceLocator.GetInstance<AlertWin>();
                                    win.Messenger = "等待超时，是否继续等待？";
                                    var isHaveConfirmed = win.ShowDialog().Value;
                                    if (isHaveConfirmed)
                                    {
                                        isWaiting = true;
                                        _waitTime = 16;
                                    }
                                    else
                                    {
                                        //Failed
                                        string vcode = PayRecordsService.GetLastPayRecordVcode("client_scan_recharge", memberRechargeRecordId, "error");
                                            var undoneOrder = new ProblemMemModel();
                                            undoneOrder.MemberId = int.Parse(MemberId);
                                            undoneOrder.MemberSid = MemberService.GetMemberSidById(MemberId);
                                            undoneOrder.ExceptionTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            undoneOrder.RechargeAmount = chargeAmount.ToString();
                                            undoneOrder.CashierId = int.Parse(SystemValue.MainUserId);
                                            undoneOrder.CashierName = UserService.GetNameByCashierId(undoneOrder.CashierId.ToString());                                           
                                            undoneOrder.Vcode = vcode;
                                            undoneOrder.ChargeOk = 0;
                                            undoneOrder.IsReplaceCharge = 0;
                                            undoneOrder.ReplaceType = "";
                                            undoneOrder.ReplaceTime = "";
                                            undoneOrder.PlatformId = int.Parse(memberRechargeRecordId);
                                            PayRecordsService.AddWxAliMemChargeRecord(undoneOrder);
                                        // Marks the attempt failed in the result text; the
                                        // unfinished record written above lets a late payment
                                        // still be credited later.
                                        RechargeResult = "微信充值失败";
                                        isWaiting = false;
                                        PayRecordsService.UpdatePayRecordStatus("client_scan_recharge", int.Parse(memberRechargeRecordId), "error");
                                        
                                    }
                                    if (!isWaiting)
                                    {
                                        _eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);//这里，通知左边窗口刷新消费明细。
                                        var initB = 0d;
                                        double.TryParse(this.initBalance, out initB);
                                        var mim = new MemberInfoModel()
                                        {
                                            AccountAmount = initB,
                                            ActualAmount = chargeAmount,
                                            CreditedAmount = 0
                                        };
                                        this.CurrentBalance = mim.AccountAmount.ToString();
                                       
                                        this.ShowRechargeResultModule = Visibility.Visible;
                                        this.ShowAliModule = Visibility.Collapsed;
                                        this.ShowWeixinModule = Visibility.Collapsed;
                                        this.ShowButtonsModule = Visibility.Collapsed;
                                        this.CurMemberModel = mim;
                                        this.Message = string.Empty;
                                    }
                                }));
                                if (!isWaiting) { break; }
                            }
                        }
                    }                    
                }
            });

            // Stops the countdown and resets the page once the background work ends, whichever way
            // it ended.
            subscriber.Subscribe(task =>
            {
                this.Message = string.Empty;
                exchangeWait1.Dispose();
                RechargePayView.SetPageStatus(true, true);
                this.BlackOpacityVisible2 = Visibility.Collapsed;
            });
        }
        /// <summary>
        /// WeChat counterpart of SearchAliPayStatus, using the same platform name and record id.
        /// </summary>
        private WxOrAliPayModel SearchWxPayStatus(string recordRechargeId)
        {
            string searchPath = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "CApiPay/yeeWXQueryOrderByPlatform");
            var params1 = string.Format("platform={0}&platform_id={1}", "client_scan_recharge", recordRechargeId);
            var jObject2 = HttpBaseHelper.Instance.GetRequestJObjectSync(searchPath, params1);
            return SingleJsonConvertHelper.Instance.ConvertToJson<WxOrAliPayModel>(jObject2.ToString());
        }
        #endregion

        #region Double转换
        private float getRechargeAmountFloat()
        {
            float modifyFloat = 0;
            float.TryParse(RechargeAmount, out modifyFloat);
            return modifyFloat;
        }
        /// <summary>
        /// Returns 0 when RechargeAmount does not parse, which the scan payment methods treat as an
        /// invalid amount.
        /// </summary>
        private double getRechargeAmountDouble()
        {
            double modifyFloat = 0;
            double.TryParse(RechargeAmount, out modifyFloat);
            return modifyFloat;
        }
        #endregion

        /// <summary>
        /// Static, shared by all instances; the constructor creates it only once and it captures
        /// that instance.
        /// </summary>
        public static Action<WpfClientMessageEventArg> dealRechargeAction;//结账成功的后续处理
        /// <summary>
        /// Set by CheckOutSumbitCommandAction, read by RechargeSubmit for "wxpay" and "alipay" and
        /// by the close command.
        /// </summary>
        private string tmpVcode;//如果结账没有充完，这里是记录最后一个没充完的流水号的，用于后续处置
        string _prePayCode;
        /// <summary>
        /// Shared between the countdown timer and the polling loop, which run on different threads:
        /// the timer lowers it and the loop reads and resets it.
        /// </summary>
        int _waitTime;
        
    }
}
