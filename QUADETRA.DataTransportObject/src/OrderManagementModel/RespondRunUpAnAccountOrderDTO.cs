using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 结账DTO
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderDTO
    {
        /// <summary>
        /// 订单信息列表
        /// </summary>
        [DataMember(Name = "list")]
        public ObservableCollection<RespondRunUpAnAccountOrderArrayItemDTO> Arrays { get; set; }

        /// <summary>
        /// 订单执行状态列表
        /// </summary>
        [DataMember(Name = "status_list")]
        public List<RespondRunUpAnAccountOrderStatusArrayDTO> StatusList { get; set; }

        /// <summary>
        /// 分页对象
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }
    }

    /// <summary>
    /// 订单执行状态列表
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderStatusArrayDTO
    {
        /// <summary>
        /// 值
        /// </summary>
        [DataMember(Name = "value")]
        public string ElementValue { get; set; }

        /// <summary>
        /// 执行状态
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// 结账订单信息
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderArrayItemDTO
    {

        /// <summary>
        ///订单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public string OrderID { get; set; }

        /// <summary>
        ///订单序列号
        /// </summary>
        [DataMember(Name = "order_sn")]
        public string OrderSN { get; set; }

        /// <summary>
        /// 预约时间
        /// </summary>
        [DataMember(Name = "time")]
        public string Time { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        /// 员工
        /// </summary>
        [DataMember(Name = "staff")]
        public string Staff { get; set; }

        /// <summary>
        /// 订单状态描述
        /// </summary>
        [DataMember(Name = "status_desc")]
        public RespondRunUpAnAccountOrderStatusArrayDTO StatusDesc { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 退款价格
        /// </summary>
        [DataMember(Name = "back_price")]
        public string BackPrice { get; set; }
    }

    /// <summary>
    /// 结账详情DTO
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderInfoDTO
    {
        /// <summary>
        /// 订单
        /// </summary>
        [DataMember(Name = "COrderInfo")]
        public RespondRunUpAnAccountOrderInfoFromHallDTO COrderInfo { get; set; }

        /// <summary>
        /// 订单菜品
        /// </summary>
        [DataMember(Name = "COrderGood")]
        public ObservableCollection<RespondRunUpAnAccountOrderInfoCOrderGoodsDTO> COrderGoods { get; set; }

        /// <summary>
        /// 欠款
        /// </summary>
        [DataMember(Name = "COrderDebt")]
        public RespondRunUpAnAccountOrderInfoCOrderDebtDTO COrderDebt { get; set; }
    }

    /// <summary>
    /// 下单菜品
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderInfoCOrderGoodsDTO : HallCOrderGoodsDTO
    {
        /// <summary>
        /// 分类
        /// </summary>
        [DataMember(Name = "CGoodsCategory")]
        public RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO CGoodsCategory { get; set; }
    }

    /// <summary>
    /// 菜品分类
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO
    {
        /// <summary>
        /// 分类名字
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set;  }
    }
    
    /// <summary>
    /// 欠款DTO
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderInfoCOrderDebtDTO
    {
        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 状态描述
        /// </summary>
        [DataMember(Name = "status_desc")]
        public string StatusDesc { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        [DataMember(Name = "pay_type")]
        public string PayType { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }
    }

    /// <summary>
    /// 堂食订单信息DTO
    /// </summary>
    [DataContract]
    public class RespondRunUpAnAccountOrderInfoFromHallDTO
    {
        /// <summary>
        ///取单号
        /// </summary>
        [DataMember(Name = "no")]
        public string NO { get; set; }

        /// <summary>
        ///订单序列号
        /// </summary>
        [DataMember(Name = "sn")]
        public string SN { get; set; }
        /// <summary>
        ///订单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public string OrderID { get; set; }

        /// <summary>
        ///订单创建时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        ///下单时间
        /// </summary>
        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        /// <summary>
        ///最终价格
        /// </summary>
        [DataMember(Name = "final_price")]
        public string FinalPrice { get; set; }

        /// <summary>
        ///总价
        /// </summary>
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        /// <summary>
        ///实际价格
        /// </summary>
        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        /// <summary>
        ///实际人数
        /// </summary>
        [DataMember(Name = "presons")]
        public string Presons { get; set; }

        /// <summary>
        ///员工
        /// </summary>
        [DataMember(Name = "staff")]
        public string Staff { get; set; }

        /// <summary>
        ///卡号
        /// </summary>
        [DataMember(Name = "member_id")]
        public string MemberID { get; set; }

        /// <summary>
        ///订单来源
        /// </summary>
        [DataMember(Name = "order_from")]
        public string OrderFrom { get; set; }

        /// <summary>
        ///定金
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        ///取消原因
        /// </summary>
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        /// <summary>
        ///座位id
        /// </summary>
        [DataMember(Name = "seat_id")]
        public string SeatID { get; set; }

        /// <summary>
        ///支付方式
        /// </summary>
        [DataMember(Name = "pay_info")]
        public List<HallPayInfoDTO> PayInfo { get; set; }

        /// <summary>
        ///优惠信息
        /// </summary>
        [DataMember(Name = "discount_info")]
        public List<HallDisCountInfoDTO>  DisCountInfo { get; set; }

        /// <summary>
        ///撤销信息
        /// </summary>
        [DataMember(Name = "cancel_info")]
        public HallCancelInfoDTO CancelInfo { get; set; }

        /// <summary>
        /// 折扣、直接优惠
        /// </summary>
        [IgnoreDataMember]
        public string DiscountPrice { get; set; }
    }
}
