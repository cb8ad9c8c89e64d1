/*
 * Links a goods item, a kind and a level to a decimal price. Each of the three ids becomes 0 when
 * incoming data omits it.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsLevelPriceDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public int Kind_id { get; set; }
        [DataMember]
        public int Level_id { get; set; }
        [DataMember]
        public decimal Price { get; set; }
    }
}
