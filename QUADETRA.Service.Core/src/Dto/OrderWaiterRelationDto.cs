/*
 * Flattens one operation on an order line into a single record: order, line and goods ids, goods
 * name and unit, unit price, total, quantity, an operation type code, worker number, time, note,
 * seat and staff names. Unlike the snake_case contracts beside it, its members use PascalCase, and
 * those names are serialized unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderWaiterRelationDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int COrderGoodsId { get; set; }
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int GoodsId { get; set; }
        [DataMember]
        public String GoodsName { get; set; }
        [DataMember]
        public Decimal GoodsPrice { get; set; }
        [DataMember]
        public Decimal TotalPrice { get; set; }
        [DataMember]
        public Decimal OperNum { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public int OperType { get; set; }
        [DataMember]
        public String Worker_num { get; set; }
        [DataMember]
        public DateTime OperTime { get; set; }
        [DataMember]
        public String Mark { get; set; }
        [DataMember]
        public String SeatName { get; set; }
        [DataMember]
        public String StuffName { get; set; }
    }
}
