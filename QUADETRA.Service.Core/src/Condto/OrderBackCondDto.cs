using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{	
	/// <summary>
	/// 订单回收表CondDto
	/// </summary>	
	[DataContract]
	public class OrderBackCondDto  : PageCondDto
	{		
		 /// <summary>
        ///  Id : 
       /// </summary>
       [DataMember]
        public int Id { get; set; }
		 /// <summary>
        ///  店铺Id : 订单所属店铺Id
       /// </summary>
       [DataMember]
        public int ServerId { get; set; }
		 /// <summary>
        ///  会员Id : 会员Id
       /// </summary>
       [DataMember]
        public string MemberId { get; set; }
		 /// <summary>
        ///  返利 : 是否已给会员返利【积分赠送】
       /// </summary>
       [DataMember]
        public int Rebate { get; set; }
		 /// <summary>
        ///  优惠卷 : 优惠卷sn
       /// </summary>
       [DataMember]
        public string Coupon { get; set; }
		 /// <summary>
        ///  创建时间 : 
       /// </summary>
       [DataMember]
        public System.DateTime Created { get; set; }
		 /// <summary>
        ///  修改时间 : 
       /// </summary>
       [DataMember]
        public System.DateTime Updated { get; set; }
		 /// <summary>
        ///  总价 : 菜品总价【所有下单的菜品总价。】
       /// </summary>
       [DataMember]
        public decimal TotalPrice { get; set; }
		 /// <summary>
        ///  折扣 : 
       /// </summary>
       [DataMember]
        public decimal Discount { get; set; }
		 /// <summary>
        ///  现金抵金额 :  实际支出金额【原来:MemberFee 用于记账使用。】
       /// </summary>
       [DataMember]
        public decimal RealPrice { get; set; }
		 /// <summary>
        ///  后下金额 : 菜品后下总价【记账】
       /// </summary>
       [DataMember]
        public decimal FinalPrice { get; set; }
		 /// <summary>
        ///  完成烹饪 : 是否已发菜0:否 1:已完成
       /// </summary>
       [DataMember]
        public sbyte IsDone { get; set; }
		 /// <summary>
        ///  是否已退单 : 1:订单已退
       /// </summary>
       [DataMember]
        public sbyte IsCancel { get; set; }
		 /// <summary> 
        ///  结账时间 : 结账时间-统计使用
       /// </summary>
       [DataMember] 
        public System.DateTime CheckTime { get; set; }
		 /// <summary>
        ///  结账人姓名 : 记录结账人名字
       /// </summary>
       [DataMember]
        public string CheckName { get; set; }
		 /// <summary>
        ///  验证码 : 
       /// </summary>
       [DataMember]
        public string Vcode { get; set; }
		 /// <summary>
        ///  是否同步 : 0:未同步 1:同步完成
       /// </summary>
       [DataMember]
        public sbyte IsSyn { get; set; }
		 /// <summary>
        ///  微信|现金卷 : 微信，现金消费江豆
       /// </summary>
       [DataMember]
        public decimal CashCoupon { get; set; }
		 /// <summary>
        ///  会员优惠金额 : 包括会员折扣和积分抵扣
       /// </summary>
       [DataMember]
        public decimal MemberDiscount { get; set; }
		 /// <summary>
        ///  代金券优惠金额 : 
       /// </summary>
       [DataMember]
        public decimal VoucherDiscount { get; set; }
		 /// <summary>
        ///  零头价优惠金额 : 
       /// </summary>
       [DataMember]
        public decimal OtherDiscount { get; set; }
		 /// <summary>
        ///  服务员id : 记录会员推荐【员工号】
       /// </summary>
       [DataMember]
        public string StaffId { get; set; }
		 /// <summary>
        ///  防作弊 : 操作是否正常0:正常 1:收银作弊 2:点菜阶段作弊
       /// </summary>
       [DataMember]
        public sbyte AntiAction { get; set; }
		 /// <summary>
        ///  结账备注 : 
       /// </summary>
       [DataMember]
        public string Remark { get; set; }
		 /// <summary>
        ///  结账方式 : 
       /// </summary>
       [DataMember]
        public string CheckType { get; set; }
		 /// <summary>
        ///  FEATURE_DISCOUNT : 
       /// </summary>
       [DataMember]
        public decimal FeatureDiscount { get; set; }
		 /// <summary>
        ///  客户可用欢乐豆 : 
       /// </summary>
       [DataMember]
        public string PrivilegeBeans { get; set; }
		 /// <summary>
        ///  订单号 : 订单的唯一值
       /// </summary>
       [DataMember]
        public string Sn { get; set; }
		 /// <summary>
        ///  主订单sn : 
       /// </summary>
       [DataMember]
        public string MainOrder { get; set; }
		 /// <summary>
        ///  是否退单 : 当signAccounbt 为1时会修改此值， 1：退单 0：正常订单
       /// </summary>
       [DataMember]
        public sbyte IsRefund { get; set; }
		 /// <summary>
        ///  就餐人数 : 
       /// </summary>
       [DataMember]
        public int Persons { get; set; }
		 /// <summary>
        ///  ACTION_DISCOUNT : 
       /// </summary>
       [DataMember]
        public decimal ActionDiscount { get; set; }
		 /// <summary>
        ///  会员卡金额 : 会员卡金额
       /// </summary>
       [DataMember]
        public decimal Bank { get; set; }
		 /// <summary>
        ///  会员卡 : 
       /// </summary>
       [DataMember]
        public decimal Card { get; set; }
		 /// <summary>
        ///  现金 : 
       /// </summary>
       [DataMember]
        public decimal Cash { get; set; }
		 /// <summary>
        ///  Invoice : 
       /// </summary>
       [DataMember]
        public decimal Invoice { get; set; }
		 /// <summary>
        ///  更新时间 : 餐品更新时间
       /// </summary>
       [DataMember]
        public long UploadTime { get; set; }
		 /// <summary>
        ///  订单快照 : 记录上次核对账单的值，与当前订单的菜品及其他项目对比。不一致则变柜台结账状态
       /// </summary>
       [DataMember]
        public int HistoryId { get; set; }
		 /// <summary>
        ///  抹零 : 
       /// </summary>
       [DataMember]
        public decimal RoundPrice { get; set; }
		 /// <summary>
        ///  收银员 : 
       /// </summary>
       [DataMember]
        public int CashierId { get; set; }
		 /// <summary>
        ///  换台 : 
       /// </summary>
       [DataMember]
        public int ExchangeId { get; set; }
		 /// <summary>
        ///  SPEC_TYPE : 
       /// </summary>
       [DataMember]
        public int SpecType { get; set; }
		 /// <summary>
        ///  ORDER_TYPE : 
       /// </summary>
       [DataMember]
        public string OrderType { get; set; }
		 /// <summary>
        ///  Mark : 
       /// </summary>
       [DataMember]
        public string Mark { get; set; }
		 /// <summary>
        ///  预订id : 
       /// </summary>
       [DataMember]
        public int ReservationId { get; set; }
		 /// <summary>
        ///  ORDER_LOCK : 记录订单是否锁定不能点单
       /// </summary>
       [DataMember]
        public sbyte OrderLock { get; set; }
		 /// <summary>
        ///  自定义通道微信Id : 
       /// </summary>
       [DataMember]
        public int CustomPayId { get; set; }
		 /// <summary>
        ///  转台次数 : 
       /// </summary>
       [DataMember]
        public int ServerChangeTimes { get; set; }
		 /// <summary>
        ///  AUTO_FIX : 是否修正本地菜品，推送多次出错误值{0:正常 1:菜品预打或重打  2:菜品中菜谱和菜品不匹配或不存在  3:菜品出现负数  4：后下有菜品被退}
       /// </summary>
       [DataMember]
        public int AutoFix { get; set; }
		 /// <summary>
        ///  ORDER_FROM : 订单在那个版本上创建的，以方便交互提示
       /// </summary>
       [DataMember]
        public string OrderFrom { get; set; }
		 /// <summary>
        ///  Search Member Keyword : 
       /// </summary>
       [DataMember]
        public string SearchMemberKeyword { get; set; }
		 /// <summary>
        ///  FUCK_PRICE : 免单金额
       /// </summary>
       [DataMember]
        public decimal FuckPrice { get; set; }
		 /// <summary>
        ///  PRE_PRICE : 预付款(定金)
       /// </summary>
       [DataMember]
        public decimal PrePrice { get; set; }
		 /// <summary>
        ///  Queue Item Id : 
       /// </summary>
       [DataMember]
        public int QueueItemId { get; set; }
		 /// <summary>
        ///  CHANGE_PRICE : 换菜金额
       /// </summary>
       [DataMember]
        public decimal ChangePrice { get; set; }
		 /// <summary>
        ///  Receivable Price : 应收账
       /// </summary>
       [DataMember]
        public decimal ReceivablePrice { get; set; }
		 /// <summary>
        ///  服务费 : 
       /// </summary>
       [DataMember]
        public decimal ServiceCharge { get; set; }
	}
}
