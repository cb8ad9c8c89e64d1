/*
 * Defines the full order-line contract and a query model built on it. OrderGoodsDto holds every
 * order-line member, including the nullable Window_id, Retail_number and Is_temp_change_price, and
 * the reminder-count and operator members that OrderGoodsBackDto lacks. QueryOrderGoodsModel
 * inherits all of those members and adds goods, unit, category and kind details. No DataMember
 * attribute sets a Name, so each property name is also its serialized name, and renaming one
 * changes the contract.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderGoodsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        /// <summary>
        /// Decimal rather than int, so a line can hold a fractional quantity such as 0.5 or 1.25.
        /// </summary>
        [DataMember]
        public decimal Goods_num { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        [DataMember]
        public int Kinds_id { get; set; }

        /// <summary>
        /// 是否沽清菜品 0或null否，1是
        /// </summary>
        [DataMember]
        public int Is_huacai { get; set; }

        /// <summary>
        /// 是否删除
        /// </summary>
        [DataMember]
        public int Is_delete { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public int Is_give { get; set; }
        [DataMember]
        public int Event_id { get; set; }
        /// <summary>
        /// 划菜状态
        /// </summary>
        [DataMember]
        public int Huacai_state { get; set; }
        /// <summary>
        /// 窗口ID
        /// </summary>
        [DataMember]
        public int? Window_id { get; set; }
        [DataMember]
        public int Seat_id { get; set; }
        /// <summary>
        /// A long, unlike the int Created members on the other records here, so it cannot go into
        /// an int member without an explicit cast.
        /// </summary>
        [DataMember]
        public long Update_time { get; set; }
        /// <summary>
        /// Nullable, so null and 0 stay distinct on this type; OrderGoodsBackDto stores the same
        /// member as plain int.
        /// </summary>
        [DataMember]
        public int? Retail_number { get; set; }
        [DataMember]
        public decimal Retail_price { get; set; }
        /// <summary>
        /// 划菜通过
        /// </summary>
        [DataMember]
        public int Is_passed { get; set; }
        /// <summary>
        /// 划菜通过时间
        /// </summary>
        [DataMember]
        public DateTime PassedTime { get; set; }
        /// <summary>
        /// 是否临时变价
        /// </summary>
        [DataMember]
        public int? Is_temp_change_price { get; set; }
        [DataMember]
        public string Reminder_status { get; set; }
        [DataMember]
        public int Update_number { get; set; }
        /// <summary>
        /// 菜品权重
        /// </summary>
        [DataMember]
        public int Weight { get; set; }
        /// <summary>
        /// 菜当前状态套菜还是普通菜S-未开始R-进行中E-已结束
        /// </summary>
        [DataMember]
        public string Goods_type { get; set; }
        [DataMember]
        public int Is_print_kitchen { get; set; }
        /// <summary>
        /// 厨显状态
        /// </summary>
        [DataMember]
        public int Dish_kitchen_status { get; set; }
        /// <summary>
        /// 是否传菜
        /// </summary>
        [DataMember]
        public int Is_chuancai { get; set; }
        /// <summary>
        /// 催菜次数
        /// </summary>
        [DataMember]
        public int Reminder_times { get; set; }
        /// <summary>
        /// 操作来源
        /// </summary>
        [DataMember]
        public string Operate_from { get; set; }
        /// <summary>
        /// 操作员工Id
        /// </summary>
        [DataMember]
        public int Operate_staff_id { get; set; }
        /// <summary>
        /// 操作用户Id
        /// </summary>
        [DataMember]
        public int Operate_user_id { get; set; }
        /// <summary>
        /// 操作备注
        /// </summary>
        [DataMember]
        public string Operate_remark { get; set; }
    }

    /// <summary>
    /// Adds lookup members to an order line; none of them carries a DataMember attribute, and the
    /// class itself has no DataContract attribute, unlike its base.
    /// </summary>
    public class QueryOrderGoodsModel:OrderGoodsDto
    {
        public String GoodsName { get; set; }
        public String Unit { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// An int rather than a bool, so callers compare it against a number.
        /// </summary>
        public int HasComponent { get; set; }
        public int UnitId { get; set; }
        public string KindName { get; set; }
    }
}
