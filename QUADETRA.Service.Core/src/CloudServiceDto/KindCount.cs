/*
 * Data contract named "0" that holds a single kind_counts value as text.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.CloudServiceDto
{
   [DataContractAttribute(Name="0")]
    public class KindCount
     {
         [DataMemberAttribute]
        public string kind_counts { get; set; }
    }
}
