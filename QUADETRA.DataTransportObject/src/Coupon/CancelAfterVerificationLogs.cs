/*
 * Carries a paged log query and the reply that answers it. The request filters by mobile and a
 * start/end range, nests a RequestPagingDTO, and names its fields through SerializerJosn
 * attributes. The reply pairs a PagingDTO with an "item" list, where each entry groups three JSON
 * objects: the voucher, the voucher order and the consumption record. Every scalar in the reply is
 * kept as a string, so callers parse the dates and counts themselves.
 */
using LorveZo.DataTransportObject.PagingModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.Coupon
{
    public class RequestCancelAfterVerificationLogsDTO
    {
        /// <summary>
        /// Unlike the other fields, this attribute gives no JSON name, only the flag.
        /// </summary>
        [SerializerJosn(true)]
        public RequestPagingDTO Paging { get; set; }
        [SerializerJosn("mobile", true)]
        public string Mobile { get; set; }
        [SerializerJosn("start", true)]
        public string Start { get; set; }
        [SerializerJosn("end", true)]
        public string End { get; set; }
    }
    [DataContract]
    public class RespondCancelAfterVerificationLogsDTO
    {
        [DataMember(Name="paging")]
        public PagingDTO Paging { get; set; }
        /// <summary>
        /// The JSON key is the singular "item" even though it holds the whole list; as an
        /// ObservableCollection it raises change notifications to anything bound to it.
        /// </summary>
        [DataMember(Name = "item")]
        public ObservableCollection<RespondCancelAfterVerificationLogsItemDTO> Items { get; set; }
    }
    [DataContract]
    public class RespondCancelAfterVerificationLogsItemDTO
    {
         [DataMember(Name = "CVoucher")]
        public RespondCancelAfterVerificationLogsCVoucherDTO CVoucher { get; set; }
        [DataMember(Name = "CVoucherOrder")]
        public RespondCancelAfterVerificationLogsCVoucherOrderDTO CVoucherOrder { get; set; }
        [DataMember(Name = "CVoucherOrderConsume")]
        public RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO CVoucherOrderConsume { get; set; }
    }
    [DataContract]
    public class RespondCancelAfterVerificationLogsCVoucherDTO
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }
        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }
    }
    [DataContract]
    public class RespondCancelAfterVerificationLogsCVoucherOrderDTO
    {
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }
        [DataMember(Name = "number")]
        public string Number { get; set; }
        [DataMember(Name = "created")]
        public string Created { get; set; }
        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }
    }
    [DataContract]
    public class RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO
    {
        /// <summary>
        /// The remaining balance arrives as text, so convert it before doing arithmetic.
        /// </summary>
        [DataMember(Name = "voucher_remaining")]
        public string VoucherRemaining { get; set; }
        [DataMember(Name = "created")]
        public string Created { get; set; }
    }
}
