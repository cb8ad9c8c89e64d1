/*
 * Holds one price record of an order, with the amount as a decimal Value and its creation stamp as
 * a plain int. Every member matches OrderPriceRecordBackDto in both name and type.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderPriceRecordDto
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
        /// <summary>
        /// Table and Primary_id together point at one row: a string table name plus an int key.
        /// </summary>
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
