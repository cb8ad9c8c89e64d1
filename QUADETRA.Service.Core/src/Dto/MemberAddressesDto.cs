/*
 * Holds one delivery address of a member, with contact name, mobile, region parts, address line
 * and sex. Only [DataMember] properties are serialized, and omitted strings arrive as null.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class MemberAddressesDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Province { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string District { get; set; }
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// Is_default is an int flag, and nothing here keeps a member to a single default address.
        /// </summary>
        [DataMember]
        public int Is_default { get; set; }
        [DataMember]
        public string Sex { get; set; }
    }
}
