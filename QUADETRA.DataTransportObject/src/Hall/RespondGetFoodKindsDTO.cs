/*
 * Returns the goods attribute list under the list key. Each KindDTO gives an attribute's id, name,
 * display sort and display flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 获取商品属性
    /// </summary>
    [DataContract]
    public class RespondGetFoodKindsDTO
    {
        /// <summary>
        /// A new instance starts with an empty list, so kinds can be added without a null check.
        /// </summary>
        public RespondGetFoodKindsDTO()
        {
            List = new List<KindDTO>();
        }

        /// <summary>
        /// 商品属性列表
        /// </summary>
        [DataMember(Name = "list")]
        public List<KindDTO> List { get; set; }
    }

    /// <summary>
    /// Sort is kept as a string, so ordering by it as-is compares text rather than numbers.
    /// </summary>
    [DataContract]
    public class KindDTO
    {
        /// <summary>
        /// 商品属性ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 商品属性显示排序
        /// </summary>
        [DataMember(Name = "sort")]
        public string Sort { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        [DataMember(Name = "display_flg")]
        public bool DisplayFlg { get; set; }
    }
}
