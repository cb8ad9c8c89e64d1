/*
 * Data carriers for ordering and checkout at seats: member lookups, order dish lines, checkout
 * quotes and their submission, seat combining, kitchen print tasks, opening an order and food-list
 * queries. Classes that take server replies are marked DataContract with a DataMember name for
 * each JSON key, so only attributed members go in or out of JSON. Request classes instead tag each
 * property with SerializerJosn, which carries the wire key and a flag that is true on every use
 * here. RequestCheckOutSubmitDTO carries both SerializerJosn and Newtonsoft JsonProperty with
 * identical keys. None of the classes hold logic; they connect by nesting, as when
 * RespondCheckOutDTO gathers DiscountDTO, RetDTO, PrivilegeBeansDTO and PayTypeDTO lists into one
 * checkout reply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// Member summary carried as RespondCheckOutDTO.Member. Point and level arrive as strings like
    /// every other field here except HasMemberPsd, which reads "open_member_password" as a bool,
    /// whereas RespondSearchMemberNewDTO maps that same key to a string.
    /// </summary>
    [DataContract]
    public class RetDTO
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "sid")]
        public string Sid { get; set; }
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "account")]
        public string Account { get; set; }
        [DataMember(Name="point")]
        public string Point { get; set; }
        [DataMember(Name = "level")]
        public string Level { get; set; }
        [DataMember(Name = "open_member_password")]
        public bool HasMemberPsd { get; set; }
        [DataMember(Name = "password")]
        public string Password { get; set; }
        [DataMember(Name="desc")]
        public string Desc { get; set; }
        /// <summary>
        /// 会员等级到期时间
        /// </summary>
        [DataMember(Name = "member_level_expired")]
        public string MemberLevelExpired { get; set; }
    }

    /// <summary>
    /// Price breakdown using the same camelCase keys as DiscountDTO, all held as strings, so any
    /// sum or comparison needs the caller to parse them first. Here FinalPrice reads the finalPrice
    /// key directly.
    /// </summary>
    [DataContract]
    public class MemberDiscountDTO
    {
        [DataMember(Name = "finalPrice")]
        public string FinalPrice { get; set; }
        [DataMember(Name = "changePrice")]
        public string ChangePrice { get; set; }
        [DataMember(Name = "roundPrice")]
        public string RoundPrice { get; set; }
        [DataMember(Name = "memberDiscount")]
        public string MemberDiscount { get; set; }
        [DataMember(Name = "voucherDiscount")]
        public string VoucherDiscount { get; set; }
        [DataMember(Name = "privilegePrice")]
        public string PrivilegePrice { get; set; }
        [DataMember(Name = "totalPrice")]
        public string TotalPrice { get; set; }
        [DataMember(Name = "realPrice")]
        public string RealPrice { get; set; }
        [DataMember(Name = "voucherText")]
        public string VoucherText { get; set; }
    }
    #region 会员信息
    /// <summary>
    /// Member lookup request; sid is its only parameter.
    /// </summary>
    public class RequestSearchMemberNewDTO
    {
        [SerializerJosn("sid", true)]
        public string Sid { get; set; }
    }
    /// <summary>
    /// Full member record returned by the lookup. Every field is a string, amounts, points, flags
    /// such as is_del and active, and times alike, so callers parse each one before use.
    /// </summary>
    [DataContract]
    public class RespondSearchMemberNewDTO
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "sid")]
        public string Sid { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }
        /// <summary>
        /// The JSON key is gender, but the property is named Sex; code must use the property name.
        /// </summary>
        [DataMember(Name = "gender")]
        public string Sex { get; set; }
        [DataMember(Name = "birthday")]
        public string Birthday { get; set; }
        [DataMember(Name = "is_lunar_birthday")]
        public string IsLunarBirthday { get; set; }
        [DataMember(Name = "lunar_birthday")]
        public string LunarBirthday { get; set; }
        [DataMember(Name = "account_amount")]
        public string AccountAmount { get; set; }
        [DataMember(Name = "count_amount")]
        public string CountAmount { get; set; }
        [DataMember(Name = "total_point")]
        public string TotalPoint { get; set; }
        [DataMember(Name = "count_point")]
        public string CountPoint { get; set; }
        [DataMember(Name = "done_point")]
        public string DonePoint { get; set; }
        [DataMember(Name = "member_level_id")]
        public string MemberLevelId { get; set; }
        [DataMember(Name = "cid")]
        public string Cid { get; set; }
        [DataMember(Name = "job")]
        public string Job { get; set; }
        [DataMember(Name = "address")]
        public string Address { get; set; }
        [DataMember(Name = "mark")]
        public string Mark { get; set; }
        [DataMember(Name = "inviter_id")]
        public string InviterId { get; set; }
        [DataMember(Name = "user_id")]
        public string UserId { get; set; }
        [DataMember(Name = "created")]
        public string Created { get; set; }
        [DataMember(Name = "level_by_point")]
        public string LevelByPoint { get; set; }
        [DataMember(Name = "active")]
        public string Active { get; set; }
        [DataMember(Name = "updated")]
        public string Updated { get; set; }
        [DataMember(Name = "method")]
        public string Method { get; set; }
        [DataMember(Name = "qd_time")]
        public string QdTime { get; set; }
        [DataMember(Name = "member_inviter_id")]
        public string MemberInviterId { get; set; }
        [DataMember(Name = "is_del")]
        public string IsDel { get; set; }
        [DataMember(Name = "last_notice_year")]
        public string LastNoticeYear { get; set; }
        [DataMember(Name = "last_consume_time")]
        public string LastConsumeTime { get; set; }
        [DataMember(Name = "notice_times")]
        public string NoticeTimes { get; set; }
        [DataMember(Name = "last_notice_time")]
        public string LastNoticeTime { get; set; }
        [DataMember(Name = "task_id")]
        public string TaskId { get; set; }
        [DataMember(Name = "password")]
        public string Password { get; set; }
        [DataMember(Name = "staff_id")]
        public string StaffId { get; set; }
        [DataMember(Name = "serial_number")]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Same key as RetDTO.HasMemberPsd, but typed string here, so the raw value is kept as sent
        /// rather than read as a bool.
        /// </summary>
        [DataMember(Name = "open_member_password")]
        public string OpenMemberPassword { get; set; }
    }
    #endregion

    #region 点击菜品
    #region  用于更改订单菜品信息的DTO
    /// <summary>
    /// Wraps the list of order lines sent when an order's dishes are changed.
    /// </summary>
    [DataContract]
    public class RequestChangeOrderGoodsDTO
    {
        /// <summary>
        /// Goods starts as an empty collection, so lines can be added right after construction
        /// without a null check; a payload that has a goods value assigns over it.
        /// </summary>
        public RequestChangeOrderGoodsDTO()
        {
            Goods = new ObservableCollection<OrderGoodDTO>();
        }
        [DataMember(Name = "goods")]
        public ObservableCollection<OrderGoodDTO> Goods { get; set; }
    }
    /// <summary>
    /// 订单菜品
    /// </summary>
    [DataContract]
    public class OrderGoodDTO
    {
        #region 数据库字段
        /// <summary>
        /// 对应着C_ORDER_GOODS的Id
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }
        /// <summary>
        /// 座位ID
        /// </summary>
        [DataMember(Name = "seat_id")]
        public string SeatId { get; set; }
        /// <summary>
        /// Action is a free string; this class puts no limit on its values.
        /// </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }
        [DataMember(Name = "number")]
        public string Number { get; set; }
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }
        /// <summary>
        /// RetailPrice is the only decimal price here, while Price and AlertPrice are strings. Its
        /// key is spelled "retial_price", and payloads must use that exact spelling for it to be
        /// filled.
        /// </summary>
        [DataMember(Name = "retial_price")]
        public decimal RetailPrice { get; set; }
        [DataMember(Name = "price")]
        public string Price { get; set; }
        [DataMember(Name = "is_give")]
        public string IsGive { get; set; }
        [DataMember(Name = "alert_price")]
        public string AlertPrice { get; set; }
        /// <summary>
        /// The property is Mark, but the wire key is remark.
        /// </summary>
        [DataMember(Name = "remark")]
        public string Mark { get; set; }
        /// <summary>
        /// 单位
        /// 新添加的需要
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 单位
        /// 新添加的需要
        /// </summary>
        [DataMember(Name = "unit_id")]
        public int UnitId { get; set; }

        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }
        [DataMember(Name = "weight")]
        public string Weight { get; set; }
        [DataMember(Name = "reminder_status")]
        public string Reminder_Status { get; set; }
        [DataMember(Name = "name")]
        public string GoodsName { get; set; }
        /// <summary>
        /// Set-meal choices travel under "detail_goods"; each SetFoodChooseDto holds an id, a count
        /// and a detail id.
        /// </summary>
        [DataMember(Name = "detail_goods")]
        public ObservableCollection<SetFoodChooseDto> Chooses { get; set; }
        /// <summary>
        /// ChooseGoodsDetail has no DataMember, so the DataContract rule leaves it out of JSON. It
        /// and ChooseDetail, a List of the same element type, hold only what local code puts in
        /// them.
        /// </summary>
        public ObservableCollection<OrderGoodDetailInfoDTO> ChooseGoodsDetail { get; set; }
        [DataMember(Name = "staff")]
        public string Staff { get; set; }
        [DataMember(Name = "operate_from")]
        public string OperateFrom { get; set; }
        [DataMember(Name = "operate_staff_id")]
        public string OperateStaffId { get; set; }
        [DataMember(Name = "operate_user_id")]
        public string OperateUserId { get; set; }
        [DataMember(Name = "operate_remark")]
        public string OperateRemark { get; set; }
        [DataMember(Name="join_store")]
        public bool JoinStore { get; set; }
        [DataMember(Name = "category_name")]
        public string CategoryName { get; set; }
        /// <summary>
        /// KitchenSort and CategoryId are ints while the other ids on this class are strings, so
        /// their JSON values must be numbers.
        /// </summary>
        [DataMember(Name = "kitchen_sort")]
        public int KitchenSort { get; set; }
        [DataMember(Name = "category_id")]
        public int CategoryId { get; set; }
        public List<OrderGoodDetailInfoDTO> ChooseDetail { get; set; }

        [DataMember(Name = "goods_type")]
        public string GoodsType { get; set; }
        [DataMember(Name = "is_not_history")]
        public bool IsNotHistory { get; set; }

        /// <summary>
        /// The key is good_sn, singular, unlike the plural goods_id and goods_type keys above it.
        /// </summary>
        [DataMember(Name = "good_sn")]
        public string GoodSn { get; set; }

        [DataMember(Name = "is_print_kitchen")]
        public int IsPrintKitchen { get; set; }
        #endregion
    }
    /// <summary>
    /// Pairs an id with a state value. The property names AuditGoodId and AuditState differ from
    /// the wire keys id and value.
    /// </summary>
    [DataContract]
    public class AuditGoodState
    {
        [DataMember(Name = "id")]
        public string AuditGoodId { get; set; }
        [DataMember(Name = "value")]
        public string AuditState { get; set; }
    }

    /// <summary>
    /// One chosen item inside a set meal. Count reads the "num" key and is an int, so a value that
    /// is not an integer cannot fill it.
    /// </summary>
    [DataContract]
    public class SetFoodChooseDto
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "num")]
        public int Count { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "detail_id")]
        public string DetailID { get; set; }
    }

    #endregion
    #endregion

    #region 点击菜品前请求菜品详情
    /// <summary>
    /// Asks for order details for one seat, narrowed by category id; both ids are sent as strings.
    /// </summary>
    public class RequestGetOrderInfoDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [SerializerJosn("category_id", true)]
        public string CategoryId { get; set; }
    }
    #endregion

    #region 请求菜品列表

    /// <summary>
    /// Requests the dishes for one order line. The OrderGoodDTO.Id summary ties that id to the same
    /// order-goods table.
    /// </summary>
    public class RequestDishesFoodDTO
    {
        [SerializerJosn("c_order_goods_id", true)]
        public string COrderGoodsId { get; set; }

    }
    #endregion

    #region 结账
    /// <summary>
    /// Checkout price breakdown, nested in RespondCheckOutDTO.Discount. Most values are strings;
    /// only the two point fields at the end are numeric and nullable.
    /// </summary>
    [DataContract]
    public class DiscountDTO
    {
        /// <summary>
        /// Property names and wire keys cross here: FinalPrice reads the "fuckPrice" key, and
        /// FuckPrice reads "finalPrice". The server's finalPrice value therefore lands in
        /// FuckPrice, unlike MemberDiscountDTO, where FinalPrice holds it.
        /// </summary>
        [DataMember(Name = "fuckPrice")]  
        public string FinalPrice { get; set; }
        [DataMember(Name = "finalPrice")]  
        public string FuckPrice { get; set; }
        [DataMember(Name = "cashCoupon")]
        public string CashCoupon { get; set; }
        [DataMember(Name = "changePrice")]
        public string ChangePrice { get; set; }
        [DataMember(Name = "roundPrice")]
        public string RoundPrice { get; set; }
        [DataMember(Name = "memberDiscount")]
        public string MemberDiscount { get; set; }
        [DataMember(Name = "voucherDiscount")]
        public string VoucherDiscount { get; set; }
        [DataMember(Name = "rechargeDiscount")]
        public string RechargeDiscount { get; set; }
        [DataMember(Name = "privilegePrice")]
        public string PrivilegePrice { get; set; }
        [DataMember(Name = "totalPrice")]
        public string TotalPrice { get; set; }
        [DataMember(Name = "realPrice")]
        public string RealPrice { get; set; }
        [DataMember(Name = "voucherText")]
        public string VoucherText { get; set; }
        [DataMember(Name = "invoicePrice")]
        public string InvoicePrice { get; set; }
        [DataMember(Name = "wipePrice")]
        public string WipePrice { get; set; }
        [DataMember(Name = "refundEarnest")]
        public string RefundEarnest { get; set; }
        /// <summary>
        /// This key is written in PascalCase, unlike the camelCase keys around it, and must be sent
        /// in that form.
        /// </summary>
        [DataMember(Name = "ActivityRechargePrice")]
        public string ActivityRechargePrice { get; set; }
        /// <summary>
        /// 积分抵现
        /// </summary>
        [DataMember(Name = "pointDiscount")]
        public double? pointDiscount { get; set; }

        /// <summary>
        /// 使用的积分
        /// </summary>
        [DataMember(Name = "usePointNum")]
        public int? usePointNum { get; set; }
    }
    /// <summary>
    /// Whole checkout quote for one order: totals, earnest, print text, the discount breakdown, the
    /// member, coupons, privilege data and the pay types on offer. Any nested object or list the
    /// payload leaves out stays null.
    /// </summary>
    [DataContract]
    public class RespondCheckOutDTO
    {
        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }
        [DataMember(Name = "print_txt")]
        public string PrintTxt { get; set; }
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }
        [DataMember(Name = "yee_wx")]
        public string YeeWx { get; set; }
        [DataMember(Name = "alipay")]
        public string Alipay { get; set; }
        /// <summary>
        /// Holds the DiscountDTO; read FuckPrice, not FinalPrice, for the server's finalPrice
        /// value.
        /// </summary>
        [DataMember(Name = "discount")]
        public DiscountDTO Discount { get; set; }
        [DataMember(Name = "member")]
        public RetDTO Member { get; set; }
        /// <summary>
        /// 代金券
        /// </summary>
        [DataMember(Name="coupon")]
        public CouponDTO Coupon { get; set; }
        /// <summary>
        /// 抵价券
        /// </summary>
        [DataMember(Name = "cash_coupon")]
        public List<CashCouponDTO> CashCoupons { get; set; }
        [DataMember(Name = "privilege")]
        public PrivilegeBeansDTO PrivilegeBeans { get; set; }
        [DataMember(Name = "pay_types")]
        public List<PayTypeDTO> PayTypes { get; set; }
    }

    /// <summary>
    /// Privilege data offered at checkout. Discount is a string, and nothing here links it to the
    /// privilegeBeans string sent back in RequestCheckOutSubmitDTO.
    /// </summary>
    [DataContract]
    public class PrivilegeBeansDTO
    {
        [DataMember(Name = "discount")]
        public string Discount { get; set; }
        [DataMember(Name = "id")]
        public string ID { get; set; }
        [DataMember(Name = "desc")]
        public string Desc { get; set; }
    }
    #region pos的结账
    /// <summary>
    /// Checkout quote request made from the POS, keyed by both seat and order.
    /// </summary>
    public class RequestCheckOutDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
    #endregion

    #region 外卖结账
    /// <summary>
    /// Take-out checkout needs only the order id, with no seat.
    /// </summary>
    public class RequestTakeOutCheckOutDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
    #endregion

    #region 结账提交
    /// <summary>
    /// Checkout submission. Every key appears twice, once in JsonProperty and once in
    /// SerializerJosn; a new field needs both, with the same key, or the two ways of serializing
    /// diverge. OrderFromDesc and MemberId carry neither attribute, so Newtonsoft's default still
    /// writes them under their own property names. The yes/no choices travel as strings, as the
    /// trailing comments say.
    /// </summary>
    public class RequestCheckOutSubmitDTO
    {
        [JsonProperty("order_id")]
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }

        [JsonProperty("seat_id")]
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [JsonProperty("invoice")]
        [SerializerJosn("invoice", true)]
        public string Invoice { get; set; }

        /// <summary>
        /// Money values such as wipePrice and realPrice go out as strings, so their format is
        /// whatever the caller puts in.
        /// </summary>
        [JsonProperty("wipePrice")]
        [SerializerJosn("wipePrice", true)]
        public string WipePrice { get; set; }

        [JsonProperty("realPrice")]
        [SerializerJosn("realPrice", true)]
        public string RealPrice { get; set; }


        [JsonProperty("customPayId")]
        [SerializerJosn("customPayId", true)]
        public string CustomPayId { get; set; }

        [JsonProperty("checkType")]
        [SerializerJosn("checkType", true)]
        public string CheckType { get; set; }

        [JsonProperty("privilegeBeans")]
        [SerializerJosn("privilegeBeans", true)]
        public string PrivilegeBeans { get; set; }

        [JsonProperty("clearSeat")]
        [SerializerJosn("clearSeat", true)]
        public string ClearSeat { get; set; }

        /// <summary>
        /// The unite_* fields are strings as well; this class does no check that they add up to any
        /// total.
        /// </summary>
        [JsonProperty("unite_custom")]
        [SerializerJosn("unite_custom", true)]
        public string UniteCustom { get; set; }

        [JsonProperty("unite_cash")]
        [SerializerJosn("unite_cash", true)]
        public string UniteCash { get; set; }

        [JsonProperty("unite_card")]
        [SerializerJosn("unite_card", true)]
        public string UniteCard { get; set; }

        [JsonProperty("unite_bank")]
        [SerializerJosn("unite_bank", true)]
        public string UniteBank { get; set; }

        [JsonProperty("debts_mark")]
        [SerializerJosn("debts_mark", true)]
        public string DebtsMark { get; set; }

        [JsonProperty("debts_mobile")]
        [SerializerJosn("debts_mobile", true)]
        public string DebtsMobile { get; set; }

        [JsonProperty("debts_name")]
        [SerializerJosn("debts_name", true)]
        public string DebtsName { get; set; }

        [JsonProperty("is_use_cash_coupon")]
        [SerializerJosn("is_use_cash_coupon", true)]
        public string IsUseCashCoupon { get; set; }  // 表示使用抵扣券时使用为true

        [JsonProperty("is_use_member")]
        [SerializerJosn("is_use_member", true)]
        public string IsUseMember { get; set; }      // 表示使用会员折扣时使用为true 

        [JsonProperty("is_use_privilege_beans")]
        [SerializerJosn("is_use_privilege_beans", true)]
        public string IsUsePrivilegeBeans { get; set; }   // 特权豆是否使用 使用传true， 没有使用传false

        [JsonProperty("is_use_voucher")]
        [SerializerJosn("is_use_voucher", true)]
        public string IsUseVoucher { get; set; } // 表示使用代金券时使用为true

        /// <summary>
        ///  订单来源
        /// </summary>
        [JsonProperty("from")]
        [SerializerJosn("from", true)]
        public string OrderFrom { get; set; }

        /// <summary>
        /// 订单来源描述
        /// </summary> 
        public string OrderFromDesc { get; set; }

        /// <summary>
        /// StaffId is an int, while every other id on this request is a string.
        /// </summary>
        [JsonProperty("staff_id")]
        [SerializerJosn("staff_id", true)]
        public int StaffId { get; set; }

        /// <summary>
        /// 会员服务器id
        /// </summary>
        public int MemberId { get; set; }
    }

    /// <summary>
    /// One payment option listed in RespondCheckOutDTO.PayTypes. Id is numeric, while KeyValue
    /// arrives as a string.
    /// </summary>
    [DataContract]
    public class PayTypeDTO
    {

        /// <summary>
        /// 支付方式ID（1=会员卡 2=微信 3=支付宝 4=组合支付 5=自助设置）
        /// </summary>  
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 自定义支付方式ID
        /// </summary>
        [DataMember(Name = "KeyValue")]
        public string KeyValue { get; set; }

        /// <summary>
        /// KeyValueDouble has no DataMember, so JSON never fills it, and nothing in this file
        /// derives it from KeyValue; it stays 0 until code sets it.
        /// </summary>
        public double KeyValueDouble { get; set; }
    }
    #endregion

    #endregion

    #region 合并台位
    /// <summary>
    /// Request to combine seats. Every value, the cashier id included, goes out as a string.
    /// </summary>
    public class RequestCombineDeskDTO
    {
        [SerializerJosn("seats", true)]
        public string Seats { get; set; } //座位名称（格式：字母+数字）

        [SerializerJosn("cashier_id", true)]
        public string CashierId { get; set; } //收银员ID
        /// <summary>
        /// The property is spelled StuffId, but it sends the staff_id key.
        /// </summary>
        [SerializerJosn("staff_id", true)]
        public string StuffId { get; set; }

    }
    #endregion

    #region 取消联台
    /// <summary>
    /// Undoes a combination, given one seat id.
    /// </summary>
    public class RequestCancelCombineDeskDTO
    {
        [SerializerJosn("seat_id", true)]
        public string Seat_Id { get; set; }
    }

    #endregion

    #region 合并台位前的台位信息

    /// <summary>
    /// Lists seats for one room before they are combined.
    /// </summary>
    public class RequestCombineDeskInitSeatDTO
    {
        [SerializerJosn("room_id", true)]
        public string RoomId { get; set; }
    }
    #endregion

    #region 催菜
    /// <summary>
    /// Reply for hurrying dishes: a page of items, the seat they belong to and paging data.
    /// </summary>
    [DataContract]
    public class RespondHurryDishesGoodDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<ArrayDataDTO> ArrayData { get; set; }
        [DataMember(Name = "seat")]
        public DishesSeatDTO Seat { get; set; }
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }
    }
    /// <summary>
    /// One dish in that list, identified by an int id.
    /// </summary>
    [DataContract]
    public class ArrayDataDTO
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps IsChecked out of JSON. It holds only local selection state and is
        /// false on each item until code sets it.
        /// </summary>
        [IgnoreDataMember]
        public bool IsChecked { get; set; }
    }
    [DataContract]
    public class DishesSeatDTO
    {
        [DataMember(Name = "room_name")]
        public string RoomName { get; set; }
        [DataMember(Name = "no")]
        public string No { get; set; }
    }
    #endregion

    #region 返回菜单的url的地址
    /// <summary>
    /// One menu entry, with separate icons for up and down states and a target url.
    /// </summary>
    [DataContract]
    public class MenuDTO
    {
        [DataMember(Name = "icon_up")]
        public string IconUp { get; set; }
        [DataMember(Name = "icon_down")]
        public string IconDown { get; set; }
        [DataMember(Name = "menu")]
        public string Menu { get; set; }
        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
    /// <summary>
    /// List of menu entries returned to the client.
    /// </summary>
    [DataContract]
    public class RespondURLMenuDTO
    {
        /// <summary>
        /// Menus starts as an empty list, so code can enumerate it at once; a payload with "menus"
        /// replaces it, and an explicit null there would set it back to null.
        /// </summary>
        public RespondURLMenuDTO()
        {
            Menus = new List<MenuDTO>();
        }

        [DataMember(Name = "menus")]
        public List<MenuDTO> Menus { get; set; }
    }
    #endregion

    #region 厨打 传真 操作

    #region 调用传真厨打
    /// <summary>
    /// Asks for kitchen or fax printing for a seat and order. IsPrintPreQR and StaffId are ints,
    /// while the other values, batch_time included, are strings.
    /// </summary>
    public class RequestCPrintersManagerCallPrintDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [SerializerJosn("action", true)]
        public string Action { get; set; }

        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }

        [SerializerJosn("is_pre_qr", true)]
        public int IsPrintPreQR { get; set; }

        [SerializerJosn("staff_id", true)]
        public int StaffId { get; set; }

        [SerializerJosn("batch_time", true)]
        public string BatchTime { get; set; }
    }
    #endregion

    #region  反馈打印任务状态
    /// <summary>
    /// Reports back how one print task went. IsSucc is an int, and FailureMsg carries the reason
    /// text.
    /// </summary>
    public class RequestCPrintersTaskBackTaskDTO
    {
        [SerializerJosn("id", true)]
        public string Id { get; set; }

        [SerializerJosn("is_succ", true)]
        public int IsSucc { get; set; }

        [SerializerJosn("failure_msg", true)]
        public string FailureMsg { get; set; }
    }
    #endregion

    #region 获取我要打印任务
    /// <summary>
    /// Fetches pending print tasks for one printer. Limit is sent as a string.
    /// </summary>
    public class RequestCPrintersTaskGetTaskDTO
    {
        [SerializerJosn("limit", true)]
        public string Limit { get; set; }

        [SerializerJosn("printer", true)]
        public string Printer { get; set; }
    }
    #endregion

    #endregion

    #region 用于开台的DTO
    /// <summary>
    /// Opens an order at a seat. Guest count, worker count and mark all go out as strings.
    /// </summary>
    public class RequestCreateOrderDTO
    {
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }

        [SerializerJosn("number", true)]
        public string Number { get; set; }

        [SerializerJosn("worker_num", true)]
        public string WorkerNum { get; set; }

        [SerializerJosn("mark", true)]
        public string Mark { get; set; }

        /// <summary>
        /// 预订或排队
        /// </summary>
        [SerializerJosn("reservation_id", true)]
        public string Reservation_id { get; set; }

        /// <summary>
        ///关联排队号
        /// </summary>
        [SerializerJosn("queue_item_id", true)]
        public string Queue_item_id { get; set; }

    }
    #endregion

    #region 获取菜品列表
    /// <summary>
    /// Has no properties, so an instance carries no values.
    /// </summary>
    public class RequestGetFoodKidsDTO
    {
    }
    /// <summary>
    /// Food-list query with paging, a category, a keyword and a type filter. Page and Limit go out
    /// as strings.
    /// </summary>
    public class RequestGetFoodListDTO
    {
        [SerializerJosn("page", true)]
        public string Page { get; set; }

        [SerializerJosn("limit", true)]
        public string Limit { get; set; }

        /// <summary>
        /// The key is allow_take_out, but the property is spelled AllowtakeOut.
        /// </summary>
        [SerializerJosn("allow_take_out", true)]
        public string AllowtakeOut { get; set; }


        [SerializerJosn("category_id", true)]
        public string CategoryId { get; set; }

        [SerializerJosn("keyword", true)]
        public string Keyword { get; set; }

        [SerializerJosn("type", true)]
        public string Type { get; set; }

        /// <summary>
        /// PageInt has no SerializerJosn key and is separate from the string Page; nothing in this
        /// class keeps the two in step.
        /// </summary>
        public int PageInt { get; set; }
    }
    #endregion

    #region 获取历史点单数据
    /// <summary>
    /// Fetches the items already ordered for one order id.
    /// </summary>
    public class RequestGetHistoryGoodDTO
    {
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
    }
    #endregion
}
