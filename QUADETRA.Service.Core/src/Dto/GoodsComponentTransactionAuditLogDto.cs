/*
 * Carries one goods-component transaction audit row as a data contract for DataContractSerializer.
 * Only the [DataMember] properties are serialized, under their own names and in alphabetical
 * rather than declaration order, so renaming a property changes the wire format.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsComponentTransactionAuditLogDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int C_order_goods_id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Dish_kitchen_status { get; set; }
        /// <summary>
        /// Flag-like members such as Is_chuancai and Is_choose are int, not bool, so any integer is
        /// accepted, and an omitted member reads as 0.
        /// </summary>
        [DataMember]
        public int Is_chuancai { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public int Is_choose { get; set; }
        [DataMember]
        public int Choose_id { get; set; }
        [DataMember]
        public int Goods_num { get; set; }
        /// <summary>
        /// Update_time is an int, unlike the DateTime Created fields elsewhere in this namespace,
        /// so callers convert it themselves.
        /// </summary>
        [DataMember]
        public int Update_time { get; set; }
        [DataMember]
        public int Kinds_id { get; set; }
    }
}
