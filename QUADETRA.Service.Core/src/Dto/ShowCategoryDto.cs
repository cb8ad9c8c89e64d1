/*
 * Data contract for one category row. Every member except Name is an int, so any member left unset
 * serializes as 0.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// 餐厅排号分类
    /// </summary>
    [DataContract]
    public class ShowCategoryDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Sort { get; set; }

        /// <summary>
        /// Display_flg is an int rather than a bool, and nothing here limits it to particular
        /// values.
        /// </summary>
        [DataMember]
        public int Display_flg { get; set; }

        [DataMember]
        public int Staff_id { get; set; }

        [DataMember]
        public int Cate_id { get; set; }

        [DataMember]
        public int Use_system { get; set; }
    }
}
