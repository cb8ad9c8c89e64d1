/*
 * Data contract deriving from PageCondDto for a permission entry with a parent id, a name and an
 * alias; entries can form a tree through Pid.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class FeaturesCondDto : PageCondDto
    {
        /// <summary>
        /// When Pid is omitted it deserializes as 0, and the class itself does not define which
        /// value marks a root.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 父id
        /// </summary>
        [DataMember]
        public int Pid { get; set; }
        /// <summary>
        /// 权限名
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 权限别名
        /// </summary>
        [DataMember]
        public string Alias { get; set; }

    }
}
