using System;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// Price or payment log entry. The class has a DataContract attribute, like its neighbours.
    /// </summary>
    [DataContract]
    public class OrderPriceRecord
    {
        /// <summary>
        /// 自增
        /// </summary>	
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 服务器订单ID
        /// </summary>	
        [DataMember(Name = "order_id")]
        public int OrderId { get; set; }

        /// <summary>
        /// 服务器服务点ID
        /// </summary>	
        [DataMember(Name = "server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// 结账方式
        /// </summary>	
        [DataMember(Name = "pay_type")]
        public string PayType { get; set; }

        /// <summary>
        /// 支付方式ID(针对现金，银联，微信支付)
        /// </summary>	
        [DataMember(Name = "payment_id")]
        public int PaymentId { get; set; }

        /// <summary>
        /// 0为同步  1未同步 2退菜冲单未同步
        /// </summary>	
        [DataMember(Name = "is_syn")]
        public byte IsSyn { get; set; }

        /// <summary>
        /// 优惠或是结账金额
        /// </summary>	
        [DataMember(Name = "value")]
        public decimal Value { get; set; }

        /// <summary>
        /// 操作
        /// </summary>	
        [DataMember(Name = "action")]
        public string Action { get; set; }

        /// <summary>
        /// 操作时间 
        /// </summary>	
        [DataMember(Name = "created")]
        public int Created { get; set; }

        /// <summary>
        /// 表明记录哪个表的数据
        /// </summary>	
        [DataMember(Name = "table")]
        public string Table { get; set; }

        /// <summary>
        /// 待优惠，待结账的整单，会员实体卡，会员虚拟卡，外卖，酒水套餐和套餐的ID
        /// </summary>	
        [DataMember(Name = "primary_id")]
        public int PrimaryId { get; set; }

        /// <summary>
        /// 优惠或者结账说明
        /// </summary>	
        [DataMember(Name = "log")]
        public string Log { get; set; }

        /// <summary>
        /// 收银员ID
        /// </summary>	
        [DataMember(Name = "cashier_id")]
        public int CashierId { get; set; }

        /// <summary>
        /// 数据是否删除 1删除0未删除
        /// </summary>	
        [DataMember(Name = "is_delete")]
        public byte IsDelete { get; set; }

        /// <summary>
        /// 退款的次数
        /// </summary>	
        [DataMember(Name = "refund_num")]
        public int RefundNum { get; set; }
    }
}
