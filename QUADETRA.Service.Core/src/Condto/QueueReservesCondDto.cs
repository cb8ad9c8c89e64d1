/*
 * Holds a reserve line for a queue item: item, goods, kinds and event ids, price and number,
 * retail price and number, order id, mark, component text and sbyte flags.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueueReservesCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int CQueueItemId { get; set; }

        [DataMember]
        public int GoodsId { get; set; }

        /// <summary>
        /// Price and RetailPrice are decimal for exact base-10 values, while Number and
        /// RetailNumber are whole ints.
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Mark { get; set; }

        [DataMember]
        public int KindsId { get; set; }

        [DataMember]
        public int EventId { get; set; }

        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public sbyte IsHuacai { get; set; }

        [DataMember]
        public sbyte IsGive { get; set; }

        [DataMember]
        public sbyte IsDelete { get; set; }

        [DataMember]
        public int RetailNumber { get; set; }

        [DataMember]
        public decimal RetailPrice { get; set; }

        [DataMember]
        public string Component { get; set; }
        
        #endregion
    }
}
