/*
 * Holds the checkout screen's bindable state for the payable total, cash tendered and change, the
 * wipe amounts (amounts taken off the total), tax amounts, handover counters and discount labels,
 * and talks to the server when a wipe is applied. Most setters cascade: setting FinalPrice
 * refreshes the tax amounts, the difference text, the earnest label and the enabled flags, and
 * setting Cash1 feeds RealPrice, which computes change against the current FinalPrice. A wipe
 * request is kept in requestClearDTO and strLastWipe. If the server refuses it for lack of
 * permission, a login view model is opened whose Evt_Refresh handler resends that same stored
 * request. Price changes are also published as a "CustomerShow" event-aggregator message on a
 * background scheduler.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow;
using WpfClient.Modules.CommonWindow.ViewModel;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;
using System.Reactive.Linq;
using Microsoft.Practices.Prism;
using System.Windows.Controls;
using System.Xaml;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        #region 添加铺长增加结账页面构件属性
        private System.Windows.Visibility _clearDeskVisible = System.Windows.Visibility.Visible;
        public System.Windows.Visibility ClearDeskVisible
        {
            get { return _clearDeskVisible; }
            set { SetProperty<System.Windows.Visibility>(ref _clearDeskVisible, value, "ClearDeskVisible"); }
        }
        public System.Windows.Visibility MemberLabelVisible
        {
            get { return _memberLabelVisible; }
            set { SetProperty<System.Windows.Visibility>(ref _memberLabelVisible, value, "MemberLabelVisible"); }
        }
        private bool _niteBankTextEnable;

        public bool UniteBankTextEnable
        {
            get { return _niteBankTextEnable; }
            set { SetProperty<bool>(ref _niteBankTextEnable, value, "UniteBankTextEnable"); }
        }

        private string _posInfo;
        public string PosInfo
        {
            get { return _posInfo; }
            set { SetProperty<string>(ref _posInfo, value, "PosInfo"); }
        }
        /// <summary>
        /// Written from two places: UniteCustom recomputes it as the total minus the counter
        /// amounts, and the FinalPrice setter resets it to the bare total, so whichever runs last
        /// wins.
        /// </summary>
        public string DifferencePrice
        {
            get { return _differencePrice; }
            set { SetProperty<string>(ref _differencePrice, value, "DifferencePrice"); }
        }
        #endregion
        #region 移除Pos机构件属性
        public System.Windows.Visibility PosLabelVisible
        {
            get { return _posLabelVisible; }
            set { SetProperty<System.Windows.Visibility>(ref _posLabelVisible, value, "PosLabelVisible"); }
        }
        #endregion

        #region 储值余额不足
        private System.Windows.Visibility showShortOfBalance = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility ShowShortOfBalance
        {
            get { return showShortOfBalance; }
            set { showShortOfBalance = value; RaisePropertyChangedEvent("ShowShortOfBalance"); }
        }
        #endregion

        #region 充值活动
        private System.Windows.Visibility showActivityInfo = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility ShowActivityInfo
        {
            get { return showActivityInfo; }
            set { showActivityInfo = value; RaisePropertyChangedEvent("ShowActivityInfo"); }
        }
        private bool someButtonsEnable = true;

        public bool SomeButtonsEnable
        {
            get { return someButtonsEnable; }
            set { someButtonsEnable = value; RaisePropertyChangedEvent("SomeButtonsEnable"); }
        }
        private string rechargeActivityInfo;

        public string RechargeActivityInfo
        {
            get { return rechargeActivityInfo; }
            set { rechargeActivityInfo = value; RaisePropertyChangedEvent("RechargeActivityInfo"); }
        }

        private int activityLabelWidth = 50;

        /// <summary>
        /// Unlike its neighbours, this setter raises no change notification, so a binding only sees
        /// a new width when something else makes it re-read the value.
        /// </summary>
        public int ActivityLabelWidth
        {
            get { return activityLabelWidth; }
            set { activityLabelWidth = value; }
        }

        private bool enableShowBalance = false;

        /// <summary>
        /// Switches ShowZhengyan and ShowBiyan in opposite directions: true gives
        /// Collapsed/Visible, false gives Visible/Collapsed.
        /// </summary>
        public bool EnableShowBalance
        {
            get { return enableShowBalance; }
            set
            {
                enableShowBalance = value;
                RaisePropertyChangedEvent("EnableShowBalance");
                ShowZhengyan = enableShowBalance ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                ShowBiyan = enableShowBalance ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        private System.Windows.Visibility showZhengyan = System.Windows.Visibility.Visible;

        public System.Windows.Visibility ShowZhengyan
        {
            get { return showZhengyan; }
            set { showZhengyan = value; RaisePropertyChangedEvent("ShowZhengyan"); }
        }

        private System.Windows.Visibility _ScanQRCodePayApplyVisibity = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility ScanQRCodePayApplyVisibity
        {
            get { return _ScanQRCodePayApplyVisibity; }
            set { _ScanQRCodePayApplyVisibity = value; RaisePropertyChangedEvent("ScanQRCodePayApplyVisibity"); }
        }

        /// <summary>
        /// Starts as Hidden rather than Collapsed, so it keeps its layout space until
        /// EnableShowBalance is first set.
        /// </summary>
        private System.Windows.Visibility showBiyan = System.Windows.Visibility.Hidden;

        public System.Windows.Visibility ShowBiyan
        {
            get { return showBiyan; }
            set { showBiyan = value; RaisePropertyChangedEvent("ShowBiyan"); }
        }
        #endregion


        #region 交接班
        private string _unitebank;
        /// <summary>
        /// 计数器-银行卡
        /// </summary>
        public string UniteBank
        {
            get
            {
                return _unitebank;
            }
            set
            {
                // Only a real change notifies and runs SetDiffrenctCommand, so re-entering the
                // same text does nothing.
                if (_unitebank != value)
                {
                    _unitebank = value;
                    RaisePropertyChangedEvent("UniteBank");
                    // SetDiffrenctCommand must already be assigned before a new value arrives
                    // here, or this call throws.
                    SetDiffrenctCommand.Execute(_unitebank);
                }
            }
        }
        private string _unitecash;

        /// <summary>
        /// 计数器-现金
        /// </summary>
        public string UniteCash
        {
            get
            {
                return _unitecash;
            }
            set
            {
                // Unlike UniteBank and UniteCard, a new cash value only notifies. It does not
                // execute SetDiffrenctCommand, and the difference is recomputed only when
                // UniteCustom is set.
                if (_unitecash != value)
                {
                    _unitecash = value;
                    RaisePropertyChangedEvent("UniteCash");
                }
            }
        }
        private string _unitecard;

        /// <summary>
        /// 计数器-充值卡
        /// </summary>
        public string UniteCard
        {
            get
            {
                return _unitecard;
            }
            set
            {
                if (_unitecard != value)
                {
                    _unitecard = value;
                    RaisePropertyChangedEvent("UniteCard");
                    // Passes the new card text, as UniteBank passes its own.
                    SetDiffrenctCommand.Execute(value);
                }
            }
        }
        private string _unitecustom;

        /// <summary>
        /// 计数器-自定义
        /// </summary>
        public string UniteCustom
        {
            get
            {
                return _unitecustom;
            }
            set
            {
                _unitecustom = value;
                RaisePropertyChangedEvent("UniteCustom");

                // Starts from the total and subtracts each counter that passes Trydouble and is
                // non-empty. For example, total 100, custom "10", cash "50", bank "20" and card ""
                // give 100-10-50-20 = 20. Each step writes an invariant-culture string and parses
                // it back before the next step.
                DifferencePrice = FinalPrice.ToString(CultureInfo.InvariantCulture);
                if (Trydouble(UniteCustom))
                {
                    if (!string.IsNullOrEmpty(UniteCustom))
                    {
                        DifferencePrice = (double.Parse(DifferencePrice) - double.Parse(UniteCustom)).ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    // When the custom text is not accepted, this resets the result to the bare
                    // total, and the other counters are still subtracted below.
                    DifferencePrice = (FinalPrice - double.Parse("0")).ToString(CultureInfo.InvariantCulture);
                }
                if (Trydouble(UniteCash))
                {
                    if (!string.IsNullOrEmpty(UniteCash))
                    {
                        DifferencePrice = (double.Parse(DifferencePrice) - double.Parse(UniteCash)).ToString(CultureInfo.InvariantCulture);
                    }
                }
                if (Trydouble(UniteBank))
                {
                    if (!string.IsNullOrEmpty(UniteBank))
                    {
                        DifferencePrice = (double.Parse(DifferencePrice) - double.Parse(UniteBank)).ToString(CultureInfo.InvariantCulture);
                    }
                }
                if (Trydouble(UniteCard))
                {
                    if (!string.IsNullOrEmpty(UniteCard))
                    {
                        DifferencePrice = (double.Parse(DifferencePrice) - double.Parse(UniteCard)).ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
        }
        /// <summary>
        /// 手动输入打折值
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "请输入打折额度")]
        [System.ComponentModel.DataAnnotations.RegularExpression("^([1-9]\\d*(\\.\\d*)?|0\\.\\d*[1-9]\\d*)$", ErrorMessage = "仅能输入数字类型")]
        public string Privilege { get { return _privilege; } set { _privilege = value; RaisePropertyChangedEvent("Privilege"); } }

        #endregion
        private string _title;

        /// <summary>
        /// 桌子名称 title
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty<string>(ref _title, value, "Title"); }
        }

        private string _priviageInfoRet;

        /// <summary>
        /// 活动描述 title
        /// </summary>
        public string PriviageInfoRet
        {
            get { return _priviageInfoRet; }
            set { SetProperty<string>(ref _priviageInfoRet, value, "PriviageInfoRet"); }
        }

        private string _youhuiquanInfo;

        /// <summary>
        /// 优惠券 title
        /// </summary>
        public string YouHuiQuanInfo
        {
            get { return _youhuiquanInfo; }
            set
            {
                SetProperty<string>(ref _youhuiquanInfo, value, "YouHuiQuanInfo");
                // The cancel button is hidden only for the exact text "未使用" or an empty string. A
                // null value falls into the else branch and shows it.
                if (value == "未使用" || value == string.Empty)
                {
                    CancelYouHuiQuanButtonVisible = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    CancelYouHuiQuanButtonVisible = System.Windows.Visibility.Visible;
                }
            }
        }
        private string _priviageInfo;

        /// <summary>
        /// 活动点击 title
        /// </summary>
        public string PriviageInfo
        {
            get { return _priviageInfo; }
            set
            {
                SetProperty<string>(ref _priviageInfo, value, "PriviageInfo");
                if (value == "未使用" || value == string.Empty)
                {
                    CancelPrivilegeButtonVisible = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    CancelPrivilegeButtonVisible = System.Windows.Visibility.Visible;
                }
            }
        }
        private string _memberInfo;

        /// <summary>
        /// 会员点击活动点击 title
        /// </summary>
        public string MemberInfo
        {
            get { return _memberInfo; }
            set
            {
                SetProperty<string>(ref _memberInfo, value, "MemberInfo");
                if (value == "未使用" || value == string.Empty)
                {
                    CancelMemberButtonVisible = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    CancelMemberButtonVisible = System.Windows.Visibility.Visible;
                }
                // Rebuilds the combined label from the member text plus a space and the recharge
                // text, or from the member text alone when there is no recharge text.
                // RechargeDiscountInfo applies the same rule from its own setter.
                if (!string.IsNullOrEmpty(RechargeDiscountInfo))
                {
                    MemberOrRechargeActivity = $"{MemberInfo} {RechargeDiscountInfo}";
                }
                else
                {
                    MemberOrRechargeActivity = MemberInfo;
                }
            }
        }



        public string RechargeDiscountInfo
        {
            get { return _rechargeDiscountInfo; }
            set
            {
                // No notification is raised for this property itself. Only the combined
                // MemberOrRechargeActivity is updated and notified.
                _rechargeDiscountInfo = value;
                if (!string.IsNullOrEmpty(RechargeDiscountInfo))
                {
                    MemberOrRechargeActivity = $"{MemberInfo} {RechargeDiscountInfo}";
                }
                else
                {
                    MemberOrRechargeActivity = MemberInfo;
                }
            }
        }

        private string _memberOrRechargeActivity;

        public string MemberOrRechargeActivity
        {
            get { return _memberOrRechargeActivity; }
            set { SetProperty<string>(ref _memberOrRechargeActivity, value, "MemberOrRechargeActivity"); }
        }
        private string _memberId;

        /// <summary>
        /// MemberId
        /// </summary>
        public string MemberId
        {
            get { return _memberId; }
            set { SetProperty<string>(ref _memberId, value, "MemberId"); }
        }

        /// <summary>
        /// 获取其他优惠折扣金额
        /// </summary>
        /// <param name="wipe"></param>
        private void GetWipeDiscount(string wipe)
        {
            // Kept in a field because a retry after an administrator login (RefalshClearZero)
            // resends this exact object.
            requestClearDTO = new RequestScreenCheckoutOnUseOtherDiscountClickDTO
            {
                WipeValue = wipe,
                SeatId = _seatId,
                OrderId = _orderid,
            };
            // Remembered so that the success path, and the retry path, can write the wipe that was
            // actually requested into the discount data.
            strLastWipe = wipe;
            RespondCheckOutInitWithMemberAdnSoOnDTO opCheckOutDto = new RespondCheckOutInitWithMemberAdnSoOnDTO();
            string input;
            bool isSuccess;
            string impusr = string.Empty;
            // Posts to _otherCheckoutUrl. Besides the mapped response, this overload returns the
            // error text in input and, in impusr, the alias used for the login prompt.
            DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel opBackDto = requestClearDTO.Excute<RequestScreenCheckoutOnUseOtherDiscountClickDTO, RespondCheckOutInitWithMemberAdnSoOnDTO, DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel>(requestClearDTO, opCheckOutDto, _otherCheckoutUrl, out isSuccess, out input, out impusr);
            if (!isSuccess)
            {
                // A permission failure is detected by the error text containing "没有权限". Other
                // failures just show the text in a message box.
                if (input.Contains("没有权限"))
                {
                    AuthViewModel = new UserLoginViewModel()
                    {
                        EatingName = "抹零账号登录",
                        Alias = impusr
                    };
                    // After the login view reports success, RefalshClearZero resends
                    // requestClearDTO. Each call builds a fresh UserLoginViewModel, so the handler
                    // is attached to the new instance.
                    AuthViewModel.Evt_Refresh += RefalshClearZero;
                    AuthViewModel.IsShowCreatOrderWindow = true;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(input, "提示");
                }
            }
            else
            {
                // FinalPrice is set before RealPrice on purpose: the RealPrice setter computes
                // ChargePrice as real minus FinalPrice, so the change must be measured against the
                // new total.
                RespondCheckOutDTOViewModel.Discount.WipePrice = strLastWipe.ToString(CultureInfo.InvariantCulture);
                FinalPrice = ToDouble(opBackDto.DisCount.FinalPrice);
                RealPrice = opBackDto.DisCount.RealPrice;
                // Only when point-to-cash is active is its label refreshed from the server's
                // pointDiscount.
                if (IsUsePointToCash)
                {
                    PointToCashCouponInfo = string.Format("|积分抵现{0}", opBackDto.DisCount.pointDiscount);
                }
            }
        }
        /// <summary>
        /// 管理员抹零
        /// </summary>
        private void RefalshClearZero()
        {
            RespondCheckOutInitWithMemberAdnSoOnDTO opCheckOutDto = new RespondCheckOutInitWithMemberAdnSoOnDTO();
            string input;
            bool isSuccess;
            // Resends the stored request after the administrator login, but to
            // ScreenCheckoutOnUseOtherDiscountClick rather than _otherCheckoutUrl. Unlike
            // GetWipeDiscount, it does not refresh the point-to-cash label.
            DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel opBackDto = requestClearDTO.Excute
                <RequestScreenCheckoutOnUseOtherDiscountClickDTO, RespondCheckOutInitWithMemberAdnSoOnDTO,
                DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel>(requestClearDTO, opCheckOutDto, UrlPathInfo.Instance.ScreenCheckoutOnUseOtherDiscountClick, out isSuccess, out input);
            if (!isSuccess)
            {
                HttpBaseHelper.Instance.ShowMessage(input, "提示");
            }
            else
            {
                RespondCheckOutDTOViewModel.Discount.WipePrice = strLastWipe.ToString(CultureInfo.InvariantCulture);
                FinalPrice = ToDouble(opBackDto.DisCount.FinalPrice);
                RealPrice = opBackDto.DisCount.RealPrice;
            }
        }
        /// <summary>
        /// 零售单抹零
        /// </summary>
        /// <param name="wipe"></param>
        private void GetSnackWipeDiscount(double wipe)
        {
            string message;
            // int.Parse throws if _orderid is not an integer string. The wipe is sent as a decimal
            // with the fixed source tag "pc".
            bool isSuccessful = OrderService.SnackOrderWipe(int.Parse(_orderid), (decimal)wipe, out message, "pc");
            if (!isSuccessful)
            {
                // Here the message must equal "没有权限" exactly, whereas GetWipeDiscount only checks
                // that the text contains it.
                if (message == "没有权限")
                {
                    // The snack wipe is rebuilt as a screen-checkout request so that the admin
                    // retry can reuse the generic discount call. wipe.ToString() uses the current
                    // culture.
                    requestClearDTO = new RequestScreenCheckoutOnUseOtherDiscountClickDTO
                    {
                        WipeValue = wipe.ToString(),
                        SeatId = _seatId,
                        OrderId = _orderid,
                    };
                    AuthViewModel = new UserLoginViewModel()
                    {
                        EatingName = "抹零账号登录",
                        Alias = "cut_price"
                    };
                    // The login alias is fixed to "cut_price" instead of one supplied by the
                    // server.
                    AuthViewModel.Evt_Refresh += RefalshSnackClearZero;
                    AuthViewModel.IsShowCreatOrderWindow = true;
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(message, "提示");
                }
            }
            else
            {
                // On success no prices are read back here. The whole checkout state is reloaded
                // through LoadHistoryCheckoutData.
                LoadHistoryCheckoutData();
            }
        }
        /// <summary>
        /// 管理员刷新
        /// </summary>
        private void RefalshSnackClearZero()
        {
            RespondCheckOutInitWithMemberAdnSoOnDTO opCheckOutDto = new RespondCheckOutInitWithMemberAdnSoOnDTO();
            string input;
            bool isSuccess;
            // The admin retry for a snack order goes through the screen-checkout discount URL, not
            // OrderService.SnackOrderWipe, and then reloads as the direct path does.
            DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel opBackDto = requestClearDTO.Excute<RequestScreenCheckoutOnUseOtherDiscountClickDTO, RespondCheckOutInitWithMemberAdnSoOnDTO, DtoMapDtoModel.RespondCheckOutInitWithMemberAdnSoOnDTOViewModel>(requestClearDTO, opCheckOutDto, UrlPathInfo.Instance.ScreenCheckoutOnUseOtherDiscountClick, out isSuccess, out input);
            if (!isSuccess)
            {
                HttpBaseHelper.Instance.ShowMessage(input, "提示");
            }
            else
            {
                LoadHistoryCheckoutData();
            }
        }
        /// <summary>
        /// 服务员现金实收金额
        /// </summary>
        public string RealPrice
        {
            get { return _realPrice; }
            set
            {
                // An empty value is treated as zero for the change calculation, but the empty text
                // itself is what gets stored.
                string strRealPrice = value;
                if (string.IsNullOrEmpty(strRealPrice))
                {
                    strRealPrice = "0";
                }
                double decRealPrice;
                // Text that does not parse clears the backing field silently. No notification is
                // raised and ChargePrice keeps its previous value.
                if (!double.TryParse(strRealPrice, out decRealPrice))
                {
                    _realPrice = string.Empty;
                    return;
                }

                // Change is tendered minus total in "0.00" format, for example 200 against 158.5
                // gives "41.50" and 100 against 120 gives "-20.00".
                ChargePrice = (decRealPrice - FinalPrice).ToString("0.00");
                SetProperty<string>(ref _realPrice, value, "RealPrice");
            }
        }
        private string _eatingName;
        public string EatingName
        {
            get { return _eatingName; }
            set { SetProperty<string>(ref _eatingName, value, "EatingName"); }
        }

        private string _preDiscount;
        public string PreDiscount
        {
            get { return _preDiscount; }
            set { SetProperty<string>(ref _preDiscount, value, "PreDiscount"); }
        }
        /// <summary>
        /// Executed by the UniteBank and UniteCard setters with their new text.
        /// </summary>
        public ICommand SetDiffrenctCommand { get; set; }
        /// <summary>
        /// 管理员账号登录确认挂单
        /// </summary>
        public ICommand IousCheckOutCommand { get; set; }


        /// <summary>
        /// 管理员账号登录关闭添加特权
        /// </summary>
        public ICommand CloseAddPrivilegeCommand { get; set; }

        /// <summary>
        /// 服务员银行卡结账
        /// </summary>
        public ICommand CardCheckOutCommand { get; set; }

        /// <summary>
        /// 服务员闪惠结账
        /// </summary>
        public ICommand BankCheckOutCommand { get; set; }

        /// <summary>
        /// 显示特权
        /// </summary>
        public ICommand ShowPrivilegeCommand { get; set; }
        /// <summary>
        /// 会员点击命令
        /// </summary>
        public ICommand MemberClickCommand { get; set; }
        /// <summary>
        /// 优惠券点击命令
        /// </summary>
        public ICommand YouHuiQuanClickCommand { get; set; }

        public ICommand ReturnOrderViewCommand { get; set; }

        /// <summary>
        /// 现金确认命令
        /// </summary>
        public ICommand EnsureCashCheckOutCommand { get; set; }
        /// <summary>
        /// 服务员现金结账
        /// </summary>
        public ICommand CashCheckOutCommand { get; set; }
        /// <summary>
        /// 返回前一页面
        /// </summary>
        public ICommand RetuenOrderViewCommand { get; set; }
        /// <summary>
        /// 退订
        /// </summary>
        public ICommand RefundCheckoutCommand { get; set; }

        /// <summary>
        /// 积分抵现
        /// </summary>
        public ICommand UsePointToCashCommand { get; set; }

        /// <summary>
        /// 取消积分抵现
        /// </summary>
        public ICommand CancelPointToCashCommand { get; set; }

        public ICommand UpdatePSDCommand { get; set; }

        private bool _isShowIous = false;

        public bool IsShowIous
        {
            get { return _isShowIous; }
            set { _isShowIous = value; RaisePropertyChangedEvent("IsShowIous"); }
        }
        private bool _isClearDesk = true;

        /// <summary>
        /// 是否显示按钮清台配置
        /// </summary>
        public bool IsNotClearDesk
        {
            get { return _isClearDesk; }
            set { _isClearDesk = value; RaisePropertyChangedEvent("IsNotClearDesk"); }
        }

        /// <summary>
        /// 选中OrderId
        /// </summary>
        public static string OrderId
        {
            // Reads the static _orderid, so every instance of this view model reports the same
            // order id.
            get { return _orderid; }
        }

        private bool _isOtherCheckoutEnabled = true;

        /// <summary>
        /// others指其他结账方式
        /// </summary>
        public bool IsOtherCheckoutEnabled
        {
            get { return _isOtherCheckoutEnabled; }
            set { _isOtherCheckoutEnabled = value; RaisePropertyChangedEvent("IsOtherCheckoutEnabled"); }
        }

        private bool _isCheckoutEnabled = true;

        public bool IsCheckoutEnabled
        {
            get { return _isCheckoutEnabled; }
            set { _isCheckoutEnabled = value; RaisePropertyChangedEvent("IsCheckoutEnabled"); }
        }


        private double _finalprice = 0;

        public double FinalPrice
        {
            get { return _finalprice; }
            set
            {
                // The price is pushed to the customer-facing port only for a positive value that
                // differs from the old one by more than 0.001, which suppresses repeats and zero
                // totals.
                if (Math.Abs(_finalprice - value) > 0.001 && value > 0)
                {
                    CustomerShow(value.ToString("F2"), 2);
                }
                _finalprice = value;
                RaisePropertyChangedEvent("FinalPrice");
                // Every total change refreshes the tax amounts, resets DifferencePrice to the
                // total in "N" format (which may include group separators), and rebuilds the
                // earnest label.
                ChangeTax(_finalprice);
                DifferencePrice = _finalprice.ToString("N");
                ChangeEarnest();
                // The IOU entry is shown only for the Hall industry type with a positive total.
                IousVisible = _industryType == IndustryType.Hall && value > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                // This uses IsCheckoutEnabled as it stands now. Changing IsCheckoutEnabled later
                // does not update IsOtherCheckoutEnabled until FinalPrice is set again.
                IsOtherCheckoutEnabled = value > 0 && IsCheckoutEnabled;
            }
        }

        /// <summary>
        /// Checkout is allowed only while enabled and with a strictly positive total, so a zero
        /// total blocks it.
        /// </summary>
        private bool CanCheckout()
        {
            return (IsCheckoutEnabled && FinalPrice > 0);
        }

        private void ChangeEarnest()
        {
            // A positive refund earnest takes priority. Otherwise the plain earnest is shown, with
            // zero displayed as "订金：0".
            double earnest = ToDouble(RespondCheckOutDTOViewModel.Discount.RefundEarnest);
            if (earnest > 0)
            {
                Earnest = "退订金：" + earnest;
                return;
            }
            Earnest = "订金：" + ToDouble(RespondCheckOutDTOViewModel.Earnest);
        }

        private bool _isUniteMemberTextShow;
        public bool IsUniteMemberTextShow
        {
            get { return _isUniteMemberTextShow; }
            set
            {
                _isUniteMemberTextShow = value;
                RaisePropertyChangedEvent("IsUniteMemberTextShow");
            }
        }

        private string _debtsMark;
        public string DebtsMark
        {
            get { return _debtsMark; }
            set
            {
                _debtsMark = value;
                RaisePropertyChangedEvent("DebtsMark");
            }
        }

        private string _cash1 = "0";

        public string Cash1
        {
            get { return _cash1; }
            set
            {
                _cash1 = value;
                RaisePropertyChangedEvent("Cash1");
                // Any non-empty value here also becomes RealPrice, which recalculates ChargePrice
                // against the current total. An empty value leaves RealPrice alone.
                if (!string.IsNullOrEmpty(_cash1))
                {
                    RealPrice = Cash1;
                }
            }
        }
        private string _cash2 = "0";

        public string Cash2
        {
            get { return _cash2; }
            set { _cash2 = value; RaisePropertyChangedEvent("Cash2"); }
        }
        private string _cash3 = "0";

        public string Cash3
        {
            get { return _cash3; }
            set { _cash3 = value; RaisePropertyChangedEvent("Cash3"); }
        }
        private string _tax1 = "0";

        public string Tax1
        {
            get { return _tax1; }
            set { _tax1 = value; RaisePropertyChangedEvent("Tax1"); }
        }
        private string _tax2 = "0";

        public string Tax2
        {
            get { return _tax2; }
            set { _tax2 = value; RaisePropertyChangedEvent("Tax2"); }
        }
        private string _wipe1 = "0";

        public string Wipe1
        {
            get { return _wipe1; }
            set
            {
                _wipe1 = value;
                RaisePropertyChangedEvent("Wipe1");
                // Hidden only for the exact text "0". Values such as "0.4" stay visible.
                if (value == "0")
                {
                    Wipe1Show = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    Wipe1Show = System.Windows.Visibility.Visible;
                }
            }
        }


        public string MemberAccount
        {
            get { return _memberAccount; }
            set { _memberAccount = value; RaisePropertyChangedEvent("MemberAccount"); }
        }


        public string MemberAccountFront
        {
            get { return _memberAccountFront; }
            set { _memberAccountFront = value; RaisePropertyChangedEvent("MemberAccountFront"); }
        }

        private System.Windows.Visibility _wipe1Show = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility Wipe1Show
        {
            get { return _wipe1Show; }
            set { _wipe1Show = value; RaisePropertyChangedEvent("Wipe1Show"); }
        }
        private System.Windows.Visibility _wipe2Show = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility Wipe2Show
        {
            get { return _wipe2Show; }
            set { _wipe2Show = value; RaisePropertyChangedEvent("Wipe2Show"); }
        }
        private System.Windows.Visibility _cash2Show = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility Cash2Show
        {
            get { return _cash2Show; }
            set { _cash2Show = value; RaisePropertyChangedEvent("Cash2Show"); }
        }
        private System.Windows.Visibility _cash3Show = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility Cash3Show
        {
            get { return _cash3Show; }
            set { _cash3Show = value; RaisePropertyChangedEvent("Cash3Show"); }
        }
        private string _wipe2 = "0";

        public string Wipe2
        {
            get { return _wipe2; }
            set
            {
                _wipe2 = value;
                RaisePropertyChangedEvent("Wipe2");
                if (value == "0")
                {
                    Wipe2Show = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    Wipe2Show = System.Windows.Visibility.Visible;
                }
            }
        }

        private string _chargeprice = "0";

        /// <summary>
        /// Written by the RealPrice setter. A negative value means the amount tendered is below the
        /// total.
        /// </summary>
        public string ChargePrice
        {
            get { return _chargeprice; }
            set
            {
                _chargeprice = value;
                RaisePropertyChangedEvent("ChargePrice");
            }
        }

        private string _earnest;

        public string Earnest
        {
            get { return _earnest; }
            set { _earnest = value; RaisePropertyChangedEvent("Earnest"); }
        }

        public ICommand SearchMemberOrVculurCommand { get; set; }
        public ICommand WipeCommand { get; set; }

        private void CalculateWipeChange(double price)
        {
            // Focus is moved back to the view first, so keyboard input keeps going to the checkout
            // view after the suggestions change.
            if (CheckoutView != null)
            { CheckoutView.SetViewFocus(); }
            // The split expects ToString("F2") to produce a '.' separator, which holds under
            // cultures that use a dot for decimals.
            var wipe = price.ToString("F2");
            var wipes = wipe.Split('.');
            // Only the last digit of the integer part matters. The fractional part is added back
            // below.
            var lastChar = Convert.ToInt16(wipes[0].Substring(wipes[0].Length - 1, 1));
            // Wipe1 takes the total down to a number ending in 5 and Wipe2 down to one ending in
            // 0. For 127.00 this gives Wipe1 "2" (to 125) and Wipe2 "7" (to 120). For a last digit
            // of 5 or less, Wipe1 is "0" and is hidden.
            Wipe1 = lastChar > 5 ? (lastChar - 5).ToString() : "0";
            Wipe2 = lastChar.ToString();
            // With cents, the targets shift. 128.50 gives Wipe2 "3.5" (to 125) and Wipe1 "0.5" (to
            // 128). 123.40 gives Wipe1 "0.4" (to 123) and Wipe2 "3.4" (to 120). Trailing zeros of
            // the cents are trimmed.
            if (wipes[1] != "00")
            {
                if (lastChar > 5)
                {
                    Wipe2 = String.Format("{0}.{1}", Wipe1, wipes[1].TrimEnd('0'));
                    Wipe1 = String.Format("0.{0}", wipes[1].TrimEnd('0'));
                }
                else
                {
                    Wipe1 = String.Format("{0}.{1}", Wipe1, wipes[1].TrimEnd('0'));
                    Wipe2 = String.Format("{0}.{1}", Wipe2, wipes[1].TrimEnd('0'));
                }
            }
        }
        private void ChangeCash(double cash)
        {
            // Up to 1, all three suggestions are the rounded-up amount, for example 0.5 gives "1".
            // The visibility flags are left untouched.
            if (cash <= 1)
            {
                Cash1 = Cash2 = Cash3 = Math.Ceiling(cash).ToString(CultureInfo.InvariantCulture);
                return;
            }
            Cash1 = Math.Ceiling(cash).ToString(CultureInfo.InvariantCulture);
            // From 1 to 5, the suggestions are the rounded-up amount, then 5 and 10. If the amount
            // itself rounds to 5, they become 10 and 15, for example 4.2 gives 5, 10, 15.
            if (cash <= 5)
            {
                Cash1 = Math.Ceiling(cash).ToString(CultureInfo.InvariantCulture);
                Cash2 = "5";
                Cash3 = "10";
                if (Cash1 == Cash2)
                {
                    Cash2 = (int.Parse(Cash2) + 5).ToString();
                    Cash3 = (int.Parse(Cash3) + 5).ToString();
                }
                Cash2Show = Cash3Show = System.Windows.Visibility.Visible;
                return;
            }

            // Above 5 and not a whole hundred, Cash2 is the next multiple of 5 and Cash3 the next
            // multiple of 100. For example 37.2 gives 38, 40, 100, and 45 gives 45, 50 (bumped
            // past the duplicate), 100.
            if ((cash % 100) > 0)
            {
                var count2 = (cash / 5).ToString(CultureInfo.InvariantCulture);
                Cash2 = (5 * Math.Ceiling(double.Parse(count2))).ToString(CultureInfo.InvariantCulture);
                if (Cash1 == Cash2)
                {
                    Cash2 = (int.Parse(Cash2) + 5).ToString();
                }
                Cash2Show = System.Windows.Visibility.Visible;
                var count3 = (cash / 100).ToString(CultureInfo.InvariantCulture);
                Cash3 = (100 * Math.Ceiling(double.Parse(count3))).ToString(CultureInfo.InvariantCulture);
                // When Cash3 equals Cash1 (for example 99.5 gives 100 and 100), Cash3Show is not
                // collapsed here, so it keeps whatever it was before.
                if (Cash1 != Cash3)
                {
                    Cash3Show = System.Windows.Visibility.Visible;
                }
                return;
            }

            // Exact hundreds hide the extra suggestions, but Cash2 and Cash3 keep their previous
            // text.
            Cash2Show = Cash3Show = System.Windows.Visibility.Collapsed;

        }

        private void ChangeTax(double invoice)
        {
            // Tax1 is the total rounded up to a whole number.
            Tax1 = Math.Ceiling(invoice).ToString(CultureInfo.InvariantCulture);
            // The last whole digit decides the second amount: 0–4 rounds up to the next number
            // ending in 5, and 5–9 rounds up to the next ten.
            double tax2 = Math.Floor(invoice) % 10;
            // For example 123.4 gives 125, 127.9 gives 130, 120 gives 125 and 125 gives 130.
            Tax2 = tax2 >= 5 ? (Math.Floor(invoice) + (Math.Abs(10 - tax2))).ToString(CultureInfo.InvariantCulture) : (Math.Floor(invoice) + (5 - tax2)).ToString(CultureInfo.InvariantCulture);
        }

        public void SetInvoice(string invoice)
        {
            // Writes straight into the discount data without raising any notification.
            RespondCheckOutDTOViewModel.Discount.InvoicePrice = invoice;
        }

        private void CustomerShow(string finaPprice, int intType = 3)
        {
            var portName = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
            // Nothing is sent when no customer-display port is configured or the amount text is
            // not accepted by Trydouble.
            if (string.IsNullOrEmpty(portName)) return;
            if (!Trydouble(finaPprice)) return;
            // The publish runs on an Rx scheduler once action() is invoked. The returned
            // observable is discarded, so the caller neither waits for it nor sees its outcome.
            var action = Observable.ToAsync(
                () =>
                {
                    var msgevent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                    WpfClientMessageEventArg msg = new WpfClientMessageEventArg("CustomerShow");
                    msg.MessageData.Money = double.Parse(finaPprice).ToString("N");
                    msg.MessageData.PortName = portName;
                    // DisplayType defaults to 3. The FinalPrice setter passes 2.
                    msg.MessageData.DisplayType = intType;
                    msgevent.Publish(msg);
                });
            action();
        }
    }
}
