/*
 * Carries a single Subject string, marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class WeiXinRechargeCondDto
    {
		[DataMember]
		public string Subject { get; set; }
    }
}
