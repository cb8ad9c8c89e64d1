using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// Records a kitchen status change for an order's goods line, with component flags, kind id,
    /// remark and an integer update time.
    /// </summary>
    [DataContract]
    public class KitchenStatusRecordDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Dish_kitchen_status { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Has_component { get; set; }
        [DataMember]
        public int Is_component { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public int Kinds_id { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// C_order_goods_id is a string, unlike the int of the same name in
        /// GoodsComponentTransactionLogDto, so values such as "12" must be parsed when moved
        /// across.
        /// </summary>
        [DataMember]
        public string C_order_goods_id { get; set; }
        [DataMember]
        public int Update_time { get; set; }
    }
}
