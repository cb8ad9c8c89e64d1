/*
 * Stores one payment record with its device, platform, Vcode, status, fee, request and response
 * text, and a query counter. Total_fee and Status are strings, so the fee must be parsed before
 * any arithmetic. Created and Updated are ints, and Action is an int here but a string on
 * OrderPriceRecordDto.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PaymentRecordDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Cashier_id { get; set; }
        [DataMember]
        public string Device_sid { get; set; }
        [DataMember]
        public string Platform { get; set; }
        [DataMember]
        public int Platform_id { get; set; }
        [DataMember]
        public string Vcode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Total_fee { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public int Updated { get; set; }
        [DataMember]
        public string Request { get; set; }
        [DataMember]
        public string Response { get; set; }
        [DataMember]
        public string Payment { get; set; }
        [DataMember]
        public int Query_times { get; set; }
        [DataMember]
        public int Action { get; set; }
    }
}
