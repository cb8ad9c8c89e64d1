using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{	
	/// <summary>
	/// 订单菜品详情回收表CondDto
	/// </summary>	
	[DataContract]
	public class OrderGoodsBackCondDto  : PageCondDto
	{		
		 /// <summary>
        ///  Id : 
       /// </summary>
       [DataMember]
        public int Id { get; set; }
		 /// <summary>
        ///  Order Id : 
       /// </summary>
       [DataMember]
        public int OrderId { get; set; }
		 /// <summary>
        ///  Goods Id : 
       /// </summary>
       [DataMember]
        public int GoodsId { get; set; }
		 /// <summary>
        ///  Goods Num : 
       /// </summary>
       [DataMember]
        public decimal GoodsNum { get; set; }
		 /// <summary>
        ///  Price : 
       /// </summary>
       [DataMember]
        public decimal Price { get; set; }
		 /// <summary>
        ///  Kinds Id : 
       /// </summary>
       [DataMember]
        public int KindsId { get; set; }
		 /// <summary>
        ///  Is Huacai : 
       /// </summary>
       [DataMember]
        public sbyte IsHuacai { get; set; }
		 /// <summary>
        ///  是否已删除 : 0不 1删除
       /// </summary>
       [DataMember]
        public sbyte IsDelete { get; set; }
		 /// <summary>
        ///  Remark : 
       /// </summary>
       [DataMember]
        public string Remark { get; set; }
		 /// <summary>
        ///  Is Give : 
       /// </summary>
       [DataMember]
        public sbyte IsGive { get; set; }
		 /// <summary>
        ///  Event Id : 
       /// </summary>
       [DataMember]
        public int EventId { get; set; }
		 /// <summary>
        ///  HUACAI_STATE : 0.下单状态,1.用户完成状态,2.划菜后的完成状态
       /// </summary>
       [DataMember]
        public int HuacaiState { get; set; }
		 /// <summary>
        ///  Window Id : 菜品下单及划菜窗口
       /// </summary>
       [DataMember]
        public int WindowId { get; set; }
		 /// <summary>
        ///  Seat Id : 餐菜出品座位
       /// </summary>
       [DataMember]
        public int SeatId { get; set; }
		 /// <summary>
        ///  Update Time : 餐品更新时间
       /// </summary>
       [DataMember]
        public long UpdateTime { get; set; }
		 /// <summary>
        ///  Retail Number : 
       /// </summary>
       [DataMember]
        public int RetailNumber { get; set; }
		 /// <summary>
        ///  Retail Price : 零售菜价
       /// </summary>
       [DataMember]
        public decimal RetailPrice { get; set; }
		 /// <summary>
        ///  Is Passed : 
       /// </summary>
       [DataMember]
        public sbyte IsPassed { get; set; }
		 /// <summary>
        ///  Passed Time : 
       /// </summary>
       [DataMember] 
        public System.DateTime PassedTime { get; set; }
		 /// <summary>
        ///  IS_TEMP_CHANGE_PRICE : 是否临时改过价格
       /// </summary>
       [DataMember]
        public sbyte IsTempChangePrice { get; set; }
		 /// <summary>
        ///  催菜状态 : REMINDER_STATUS
       /// </summary>
       [DataMember]
        public string ReminderStatus { get; set; }
		 /// <summary>
        ///  UPDATE_NUMBER : 
       /// </summary>
       [DataMember]
        public int UpdateNumber { get; set; }
		 /// <summary>
        ///  Weight : 此菜品的重量克重
       /// </summary>
       [DataMember]
        public int Weight { get; set; }
		 /// <summary>
        ///  Goods Type : 
       /// </summary>
       [DataMember]
        public string GoodsType { get; set; }
		 /// <summary>
        ///  IS_PRINT_KITCHEN : 
       /// </summary>
       [DataMember]
        public int IsPrintKitchen { get; set; }
		 /// <summary>
        ///  菜品状态(是否已经呼菜) : 用于标示菜品传菜时的状态(邮件视餐厅是否用来呼菜结束传菜任务)
       /// </summary>
       [DataMember]
        public int DishKitchenStatus { get; set; }
		 /// <summary>
        ///  Is Chuancai : 1时不取送 0为取送
       /// </summary>
       [DataMember]
        public int IsChuancai { get; set; }
	}
}
