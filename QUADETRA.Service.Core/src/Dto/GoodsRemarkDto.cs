/*
 * Holds a remark for a goods item along with its group. Group_name is sent next to Group_id, so
 * the two can disagree if only one is updated.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsRemarkDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Mark { get; set; }
        [DataMember]
        public int Group_id { get; set; }
        [DataMember]
        public string Group_name { get; set; }
        [DataMember]
        public int Remark_id { get; set; }
    }
}
