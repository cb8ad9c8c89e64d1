using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 多菜组成单菜的列表
    /// </summary>
    [DataContract]
    public class OrderGoodDetailInfoDTO : HistoryGoodDetailInfoDTO
    {
        /// <summary>
        /// 商品数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public int Count { get; set; }

        /// <summary>
        /// 初始数量
        /// </summary>
        [DataMember(Name = "init_num")]
        public int InitCount { get; set; }
    }
}
