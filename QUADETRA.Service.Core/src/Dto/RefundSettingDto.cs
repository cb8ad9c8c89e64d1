/*
 * Pairs an Operation_type, Order_type and Processing_type triple with a Refund_type and a decimal
 * Value, using the same three string keys as RefundRecordsDto.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class RefundSettingDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public string Operation_type { set; get; }
        [DataMember]
        public string Order_type { set; get; }
        [DataMember]
        public string Processing_type { set; get; }
        [DataMember]
        public string Refund_type { set; get; }
        [DataMember]
        public decimal Value { set; get; }
    }
}
