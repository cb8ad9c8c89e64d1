/*
 * Holds Goods_id, Goods_num, Kinds_id, Dish_kitchen_status and the Is_chuancai, Is_choose,
 * Choose_id and Is_huacai values for one entry keyed by C_Reserve_product_id, with an int
 * Update_time.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReserveProductComponentLogDto
    {
        [DataMember]
        public int Id { set; get; }
        /// <summary>
        /// The serialized member name follows the property spelling exactly, so the capital R in
        /// C_Reserve_product_id differs from the lower-case form used by the other C_ keys.
        /// </summary>
        [DataMember]
        public int C_Reserve_product_id { set; get; }
        [DataMember]
        public int Goods_id { set; get; }
        [DataMember]
        public int Dish_kitchen_status { set; get; }
        [DataMember]
        public int Goods_num { set; get; }
        [DataMember]
        public int Is_chuancai { set; get; }
        [DataMember]
        public int Kinds_id { set; get; }
        [DataMember]
        public int Is_choose { set; get; }
        [DataMember]
        public int Choose_id { set; get; }
        [DataMember]
        public int Is_huacai { set; get; }
        [DataMember]
        public int Update_time { set; get; }
    }
}
