/*
 * Records one money movement on an order: server, payment type and id, a decimal amount, an action
 * string, and a Table plus Primary_id pair naming the row it concerns, with log text, cashier,
 * delete flag and refund count. Its members match OrderPriceRecordDto name for name and type for
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderPriceRecordBackDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Server_id { get; set; }
        [DataMember]
        public string Pay_type { get; set; }
        [DataMember]
        public int Payment_id { get; set; }
        [DataMember]
        public int Is_syn { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public string Table { get; set; }
        [DataMember]
        public int Primary_id { get; set; }
        [DataMember]
        public string Log { get; set; }
        [DataMember]
        public int Cashier_id { get; set; }
        [DataMember]
        public int Is_delete { get; set; }
        [DataMember]
        public int Refund_num { get; set; }
    }
}
