/*
 * Describes a whole hall bill as the server returns it: header fields such as numbers, timestamps,
 * prices, party size, seat and staff, plus lists of payments and discounts and one cancellation
 * record. Amounts and times arrive as strings, and anti_action is the only integer field.
 * HallPayInfoDTO and HallDisCountInfoDTO are plain type/value pairs, and KcCOrderInfoDTO reuses
 * HallCancelInfoDTO for its own cancel_info.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 营业订单信息
    /// </summary>
    [DataContract]
    public class HallCOrderInfoDTO
    {
        #region DataMember
        [DataMember(Name = "no")]
        public string NO { get; set; }

        [DataMember(Name = "sn")]
        public string SN { get; set; }

        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }

        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        [DataMember(Name = "final_price")]
        public string FinalPrice { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        /// <summary>
        /// Binds the "persons" key; the property is spelled Presons and must be referenced that way
        /// in code.
        /// </summary>
        [DataMember(Name = "persons")]
        public string Presons { get; set; }

        [DataMember(Name = "staff")]
        public string Staff { get; set; }

        [DataMember(Name = "member_id")]
        public string MemberID { get; set; }

        [DataMember(Name = "order_from")]
        public string OrderFrom { get; set; }

        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        /// This cancel_reason is a separate wire field from CancelInfo.CancelReason, and nothing
        /// here keeps the two in step.
        /// </summary>
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        [DataMember(Name = "seat_id")]
        public string SeatID { get; set; }

        [DataMember(Name = "service_charge")]
        public string ServiceCharge { get; set; }

        [DataMember(Name = "anti_action")]
        public int AntiAction { get; set; }

        /// <summary>
        /// ObservableCollection raises change notifications when items are added or removed, so
        /// bound lists update. Replacing the whole collection raises nothing, because this class
        /// has no property-change notification.
        /// </summary>
        [DataMember(Name = "pay_info")]
        public ObservableCollection<HallPayInfoDTO> PayInfo { get; set; }

        [DataMember(Name = "discount_info")]
        public ObservableCollection<HallDisCountInfoDTO> DisCountInfo { get; set; }

        [DataMember(Name = "cancel_info")]
        public HallCancelInfoDTO CancelInfo { get; set; }
        #endregion
    }

    /// <summary>
    /// 收款明细
    /// </summary>
    [DataContract]
    public class HallPayInfoDTO
    {
        [DataMember(Name = "pay_type")]
        public string PayType { get; set; }

        /// <summary>
        /// HallDisCountInfoDTO uses the same "value" key, so payment and discount entries are told
        /// apart only by the list holding them and by pay_type versus discount_type.
        /// </summary>
        [DataMember(Name = "value")]
        public string PayValue { get; set; }
    }

    /// <summary>
    /// 优惠明细
    /// </summary>
    [DataContract]
    public class HallDisCountInfoDTO
    {
        [DataMember(Name = "discount_type")]
        public string DisCountType { get; set; }

        [DataMember(Name = "value")]
        public string DisCountValue { get; set; }
    }

    /// <summary>
    /// 撤销信息
    /// </summary>
    [DataContract]
    public class HallCancelInfoDTO
    {
        [DataMember(Name = "cancel_time")]
        public string CancelTime { get; set; }

        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        [DataMember(Name = "user")]
        public string User { get; set; }
    }
}
