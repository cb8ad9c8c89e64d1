/*
 * Holds a reason entry for a user: a numeric code and reason text, with the reason type given both
 * as an int id and as a string.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ReasonCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public int ReasonTypeId { get; set; }

        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string ReasonType { get; set; }
        
        #endregion
    }
}
