/*
 * Names one payment type for a merchant's User_id, with Active, Is_del and Allow_recharge flags
 * held as ints.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantPayTypesDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int User_id { get; set; }
         [DataMember]
         public string Name { get; set; }
         [DataMember]
         public int Active { get; set; }
         [DataMember]
         public int  Is_del { get; set; }
         /// <summary>
         /// An int, so this class does not limit it to 0 or 1.
         /// </summary>
         [DataMember]
         public int Allow_recharge { get; set; }
    }
}
