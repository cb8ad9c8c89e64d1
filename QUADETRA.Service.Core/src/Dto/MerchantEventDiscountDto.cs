/*
 * Holds an event's discount settings: Goods_range, Even_range and Join_point as ints, a Value with
 * separate online and offline values, and a member-discount flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantEventDiscountDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int Event_id { get; set; }
         [DataMember]
         public int  Goods_range { get; set; }
         [DataMember]
         public int Even_range { get; set; }
         [DataMember]
         public int  Join_point { get; set; }
         /// <summary>
         /// The three values are independent floats; nothing here derives the online or offline
         /// value from Value.
         /// </summary>
         [DataMember]
         public float Value { get; set; }
         [DataMember]
         public float Online_value { get; set; }
         [DataMember]
         public float Offline_value { get; set; }
         [DataMember]
         public int Is_member_discount { get; set; }
    }
}
