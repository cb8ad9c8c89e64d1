/*
 * Pairs an int Code with a Reason text, plus both a Reason_type_id and a Reason_type string, for
 * one User_id, as a plain serializable contract.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReasonDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int User_id { set; get; }
        [DataMember]
        public int Reason_type_id { set; get; }
        [DataMember]
        public int Code { set; get; }
        [DataMember]
        public string Reason { set; get; }
        [DataMember]
        public string Reason_type { set; get; }
    }
}
