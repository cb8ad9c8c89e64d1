/*
 * Holds a named remark setting. Created is an int here, not a DateTime as in GoodsDto, so the
 * serializer does no date conversion on it.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsRemarkSetingDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Mark { get; set; }
        [DataMember]
        public int Created { get; set; }
    }
}
