using LorveZo.Tool.Common;

namespace WpfClient.Moudlues.OrderManagement.Model
{
    /// <summary>
    /// 欠账实体
    /// </summary>
    public class OrderDebtModel
    {
        /// <summary>
        /// Created is formatted as text by the query, and the amounts are kept as strings exactly
        /// as read.
        /// </summary>
        [DataField("id")]
        public int Id { get; set; }

        /// <summary>
        /// 订单Id
        /// </summary>
        [DataField("order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// 欠账单创建时间
        /// </summary>
        [DataField("created")]
        public string DebtTime { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [DataField("sn")]
        public string OrderSN { get; set; }

        /// <summary>
        /// 欠账人
        /// </summary>
        [DataField("name")]
        public string DebtName { get; set; }

        /// <summary>
        /// 欠账金额
        /// </summary>
        [DataField("price")]
        public string DebtPrice { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [DataField("mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataField("oper_name")]
        public string OperName { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        [DataField("pay_type")]
        public string PayType { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        [DataField("service_charge")]
        public string ServiceCharge { get; set; }
    }
}
