/*
 * Describes one privilege of a client: a string Id, category id and name, a Discount held as a
 * string, a Name, an Is_open flag and Enabed_edit. Discount must be parsed before it can be used
 * as a number.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrivilegeDto
    {
        [DataMember]
        public int Client_id { get; set; }
        [DataMember]
        public string Category_id { get; set; }
        [DataMember]
        public string Discount { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Category_name { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public int Is_open { get; set; }
        [DataMember]
        public int Enabed_edit { get; set; }
    }
}
