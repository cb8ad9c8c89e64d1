using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 退单信息列表DTO
    /// </summary>
    [DataContract]
    public class RespondRefundOrderDTO
    {
        /// <summary>
        /// 分页对象
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }

        /// <summary>
        /// 执行状态集合
        /// </summary>
        [DataMember(Name = "list")]
        public ObservableCollection<RespondRefundOrderItemDTO> OrderItems { get; set; }
    }



    /// <summary>
    /// 退单列表执行状态DTO
    /// </summary>
    [DataContract]
    public class RespondRefundOrderItemDTO
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [DataMember(Name = "id")]
        public string OrderID { get; set; }

        /// <summary>
        /// 订单序列号
        /// </summary>
        [DataMember(Name = "sn")]
        public string OrderSN { get; set; }

        /// <summary>
        /// 订金
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        /// <summary>
        /// 退款价格
        /// </summary>
        [DataMember(Name = "refund_price")]
        public string Refund_Price { get; set; }

        /// <summary>
        /// 退款类型  没有退款就是  退单  退款就是  全退、部分退
        /// </summary>
        [DataMember(Name = "refund_type")]
        public string Refund_Type { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [DataMember(Name = "order_type")]
        public string  OrderType { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "operator")]
        public string OperatorPerson { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember(Name = "created_datetime")]
        public string CreateDate { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [IgnoreDataMember]
        public int Xh { get; set; }
    }

    /// <summary>
    /// 退单详情DTO
    /// </summary>
    [DataContract]
    public class RespondRefundOrderInfoDTO
    {
        /// <summary>
        /// 订单状态
        /// </summary>
        [DataMember(Name = "active")]
        public string Active { get; set; }

        /// <summary>
        /// 订金
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        /// <summary>
        ///订单价格
        /// </summary>
        [DataMember(Name = "order_price")]
        public string OrderPrice { get; set; }

        /// <summary>
        /// 退款价格
        /// </summary>
        [DataMember(Name = "refund_price")]
        public string RefundPrice { get; set; }

        /// <summary>
        /// 退款类型
        /// </summary>
        [DataMember(Name = "refund_type")]
        public string Refund_Type { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        [DataMember(Name = "operation_type")]
        public string OperationType { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [DataMember(Name = "order_type")]
        public string OrderType { get; set; }

        /// <summary>
        /// 处理方式
        /// </summary>
        [DataMember(Name = "processing_type")]
        public string ProcessingType { get; set; }

        /// <summary>
        /// 退单类型
        /// </summary>
        [DataMember(Name = "refund_order_type")]
        public string RefundOrderType { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "operator")]
        public string OperatorPerson { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember(Name = "created")]
        public string CreateDate { get; set; }

        /// <summary>
        /// 退单比例
        /// </summary>
        [DataMember(Name = "refund_proportion")]
        public string RefundProportion { get; set; }

        /// <summary>
        /// 退单原因
        /// </summary>
        [DataMember(Name = "refund_reason")]
        public string RefundReason { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [DataMember(Name = "sid")]
        public string MemberCard { get; set; }

        /// <summary>
        /// 订单序列号
        /// </summary>
        [DataMember(Name = "sn")]
        public string OrderSn { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember(Name = "name")]
        public string MemberName { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        [DataMember(Name = "from")]
        public string OrderForm { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

    }
}
