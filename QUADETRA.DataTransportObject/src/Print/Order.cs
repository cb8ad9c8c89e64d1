using System.Collections.Generic;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PredetermineModel;

namespace LorveZo.DataTransportObject.Print {
    /// <summary>
    /// Data handed to printing for one order: goods, prices, member and takeaway details. Amounts
    /// are decimal, so sums of cents carry no floating-point drift. The times stay as strings and
    /// are not parsed here.
    /// </summary>
    public class Order {
        /// <summary>
        /// MemberInfo is created here, so member fields can be read without a null check on a new
        /// Order. Goods, Snack and TakeawayInfo are not created here; they stay null until
        /// assigned.
        /// </summary>
        public Order() {
            // Replacing MemberInfo with null afterwards brings back the null case for readers of
            // member fields.
            MemberInfo = new CustomerInfo();
        }
        /// <summary>
        /// 执行动作,EntityAction.PAYED
        /// </summary>
        public PrintActionEnum Action { get; set; }
        /// <summary>
        /// 该订单下的菜品信息
        /// </summary>
        public List<OrderGoods> Goods { get; set; }
        /// <summary>
        /// 订单id
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 档口id
        /// </summary>
        public string SeatId { get; set; }
        /// <summary>
        /// 订单备注
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// 品牌标识
        /// </summary>
        public string SN { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public FromEnum From { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public OrderTypeEnum OrderType { get; set; }
        /// <summary>
        /// 服务员ID
        /// </summary>
        public int StaffId { get; set; }
        /// <summary>
        /// 服务员姓名
        /// </summary>
        public string StaffName { get; set; }
        /// <summary>
        /// 订单创建时间
        /// </summary>
        public string CreateTime { get; set; }
        /// <summary>
        /// 结账时间
        /// </summary>
        public string CheckTime { get; set; }

        /// <summary>
        /// 快餐模式 下的流水号与牌号
        /// </summary>
        public SnacksDto Snack { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// 支付方式 遗留
        /// </summary>
        public PayTypeEnum PayType { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// 折后价
        /// </summary>
        public decimal FinalPrice { get; set; }

        /// <summary>
        /// 折扣总额
        /// </summary>
        public decimal DiscountPrice { get; set; }
        /// <summary>
        /// 折扣详情
        /// </summary>
        public string DiscountDetail { get; set; }
        /// <summary>
        /// 套餐名称
        /// </summary>
        public string PrivilegeName { get; set; }

        /// <summary>
        /// 付款详情
        /// </summary>
        public string CollectionDetail { get; set; }
        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal InvoicePrice { get; set; }
        /// <summary>
        /// 服务费
        /// </summary>
        public decimal ServerPrice { get; set; }

        /// <summary>
        /// 会员信息
        /// </summary>
        public CustomerInfo MemberInfo { get; set; }

        /// <summary>
        /// 外卖订单信息
        /// 2015年8月6日 根据业务需求 变更为通用的实体类
        /// </summary>
        public TakeAwayOrderDTO TakeawayInfo { get; set; }
        public int MasterId { get; set; }
        /// <summary>
        /// 是否已经打印到厨房小票 2016年2月22日添加，目前平板端特有字段 be用于判断 强制打印厨打小票
        /// </summary>
        public bool IsPrintKitchen { get; set; }
    }
    /// <summary>
    /// One line item of an order as sent to printing. IsPrintKitchen here is an int, while
    /// Order.IsPrintKitchen is a bool. Ids are strings here, while Order.StaffId is an int.
    /// </summary>
    public class OrderGoods {
        /// <summary>
        /// 订单商品Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 操作类型,新增还是退单
        /// </summary>
        public string Action { get; set; }
        /// <summary>
        /// 商品Id
        /// </summary>
        public string GoodsId { get; set; }

        public string KindsId { get; set; }
        /// <summary>
        /// 是否打印厨房小票
        /// </summary>
        public int IsPrintKitchen { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 商品单价
        /// </summary>
        public decimal Price { get; set; }

        public decimal MemberPrice { get; set; }
        /// <summary>
        /// 是否在打印机出问题后后建历史记录
        /// </summary>
        public bool IsNotHistory { get; set; }

        /// <summary>
        /// 商品是否赠送
        /// </summary>
        public bool IsGive { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsDelete { get; set; }
        /// <summary>
        /// 是否已经提示价格
        /// </summary>
        public bool IsAlertPrice { get; set; }

        /// <summary>
        /// 商品备注
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        /// 订单id
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 商品称重
        /// </summary>
        public decimal Weight { get; set; }

        public string Reminder_Status { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName { get; set; }

        /// <summary>
        /// 服务员
        /// </summary>
        public string Staff { get; set; }
        /// <summary>
        /// 单位Id
        /// </summary>
        public int UnitId { get; set; }
        /// <summary>
        /// 商品单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 点菜来源
        /// </summary>
        public string OperateFrom { get; set; }
        /// <summary>
        /// The operator fields are strings, unlike the int StaffId on Order.
        /// </summary>
        public string OperateStaffId { get; set; }
        public string OperateUserId { get; set; }
        public string OperateRemark { get; set; }

        /// <summary>
        /// 是否入库
        /// </summary>
        public bool JoinStore { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 类别编号
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 厨打排序字段
        /// </summary>
        public int KitchenSort { get; set; }
        /// <summary>
        /// 套餐的已选子项
        /// </summary>
        public List<GoodsComponentChoose> ChooseDetail { get; set; }

        /// <summary>
        /// 菜品类型
        /// </summary>
        public string GoodType { get; set; }

        /// <summary>
        /// 零售单号
        /// </summary>
        public string RetailNumber { get; set; }
    }

    /// <summary>
    /// One sub-item of a set meal. Each entry has its own IsChoose flag, so a reader of
    /// ChooseDetail checks that flag rather than taking every entry as chosen.
    /// </summary>
    public class GoodsComponentChoose
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }

        /// <summary>
        /// 子项类别名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 子项类别编号
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 商品单价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChoose { get; set; }
    }

    /// <summary>
    /// Member details for receipts. Point is a whole number; Balance is decimal.
    /// </summary>
    public class CustomerInfo {
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string CustomerName { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CustomerCard { get; set; }
        /// <summary>
        /// 会员积分
        /// </summary>
        public int Point { get; set; }
        /// <summary>
        /// 会员余额
        /// </summary>
        public decimal Balance { get; set; }
    }
}
