/*
 * Links a reason to one order line through the order id, line id, type id, type-reason id and
 * staff id, with the reason as free text.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderGoodsReasonDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Order_goods_id { get; set; }
        [DataMember]
        public int Type_id { get; set; }
        [DataMember]
        public int Staff_id { get; set; }
        [DataMember]
        public int Type_reason_id { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
