/*
 * Has the same eleven members with the same types as GoodsComponentTransactionAuditLogDto. Because
 * the contract name comes from the class name, a serializer expecting one type will not accept the
 * other's payload, so copying between them is a member-by-member assignment.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsComponentTransactionLogDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int C_order_goods_id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        /// <summary>
        /// Dish_kitchen_status is a plain int, so the contract puts no limit on which status values
        /// arrive.
        /// </summary>
        [DataMember]
        public int Dish_kitchen_status { get; set; }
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
        /// Update_time is an integer, not a DateTime, so it gets no date conversion during
        /// serialization.
        /// </summary>
        [DataMember]
        public int Update_time { get; set; }
        [DataMember]
        public int Kinds_id { get; set; }
    }
}
