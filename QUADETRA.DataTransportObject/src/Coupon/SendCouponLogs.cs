/*
 * Carries a paged query for voucher send logs and its reply. The request filters by mobile, a
 * start/end range and an integer active value, nests a RequestPagingDTO, and names its fields
 * through SerializerJosn attributes. The reply's "item" list holds entries that pair a voucher
 * name with its order record, whose dates, counts and active state are all strings.
 */
using LorveZo.DataTransportObject.PagingModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Coupon
{

    public class RequestSendCouponLogsDTO
    {
        /// <summary>
        /// No JSON name is given here, unlike the other request fields.
        /// </summary>
        [SerializerJosn(true)]
        public RequestPagingDTO Paging { get; set; }
        [SerializerJosn("mobile", true)]
        public string Mobile { get; set; }
        [SerializerJosn("start", true)]
        public string Start { get; set; }
        [SerializerJosn("end", true)]
        public string End { get; set; }
        /// <summary>
        /// Sent as an int here, while the reply reports active as a string plus a readable
        /// active_label.
        /// </summary>
        [SerializerJosn("active", true)]
        public int Active { get; set; }
    }
     [DataContract]
    public class RespondSendCouponLogsDTO
    {
        [DataMember(Name="paging")]
        public PagingDTO Paging { get; set; }
        [DataMember(Name = "item")]
        public ObservableCollection<RespondSendCouponLogsItemDTO> Items { get; set; }
    }
    [DataContract]
    public class RespondSendCouponLogsItemDTO
    {
         [DataMember(Name = "CVoucher")]
        public RespondSendCouponLogsCVoucherDTO CVoucher { get; set; }
        [DataMember(Name = "CVoucherOrder")]
        public RespondSendCouponLogsCVoucherOrderDTO CVoucherOrder { get; set; }
    }
    [DataContract]
    public class RespondSendCouponLogsCVoucherDTO
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
    [DataContract]
    public class RespondSendCouponLogsCVoucherOrderDTO
    {
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }
        [DataMember(Name = "number")]
        public string Number { get; set; }
        [DataMember(Name = "remaining")]
        public string Remaining { get; set; }
        [DataMember(Name = "active")]
        public string Active { get; set; }
        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }
        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }
        [DataMember(Name = "created")]
        public string Created { get; set; }
        /// <summary>
        /// Display text paired with the raw Active value above.
        /// </summary>
        [DataMember(Name = "active_label")]
        public string ActiveLabel { get; set; }
    }
}
