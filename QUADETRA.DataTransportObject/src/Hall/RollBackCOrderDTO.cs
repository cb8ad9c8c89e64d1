using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 一级单头
    /// </summary>
    [DataContract]
    public class RollBackCOrderDTO
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [DataMember(Name = "sn")]
        public string Sn { get; set; }

        /// <summary>
        /// 计算机时间戳
        /// </summary>
        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        /// <summary>
        /// 最终价格
        /// </summary>
        [DataMember(Name = "final_price")]
        public string FinalPrice { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelected { get; set; }
    }
}
