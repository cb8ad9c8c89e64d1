/*
 * Holds client-side state for the order-cancel flow: a tab index, whether member card data exists,
 * and the cancel text.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// This class has no DataContract, so a data contract serializer would normally take every
    /// public property; IgnoreDataMember on all three leaves nothing to serialize.
    /// </summary>
    public class RespondOrderInfoCancelReasonDTO
    {
        /// <summary>
        /// 用于点击撤销按钮后的选项卡索引标识
        /// </summary>
        [IgnoreDataMember]
        public int TabIndex { get; set; }

        /// <summary>
        /// 是否存在会员卡信息
        /// </summary>
        [IgnoreDataMember]
        public bool HasVip { get; set; }

        /// <summary>
        /// 订单撤销的流水ID（用于语音提示之用）
        /// </summary>
        [IgnoreDataMember]
        public string CancelOrderText { get; set; }
    }
}
