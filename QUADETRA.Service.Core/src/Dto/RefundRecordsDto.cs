/*
 * Holds one refund record as a serializable contract: Platform and Payment_type, Money,
 * Cancel_person_id and Refund_person_id, account name, number, mobile and mark, a Refund_reason,
 * and the same Processing_type, Operation_type and Order_type strings that RefundSettingDto
 * carries.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class RefundRecordsDto
    {
         [DataMember]
        public int Id { set; get; }
         [DataMember]
        public int User_id { set; get; }
         [DataMember]
        public string Platform { set; get; }
         [DataMember]
        public int Platform_id { set; get; }
         [DataMember]
        public string Payment_type { set; get; }
         /// <summary>
         /// Money and Refund_proportion are both decimal and are set independently; no member here
         /// is computed from another, so keeping them consistent is up to whoever fills the object.
         /// </summary>
         [DataMember]
        public decimal Money { set; get; }
         [DataMember]
        public int Cancel_person_id { set; get; }
         [DataMember]
        public int Refund_person_id { set; get; }
         [DataMember]
        public int Active { set; get; }
         [DataMember]
        public string Account_number { set; get; }
         [DataMember]
        public string Account_name { set; get; }
         [DataMember]
        public string Account_mobile { set; get; }
         [DataMember]
        public string Account_mark { set; get; }
         [DataMember]
        public string Refund_reason { set; get; }
         [DataMember]
        public string Processing_type { set; get; }
         [DataMember]
        public decimal Refund_proportion { set; get; }
         [DataMember]
        public string Operation_type { set; get; }
         [DataMember]
        public string Order_type { set; get; }
         [DataMember]
        public int Created { set; get; }
         [DataMember]
        public int Updated { set; get; }
    }
}
