using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块某认结算初始化界面接受数据数据传输对象
    /// </summary>
    [DataContract]
    public class RespondCheckOutInitWithMemberAdnSoOnDTO
    {
        /// <summary>
        /// 折扣信息
        /// </summary>
        [DataMember(Name = "discount")]
        public DiscountDTO DisCount { get; set; }
    }
}
