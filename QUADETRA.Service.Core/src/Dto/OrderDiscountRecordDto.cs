/*
 * Data contract that carries one order's discount, held as text, with the time it was last
 * updated.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderDiscountRecordDto
    {
        [DataMember]public int Order_id { get; set; }
        /// <summary>
        /// Stored as a string, unlike the decimal Discount on OrderDto.
        /// </summary>
        [DataMember]public string Discount { get; set; }
        [DataMember]public DateTime Updated { get; set; }
    }
}
