/*
 * Data contract deriving from PageCondDto for a goods category with a name, two sort keys (Sort
 * and KitchenSort), a display flag and a deleted flag.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class GoodsCategoryCondDto : PageCondDto
    {
        /// <summary>
        /// DisplayFlg and IsDel are signed bytes while the sort keys are ints, and callers choose
        /// whether to order by Sort or by KitchenSort.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 顺序
        /// </summary>
        [DataMember]
        public int Sort { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        [DataMember]
        public SByte DisplayFlg { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        [DataMember]
        public SByte IsDel { get; set; }
        /// <summary>
        /// 厨房种类排序
        /// </summary>
        [DataMember]
        public int KitchenSort { get; set; }

    }
}
