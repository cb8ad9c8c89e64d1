/*
 * Data contract for a goods category with a name and integer Display_flg and Is_del flags. It
 * carries two independent orderings, Sort and Kitchen_sort, so changing one leaves the other
 * untouched.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_goods_category表
    /// </summary> 
    [DataContract]
    public class GoodsCategoryDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Sort { get; set; }

        [DataMember]
        public int Display_flg { get; set; }

        [DataMember]
        public int Is_del { get; set; }

        [DataMember]
        public int Kitchen_sort { get; set; }
    }
}
