/*
 * Per-event settings keyed by Event_id: a Store_type string, an integer Outtime and a
 * member-discount flag held as an int.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantEventSeckillSettingsDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int Event_id { get; set; }
         [DataMember]
         public string Store_type { get; set; }
         [DataMember]
         public int  Outtime { get; set; }
         [DataMember]
         public int Is_member_discount { get; set; }
    }
}
