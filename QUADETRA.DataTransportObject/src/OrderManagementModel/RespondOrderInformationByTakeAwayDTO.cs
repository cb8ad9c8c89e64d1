using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 外卖点餐订单信息DTO
    /// </summary>
    [DataContract]
    public class RespondOrderInformationByTakeAwayDTO
    {
        /// <summary>
        ///订单
        /// </summary>
        [DataMember(Name = "COrderInfo")]
        public COrderInfoDTO OrderInfo { get; set; }

        /// <summary>
        ///订单菜品
        /// </summary>
        [DataMember(Name = "COrderGood")]
        public ObservableCollection<COrderGoodsDTO> COrderGoods { get; set; }

        /// <summary>
        /// 按钮1内容
        /// </summary>
        [IgnoreDataMember]
        public string Btn1Content { get; set; }
        /// <summary>
        ///按钮2内容
        /// </summary>
        [IgnoreDataMember]
        public string Btn2Content { get; set; }
        /// <summary>
        /// 模式1
        /// </summary>
        [IgnoreDataMember]
        public bool Model1 { get; set; }
        /// <summary>
        /// 模式2
        /// </summary>
        [IgnoreDataMember]
        public bool Model2 { get; set; }
        /// <summary>
        /// 模式3
        /// </summary>
        [IgnoreDataMember]
        public bool Model3 { get; set; }
    }

    /// <summary>
    /// 支付信息
    /// </summary>
    [DataContract]
    public class PayInfoDTO
    {
        /// <summary>
        ///类型 支付宝、微信、刷卡、现金等
        /// </summary>
        [DataMember(Name = "pay_type")]
        public string PayType { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember(Name = "value")]
        public string PayValue { get; set; }
    }

    /// <summary>
    /// 优惠信息
    /// </summary>
    [DataContract]
    public class DiscountInfoDTO
    {
        /// <summary>
        ///类型 折扣率(*)、直接优惠(-)等
        /// </summary>
        [DataMember(Name = "discount_type")]
        public string  DisCountType { get; set; }

        /// <summary>
        ///值
        /// </summary>
        [DataMember(Name = "value")]
        public string DiscountValue { get; set; }
    }

    /// <summary>
    /// 撤单信息
    /// </summary>
    [DataContract]
    public class CancelInfoDTO
    {
        /// <summary>
        ///撤单时间
        /// </summary>
        [DataMember(Name = "cancel_time")]
        public string CancelTime { get; set; }

        /// <summary>
        ///撤单原因
        /// </summary>
        [DataMember(Name = "cancel_reason")]
        public string  CancelReason { get; set; }

        /// <summary>
        /// 撤销人
        /// </summary>
        [DataMember(Name = "user")]
        public string UserName { get; set; }
    }

    /// <summary>
    /// 订单
    /// </summary>
    [DataContract]
    public class COrderInfoDTO
    {
        /// <summary>
        /// 点单编号
        /// </summary>
        [DataMember(Name = "sn")]
        public string SN { get; set; }

        /// <summary>
        /// 点单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public string OrderID { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        [DataMember(Name = "contect_name")]
        public string ContectName { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [DataMember(Name = "contect_phone")]
        public string ContectPhone { get; set; }

        /// <summary>
        ///创建时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        ///总菜价
        /// </summary>
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        /// <summary>
        ///实际总价
        /// </summary>
        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        /// <summary>
        ///预计送达时间
        /// </summary>
        [DataMember(Name = "ontime")]
        public string  OnTime { get; set; }

        /// <summary>
        ///会员卡号
        /// </summary>
        [DataMember(Name = "member_id")]
        public string MemberID { get; set; }

        /// <summary>
        ///预付款
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }

        /// <summary>
        /// 打包费
        /// </summary>
        [DataMember(Name = "takeaway_price")]
        public string TakeAwayPrice { get; set; }

        /// <summary>
        /// 配送费
        /// </summary>
        [DataMember(Name = "deliver_price")]
        public string DeliverPrice { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        /// 配送地址
        /// </summary>
        [DataMember(Name = "address")]
        public string Address { get; set; }

        /// <summary>
        ///取消原因
        /// </summary>
        [DataMember(Name = "cancel_reason")]
        public string CancelReason { get; set; }

        /// <summary>
        ///来源
        /// </summary>
        [DataMember(Name = "come_from")]
        public string ComeFrom { get; set; }
        
        /// <summary>
        ///支付信息
        /// </summary>
        [DataMember(Name = "pay_info")]
        public ObservableCollection<PayInfoDTO>  PayInfo { get; set; }

        /// <summary>
        ///优惠信息 折扣率(*)、直接优惠(-)等
        /// </summary>
        [DataMember(Name = "discount_info")]
        public ObservableCollection<DiscountInfoDTO> DisCountInfo { get; set; }

        /// <summary>
        ///撤单信息
        /// </summary>
        [DataMember(Name = "cancel_info")]
        public CancelInfoDTO CancelInfo { get; set; }

        /// <summary>
        ///发生过的行为  1下单 3已接单 7完成 8开卡 9删除 11退单
        /// </summary>
        [DataMember(Name = "active_arr")]
        public string OrderStatus { get; set; }

        /// <summary>
        ///发生过的行为  1下单 3已接单 7完成 8开卡 9删除 11退单
        /// </summary>
        [DataMember(Name = "anti_action")]
        public string AntiAction { get; set; }

        /// <summary>
        ///第三方订单ID
        /// </summary>
        [DataMember(Name = "thirdpart_id")]
        public string ThirdpartId { get; set; }
    }

    /// <summary>
    /// 订单菜品
    /// </summary>
    [DataContract]
    public class COrderGoodsDTO
    {
        /// <summary>
        ///订单菜品
        /// </summary>
        [DataMember(Name = "COrderGood")]
        public COrderGoodsItemDTO COrderGoodsItems { get; set; }

        /// <summary>
        ///菜品
        /// </summary>
        [DataMember(Name = "CGood")]
        public CGoodsDTO CGoods { get; set; }
    }

    /// <summary>
    /// 订单菜品子集
    /// </summary>
    [DataContract]
    public class COrderGoodsItemDTO
    {
        /// <summary>
        ///订单菜品编号
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        ///菜品编号
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsID { get; set; }

        /// <summary>
        ///规格编号
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsID { get; set; }

        /// <summary>
        ///是否赠送
        /// </summary>
        [DataMember(Name = "is_give")]
        public bool IsGive { get; set; }

        /// <summary>
        ///价格
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        ///零售价
        /// </summary>
        [DataMember(Name = "retail_price")]
        public string RetailPrice { get; set; }

        /// <summary>
        ///菜品数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string GoodsNum { get; set; }

        /// <summary>
        ///零售数量
        /// </summary>
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }

        /// <summary>
        ///临时调价
        /// </summary>
        [DataMember(Name = "is_temp_change_price")]
        public bool IsTempChangePrice { get; set; }

        /// <summary>
        ///菜品备注
        /// </summary>
        [DataMember(Name = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 菜品类型 1普通菜 2主荤
        /// </summary>
        [DataMember(Name = "goods_type")]
        public string Goods_type { get; set; }

        /// <summary>
        /// 菜品重量
        /// </summary>
        [DataMember(Name = "weight")]
        public string Weight { get; set; }
    }

    /// <summary>
    /// 菜品
    /// </summary>
    [DataContract]
    public class CGoodsDTO
    {
        /// <summary>
        /// 菜品编号
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 零售单位
        /// </summary>
        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }

        /// <summary>
        /// 菜品分类编号
        /// </summary>
        [DataMember(Name = "category_id")]
        public string CategoryID { get; set; }

        /// <summary>
        /// 小计
        /// </summary>
        [IgnoreDataMember]
        public string SubTotal { get; set; }
    }
}
