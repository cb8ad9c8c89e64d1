/*
 * Pairs a unit Name with the Merchant_id it belongs to, plus its own Id, as a data contract.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MerchantUnitDto
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public int Merchant_id { get; set; }
         [DataMember]
         public string Name { get; set; }
    }
}
