using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 详细商品信息
    /// </summary>
    [DataContract]
    public class RollBackGoodsArrayDTO
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember(Name = "total")]
        public string Total { get; set; }
    }
}
