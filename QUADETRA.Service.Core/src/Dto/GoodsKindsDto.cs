/*
 * Holds one kind of a goods item with its sub-code, price, number and attribute name, linked to
 * the item through Goods_id.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsKindsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public string Sub_code { get; set; }
        /// <summary>
        /// Price is a string here, unlike the decimal Price in GoodsLevelPriceDto, so it must be
        /// parsed before arithmetic and may be null or non-numeric.
        /// </summary>
        [DataMember]
        public string Price { get; set; }
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public string Attr_name { get; set; }
        [DataMember]
        public int Modified { get; set; }
        [DataMember]
        public string Member_price_type { get; set; }
    }
}
