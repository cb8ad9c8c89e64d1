/*
 * Defines the data carriers used at checkout. CheckoutTypeAmount is one payment-method row.
 * CheckoutDatas is a block of decimal amount fields that start at zero, with its string fields
 * starting empty. CalculateReturn pairs one CheckoutDatas with the order, member, coupon,
 * merchant, privilege and takeaway objects, all starting null. ActionType supplies string
 * constants, and ChooseableFoodSet with FoodSetPart models a food set whose parts each list foods.
 */
using System.Collections.Generic;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.Service.Core.Dto;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism;
using System.ComponentModel.DataAnnotations;
using BindableBase = Microsoft.Practices.Prism.ViewModel.NotificationObject;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 结账金额那栏收款方式的数据
    /// </summary>
    public class CheckoutTypeAmount
    {
        /// <summary>
        /// 付款方式类型
        /// </summary>
        public string CheckType { set; get; }

        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string CheckName { get; set; }


        /// <summary>
        /// 付款方式ID
        /// </summary>
        public int PayTypeId { set; get; }

        /// <summary>
        /// 订单使用金额
        /// </summary>
        public double CheckoutAmount { get; set; }
    }

    /// <summary>
    /// 结账计算数据
    /// </summary>
    public class CheckoutDatas
    {
        //数据ID、编号
        public int OrderId = 0;
        /// <summary>
        /// OrderSn starts as an empty string rather than null, so string operations on a fresh
        /// CheckoutDatas need no null check.
        /// </summary>
        public string OrderSn = "";

        //座位费
        public decimal NonGiveTotalPrice = 0.00m;

        //赠送（座位费赠送）
        public decimal GiveDiscount = 0.00m;

        //活动充值赠送的金额
        public decimal ActivityRechargeDiscount = 0.00m;

        //指定充值商品数量，少于最小消费要求，不计入会员折扣计算，然后，会员折扣要按照会员价另外加服务费
        public decimal CustomGoodsDiscount = 0.00m;

        //指定充值商品数量，少于最小消费要求，不计入会员折扣计算，然后，会员折扣要按照会员价另外加服务费
        public decimal RebateGoodsDiscount = 0.00m;

        //会员折扣
        public decimal MemberTotalDiscount = 0.00m;

        //免单金额
        public decimal WipeDiscount = 0.00m;

        //特价、打折
        public decimal PrivilegeDiscount = 0.00m;

        //抵用券
        public decimal CouponDiscount = 0.00m;

        //线上会员卡
        public decimal VoucherDiscount = 0.00m;

        //积分抵扣
        public decimal PointDiscount = 0.00m;

        //积分消耗的数量
        public int PointCostCount = 0;

        //抹零
        public decimal RoundDiscount = 0.00m;

        //抹零后,要收的金额
        public decimal YingShouAfterRound = 0.00m;

        //有抹零、没有抹零的不一样（没自动抹零的总折扣）
        public decimal DiscountTotal = 0.00m;

        //订金
        public decimal Earnest = 0.00m;

        //订单中，订金来自哪里
        public string EarnestFrom = "";

        //结账页面，订金退到哪里去
        public string RefundEarnestTo = "";

        //清台订金的钱(退订金)
        public decimal RefundEarnest = 0.00m;

        //优惠，一般是10%,10..
        public string PrivilegePercent = "";

        //优惠名称
        public string PrivilegeName = "";

        //开发票金额
        public decimal Invoice = 0.00m;

        //应收金额
        public decimal ReceivablePrice = 0.00m;

        //找零金额
        public decimal ChangePrice = 0.00m;
    }

    /// <summary>
    /// 计算折扣并返回的时候用到的实体
    /// </summary>
    public class CalculateReturn
    {
        /// <summary>
        /// Every field of CalculateReturn starts null, so a consumer must check each one before
        /// use; CheckoutDatas holds the amounts, and the other fields carry the related order,
        /// member and rule objects.
        /// </summary>
        public CheckoutDatas CheckoutDatas = null;

        //订单的商品
        public List<HistoryGoodDTO> OrderGoodsList = null;

        //订单基本信息
        public OrderDto COrder = null;

        //计算时候的会员信息
        public MemberDto MemInfo = null;

        //自定义商品抵用券
        public List<CustomCashCouponRecord> CashCouponRecords = null;

        //线上会员卡记录
        public VouchersDto VoucherCoupon = null;

        //该餐厅的折扣规则
        public MerchantForCheckout MerchantInfo = null;

        //会员等级
        public MemberLevelIdDto MemLevelInfo = null;

        //可享受的优惠信息
        public PrivilegeBeansDTO PrivilegeInfo = null;

        //外卖信息
        public TakeAwayOrderDTO TakeawayInfo = null;
    }

    /// <summary>
    /// 提交完结账信息之后返回的ActionType
    /// </summary>
    public class ActionType
    {
        public const string ADD = "ADD";
        public const string SUB = "SUB";

        public const string GIVE = "GIVE";

        public const string CANCELGIVE = "CANCELGIVE";
        public const string ALERTPRICE = "ALERTPRICE";

        public const string NONE = "NONE";

        /// <summary>
        /// The constant is named ALTERWEIGHT but its value is "WEIGHT", so comparisons against
        /// returned action text must use the value, not the name.
        /// </summary>
        public const string ALTERWEIGHT = "WEIGHT";
    }

    /// <summary>
    /// Derives from Prism's NotificationObject, yet Id, Name, Price and Children are plain
    /// auto-properties that raise no property-change notification; only the collections report
    /// their own changes.
    /// </summary>
    public class ChooseableFoodSet : BindableBase
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public double Price { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<FoodSetPart> Children { get; set; }

        /// <summary>
        /// Created once and readonly, so any view bound to Remarks keeps the same collection
        /// instance for the object's lifetime.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<GoodsRemarkModel> _remarks = new System.Collections.ObjectModel.ObservableCollection<GoodsRemarkModel>();
            


        public System.Collections.ObjectModel.ObservableCollection<GoodsRemarkModel> Remarks
        {
            get { return _remarks; }
            set
            {
               // The setter copies into the existing collection instead of replacing it, so
               // bindings stay attached and observers see a reset followed by additions; because
               // the clear runs first, assigning Remarks to itself leaves it empty.
               _remarks.Clear();
              _remarks.AddRange(value);      
            }
        }

    }

    public class FoodSetPart
    {
        /// <summary>
        /// Children here is a settable property that starts null, unlike Remarks in
        /// ChooseableFoodSet.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FoodBriefInfo> Children { set; get; }

        public int KindCount { set; get; }

        public int AvaliableCount { set; get; }

        public string Name { set; get; }

        public bool IsFixed { set; get; }

        public string ChooseID { set; get; }
    }
}
