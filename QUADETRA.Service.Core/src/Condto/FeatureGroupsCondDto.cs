/*
 * Data contract deriving from PageCondDto for a permission group tied to a UserId, with a name, an
 * alias and a deleted flag.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class FeatureGroupsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// IsDel below is an int rather than a signed byte as in some sibling contracts, so any
        /// integer is accepted for it.
        /// </summary>
        [DataMember]
        public int UserId { get; set; }
        /// <summary>
        /// 权限组名
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 权限组别名
        /// </summary>
        [DataMember]
        public string Alias { get; set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        [DataMember]
        public int IsDel { get; set; }

    }
}
