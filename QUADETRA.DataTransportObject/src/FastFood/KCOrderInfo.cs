using LorveZo.Service.Core.Dto;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.DataTransportObject.FastFood
{
    /// <summary>
    /// 快餐口袋信息
    /// </summary>
    public class KCOrderInfo
    {
        /// <summary>
        /// 口袋信息转实体数据
        /// </summary>
        public RespondGetHistoryGoodDTO RespondGetHistoryGoodInfo { get; set; }

        /// <summary>
        /// 快餐页面数据编辑区域
        /// </summary>
        public SnacksDto SnacksInfo { get; set; }

        /// <summary>
        /// 订单数据详情
        /// </summary>
        public OrderDto OrderInfo { get; set; }
    }
}
