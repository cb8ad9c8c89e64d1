/*
 * Holds one goods line keyed by C_queue_item_id as a plain serializable contract. Apart from that
 * key and Component, its members match ReserveProductDto by name and type, so a change to one
 * class is not carried to the other.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueueReservesDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int C_queue_item_id { set; get; }
        [DataMember]
        public int Goods_id { set; get; }
        /// <summary>
        /// Price and Retail_price are decimal, so base-10 amounts such as 0.10 round-trip exactly.
        /// </summary>
        [DataMember]
        public decimal Price { set; get; }
        [DataMember]
        public int Number { set; get; }
        [DataMember]
        public string Mark { set; get; }
        [DataMember]
        public int Kinds_id { set; get; }
        [DataMember]
        public int Event_id { set; get; }
        [DataMember]
        public int Order_id { set; get; }
        [DataMember]
        public int Is_huacai { set; get; }
        [DataMember]
        public int Is_give { set; get; }
        [DataMember]
        public int Is_delete { set; get; }
        [DataMember]
        public int Retail_number { set; get; }
        [DataMember]
        public decimal Retail_price { set; get; }
        [DataMember]
        public string Component { set; get; }
    }
}
