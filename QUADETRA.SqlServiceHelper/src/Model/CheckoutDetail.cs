using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{

    /// <summary>
    /// Bill breakdown mapped from data columns through DataField; every amount is a double, unlike
    /// the decimal fields in CheckoutDatas.
    /// </summary>
    public class CheckoutDetail
    {

        /// <summary>
        /// 座位、包间、餐台、服务、服务折扣
        /// </summary>
        [DataField("total_price")]
        public double total_price { set; get; }


        /// <summary>
        /// 座位、包间、餐台、服务、小吃费、外卖费
        /// </summary>
        [DataField("fuck_price")]
        public double fuck_price { set; get; }

        /// <summary>
        /// 打折
        /// </summary>
        [DataField("discount")]
        public double discount { set; get; }


        /// <summary>
        /// 免单
        /// </summary>
        [DataField("member_discount")]
        public double member_discount { set; get; }

        /// <summary>
        /// 赠送
        /// </summary>
        [DataField("give_discount")]
        public double give_discount { set; get; }

        /// <summary>
        /// 充值
        /// </summary>
        [DataField("recharge_discount")]
        public double recharge_discount { set; get; }

        /// <summary>
        /// 积分
        /// </summary>
        [DataField("point_discount")]
        public double point_discount { set; get; }

        /// <summary>
        /// 线上会员卡
        /// </summary>
        [DataField("voucher_discount")]
        public double voucher_discount { set; get; }

        /// <summary>
        /// 特价
        /// </summary>
        [DataField("feature_discount")]
        public double feature_discount { set; get; }

        /// <summary>
        /// 其他
        /// </summary>
        [DataField("other_discount")]
        public double other_discount { set; get; }

        /// <summary>
        /// 优惠折扣可勾兑
        /// </summary>
        [DataField("action_discount")]
        public double action_discount { set; get; }

        /// <summary>
        /// 抵用券
        /// </summary>
        [DataField("cash_coupon")]
        public double cash_coupon { set; get; }
    }
}
