/*
 * Describes one merchant event owned by a User_id, with its Type_id, Status, Is_del flag, name and
 * explanation. The other event DTOs in this namespace carry an Event_id field.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantEventsDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int User_id { get; set; }
         /// <summary>
         /// Start and End are ints here, while the cash-coupon DTO keeps its Start and End as
         /// DateTime.
         /// </summary>
         [DataMember]
         public int Start { get; set; }
         [DataMember]
         public int End { get; set; }
         [DataMember]
         public int  Type_id { get; set; }
         [DataMember]
         public string  Status { get; set; }
         [DataMember]
         public int  Is_del { get; set; }
         [DataMember]
         public int Created { get; set; }
         [DataMember]
         public int Updated { get; set; }
         [DataMember]
         public string Name { get; set; }
         [DataMember]
         public string Explanation { get; set; }
    }
}
