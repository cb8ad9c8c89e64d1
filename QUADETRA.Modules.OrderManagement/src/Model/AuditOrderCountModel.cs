using LorveZo.Tool.Common;

namespace WpfClient.Moudlues.OrderManagement.Model
{
    /// <summary>
    /// 审核订单数量实体
    /// </summary>
    public class AuditOrderCountModel
    {
        /// <summary>
        /// 大厅审核订单数量
        /// </summary>
        [DataField("hall_order")]
        public int HallOrder { get; set; }

        /// <summary>
        /// Eleme(饿了么)审核订单数量
        /// </summary>
        [DataField("eleme_order")]
        public int ElemeOrder { get; set; }

        /// <summary>
        /// 美团审核订单数量
        /// </summary>
        [DataField("meida_order")]
        public int MeidaOrder { get; set; }

        /// <summary>
        /// 百度审核订单数量
        /// </summary>
        [DataField("baidu_order")]
        public int BaiduOrder { get; set; }

        /// <summary>
        /// 外卖自营审核订单数量
        /// </summary>
        [DataField("takeaway_order")]
        public int TakeawayOrder { get; set; }

        /// <summary>
        /// 小吃(快餐)审核订单数量
        /// </summary>
        [DataField("snack_order")]
        public int SnackOrder { get; set; }

        /// <summary>
        /// 异常订单数量
        /// </summary>
        [DataField("error_deal")]
        public int ErrorDeal { get; set; }
    }
}
