using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// Unlike OrderBackDto, several members here are nullable (Member_id, Real_price, Check_time,
    /// Cash_coupon, Give_discount, Change_price, Receivable_price). Sn, Main_order and Vcode are
    /// longs here but strings there, so mapping between the two needs conversions and null
    /// handling.
    /// </summary>
    [DataContract]
    public class OrderDto
    {

        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 服务器订单id  
        /// </summary>
        [DataMember]
        public int Server_id { get; set; }

        /// <summary>
        /// 会员号id，如果没有，则会员折扣为0,记录会员ID，以便更新会员消费记录
        /// </summary>
        [DataMember]
        public int? Member_id { get; set; }

        /// <summary>
        /// 免单权限商户和会员             
        ///  0不免单    1商户免单    2会员免单
        /// </summary>
        [DataMember]
        public int Rebate { get; set; }

        /// <summary>
        /// 优惠券id串，使用||分开
        /// </summary>
        [DataMember]
        public string Coupon { get; set; }

        /// <summary>
        /// 创建时间 
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }

        /// <summary>
        /// 最新时间
        /// </summary>
        [DataMember]
        public DateTime Updated { get; set; }

        /// <summary>
        ///    总价
        /// </summary>
        [DataMember]
        public decimal Total_price { get; set; }

        /// <summary>
        ///  折扣少收金额
        /// </summary>
        [DataMember]
        public decimal Discount { get; set; }

        /// <summary>
        /// 折&费用后实收
        /// </summary>
        [DataMember]
        public decimal? Real_price { get; set; }

        /// <summary>
        /// 最终实收
        /// </summary>
        [DataMember]
        public decimal Final_price { get; set; }

        /// <summary>
        /// 已完成     0-未完成  1-已完成
        /// </summary>
        [DataMember]
        public int Is_done { get; set; }

        /// <summary>
        /// 是否作废   0-正常  1-作废
        /// </summary>
        [DataMember]
        public int Is_cancel { get; set; }

        /// <summary>
        /// 结算时间
        /// </summary>
        [DataMember]
        public DateTime? Check_time { get; set; }

        /// <summary>
        /// 歉下单操作人
        /// </summary>
        [DataMember]
        public string Check_name { get; set; }

        /// <summary>
        /// 订单验证码
        /// </summary>
        [DataMember]
        public long Vcode { get; set; }

        /// <summary>
        ///      是否为空    0 有 1 没有
        /// </summary>
        [DataMember]
        public int Is_syn { get; set; }

        /// <summary>
        /// 券折扣金额
        /// </summary>
        [DataMember]
        public decimal? Cash_coupon { get; set; }

        /// <summary>
        ///  会员折扣
        /// </summary>
        [DataMember]
        public decimal Member_discount { get; set; }

        /// <summary>
        /// 人工优惠
        /// </summary>
        [DataMember]
        public decimal? Give_discount { get; set; }

        /// <summary>
        /// 微信优惠
        /// </summary>
        [DataMember]
        public decimal Recharge_discount { get; set; }

        /// <summary>
        /// 积分优惠
        /// </summary>
        [DataMember]
        public decimal Point_discount { get; set; }

        /// <summary>
        ///   代金券折扣
        /// </summary>
        [DataMember]
        public decimal Voucher_discount { get; set; }

        /// <summary>
        ///   其它折扣
        /// </summary>
        [DataMember]
        public decimal Other_discount { get; set; }

        /// <summary>
        ///  服务员工id
        /// </summary>
        [DataMember]
        public int Staff_id { get; set; }

        /// <summary>
        ///  反结账
        /// </summary>
        [DataMember]
        public int Anti_action { get; set; }

        /// <summary>
        ///   备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        ///    结算方式id
        /// </summary>
        [DataMember]
        public string Check_type { get; set; }

        /// <summary>
        /// 特色优惠
        /// </summary>
        [DataMember]
        public decimal Feature_discount { get; set; }

        /// <summary>
        ///      和其它优惠组合
        /// </summary>
        [DataMember]
        public string Privilege_beans { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [DataMember]
        public long Sn { get; set; }

        /// <summary>
        /// 主单
        /// </summary>
        [DataMember]
        public long Main_order { get; set; }

        /// <summary>
        ///      退货单      0 退货 1 没退
        /// </summary>
        [DataMember]
        public int Is_refund { get; set; }

        /// <summary>
        /// 结算人数
        /// </summary>
        [DataMember]
        public int Persons { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        [DataMember]
        public decimal Action_discount { get; set; }

        /// <summary>
        /// 支付宝
        /// </summary>
        [DataMember]
        public decimal Bank { get; set; }

        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember]
        public decimal Card { get; set; }

        /// <summary>
        /// 现金支付
        /// </summary>
        [DataMember]
        public decimal Cash { get; set; }

        /// <summary>
        /// 代支付，由会员支付，默认为0
        /// </summary>
        [DataMember]
        public decimal Invoice { get; set; }

        /// <summary>
        /// 订单提交上次时间
        /// </summary>
        [DataMember]
        public long Upload_time { get; set; }

        /// <summary>
        /// 结算企业对账记录id
        /// </summary>
        [DataMember]
        public int History_id { get; set; }

        /// <summary>
        /// 抹零金额
        /// </summary>
        [DataMember]
        public decimal Round_price { get; set; }

        /// <summary>
        /// 收银员id
        /// </summary>
        [DataMember]
        public int Cashier_id { get; set; }


        /// <summary>
        /// 换桌后重新开台
        /// </summary>
        [DataMember]
        public int Exchange_id { get; set; }

        /// <summary>
        /// 特殊类型
        /// </summary>
        [DataMember]
        public int Spec_type { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [DataMember]
        public string Order_type { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Mark { get; set; }

        /// <summary>
        /// 预定id
        /// </summary>
        [DataMember]
        public int Reservation_id { get; set; }

        /// <summary>
        /// 订单服务员锁定记录
        /// </summary>
        [DataMember]
        public int Order_lock { get; set; }

        /// <summary>
        /// 自定义支付方式
        /// </summary>
        [DataMember]
        public int Custom_pay_id { get; set; }

        /// <summary>
        /// 服务员转台次数
        /// </summary>
        [DataMember]
        public int Server_change_times { get; set; }

        /// <summary>
        /// 是否自动修复    0，否 1，是
        /// </summary>
        [DataMember]
        public int Auto_fix { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        [DataMember]
        public string Order_from { get; set; }

        /// <summary>
        /// 搜索会员关键字（直接输入会员号则取会员号，否则不取）
        /// </summary>
        [DataMember]
        public string Search_member_keyword { get; set; }

        /// <summary>
        /// 补价
        /// </summary>
        [DataMember]
        public decimal Fuck_price { get; set; }

        /// <summary>
        /// 现付金额
        /// </summary>
        [DataMember]
        public decimal Pre_price { get; set; }

        /// <summary>
        /// 排队信息
        /// </summary>
        [DataMember]
        public int Queue_item_id { get; set; }

        /// <summary>
        /// 找零
        /// </summary>
        [DataMember]
        public decimal? Change_price { get; set; }

        /// <summary>
        /// 最终实收
        /// </summary>
        [DataMember]
        public decimal? Receivable_price { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        [DataMember]
        public decimal Service_charge { get; set; }

        /// <summary>
        /// 订单审核  0：未审核 1：当日审核 2：历史审核
        /// </summary>
        [DataMember]
        public int Order_audit { get; set; }

        /// <summary>
        /// 活动充值id
        /// </summary>
        [DataMember]
        public int Activity_recharge_id { get; set; }

        /// <summary>
        /// 是否使用积分0未使用1使用
        /// </summary>
        [DataMember]
        public int Use_point { get; set; }

        /// <summary>
        /// 使用积分的数量
        /// </summary>
        [DataMember]
        public int Use_point_num { get; set; }        
    }

    /// <summary>
    /// 扩充订单对象
    /// </summary>
    [DataContract]
    public class OrderDtoEx : OrderDto
    {
        /// <summary>
        /// 收银员名称
        /// </summary>
        [DataMember]
        public string CashierName { get; set; }
    }

    /// <summary>
    /// 会员对账明细
    /// </summary>
    [DataContract]
    public class MemberConsumRecordDto : OrderDtoEx
    {
        /// <summary>
        /// MemberConsumRecordDto inherits every OrderDto and OrderDtoEx member.
        /// DataContractSerializer writes base members before these derived ones.
        /// </summary>
        [DataMember]
        public decimal Balance { get; set; }

        /// <summary>
        /// Placing the comment between the attribute and the property does not affect the
        /// attribute, which still applies to Value.
        /// </summary>
        [DataMember]
        //充值金额
        public decimal Value { get; set; }

        /// <summary>
        /// This is a decimal, while Use_point_num on the base order is an int, so assigning between
        /// them needs rounding or a cast.
        /// </summary>
        [DataMember]
        public decimal PointCount { get; set; }
    }
}
