/*
 * Models a customer-display order as the server sends it: identifiers (order, server, serial, sn,
 * vcode), status bytes, a set of decimal discount and price components, string timestamps and
 * totals, and payment and discount lists that reuse the hall types. Unlike the hall bill, most
 * money fields here are decimal, but final_price, real_price and total_price stay strings, so code
 * that combines them must parse those. DiscountPrice, DiscountDetail, PrivilegeName, Earnest and
 * RefundEarnest have no DataMember, so only the client fills them and serialization drops them.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 客显订单
    /// </summary>
    [DataContract]
    public class KcCOrderInfoDTO
    {
        #region DataMember
        /// <summary>
        /// 立即优惠
        /// </summary>
        [DataMember(Name = "action_discount")]
        public decimal ActionDiscount { get; set; }//打折的时候设置

        /// <summary>
        /// Updated is a DateTime while Created and CheckTime are strings, so the payload must give
        /// "updated" in a form the serializer accepts as a date.
        /// </summary>
        [DataMember(Name = "updated")]
        public DateTime Updated { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [DataMember(Name = "staff_id")]
        public int StaffId { get; set; }

        [DataMember(Name = "serial")]
        public string Serial { get; set; }

        [DataMember(Name = "sn")]
        public string SN { get; set; }

        [DataMember(Name = "vcode")]
        public string Vcode { get; set; }

        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }

        [DataMember(Name = "server_id")]
        public string ServerId { get; set; }

        /// <summary>
        /// is_done and is_syn are single bytes, so incoming values must fit 0 to 255.
        /// </summary>
        [DataMember(Name = "is_done")]
        public byte IsDone { get; set; }

        [DataMember(Name = "is_syn")]
        public byte IsSyn { get; set; }

        [DataMember(Name = "cash_coupon")]
        public decimal CashCoupon { get; set; }

        [DataMember(Name = "member_discount")]
        public decimal MemberDiscount { get; set; }

        [DataMember(Name = "invoice")]
        public decimal Invoice { get; set; }

        [DataMember(Name = "give_discount")]
        public decimal GiveDiscount { get; set; }

        /// <summary>
        /// Not a DataMember, so serialization ignores it; after deserialization it reads 0, and the
        /// two strings below read null, until client code fills them.
        /// </summary>
        public decimal DiscountPrice { get; set; }

        public string DiscountDetail { get; set; }

        public string PrivilegeName { get; set; }

        [DataMember(Name = "round_price")]
        public decimal RoundPrice { get; set; }

        [DataMember(Name = "server_change_times")]
        public int ServerChangeTimes { get; set; }

        [DataMember(Name = "fuck_price")]
        public decimal FuckPrice { get; set; }

        [DataMember(Name = "change_price")]
        public decimal ChangePrice { get; set; }

        [DataMember(Name = "receivable_price")]
        public decimal ReceivablePrice { get; set; }

        [DataMember(Name = "service_charge")]
        public decimal ServiceCharge { get; set; }

        [DataMember(Name = "check_type")]
        public string CheckType { get; set; }

        [DataMember(Name = "feature_discount")]
        public decimal FeatureDiscount { get; set; }

        [DataMember(Name = "point_discount")]
        public decimal PointDiscount { get; set; }

        [DataMember(Name = "use_point_num")]
        public int UsePointNum { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        [DataMember(Name = "final_price")]
        public string FinalPrice { get; set; }

        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        /// <summary>
        /// cashier_id arrives as an int and the name arrives separately as cashier_name; this class
        /// does not link the two.
        /// </summary>
        [DataMember(Name = "cashier_id")]
        public int CashierId { get; set; }

        [DataMember(Name = "order_type")]
        public string OrderType { get; set; }

        [DataMember(Name = "cashier_name")]
        public string Cashier_Name { get; set; }

        /// <summary>
        /// 方便订单流水的显示新增
        /// </summary>
        [DataMember(Name = "order_from")]
        public string Order_From { get; set; }

        /// <summary>
        /// 付加属性：收款账目明细
        /// </summary>
        [DataMember(Name = "pay_info")]
        public List<HallPayInfoDTO> PayInfo { get; set; }

        /// <summary>
        /// 付加属性：优惠明细
        /// </summary>
        [DataMember(Name = "discount")]
        public List<HallDisCountInfoDTO> DisCountInfo { get; set; }

        /// <summary>
        /// 付加属性
        /// </summary>
        [DataMember(Name = "cancel_info")]
        public HallCancelInfoDTO CancelInfo { get; set; }

        #endregion
        /// <summary>
        /// Earnest has no DataMember, so the formula in the trailing comment has to be applied by
        /// client code; with a receivable of 100 and other discounts of 20 it would hold 80.
        /// RefundEarnest below is likewise never serialized.
        /// </summary>
        public decimal Earnest { get; set; }//应收金额-其他优惠=订金

        /// <summary>
        /// 退订金额
        /// </summary>
        public decimal RefundEarnest { get; set; }
    }
}
