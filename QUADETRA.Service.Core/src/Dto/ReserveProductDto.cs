/*
 * Holds one goods line under a Reservation_id as a serializable contract. It shares most members
 * with QueueReservesDto but adds Goods_type and Weight and has no Component.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReserveProductDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Reservation_id { set; get; }
        [DataMember]
        public int Goods_id { set; get; }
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
        /// <summary>
        /// Retail_number and Retail_price sit beside Number and Price; nothing here derives one
        /// pair from the other.
        /// </summary>
        [DataMember]
        public int Retail_number { set; get; }
        [DataMember]
        public decimal Retail_price { set; get; }
        [DataMember]
        public string Goods_type { set; get; }
        /// <summary>
        /// Weight is an int, so fractional weights cannot be held.
        /// </summary>
        [DataMember]
        public int Weight { set; get; }
    }
}
