/*
 * Pairs an order id with a string code; if incoming data omits them, Code is null and Order_id is
 * 0.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsWeimodCodeDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public string Code { get; set; }
    }
}
