/*
 * Links a level to a category with a float Rebate; float cannot represent values like 0.1 exactly.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class LevelCategoryDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Level_id { get; set; }
        [DataMember]
        public int Cate_id { get; set; }
        [DataMember]
        public float Rebate { get; set; }
    }
}
