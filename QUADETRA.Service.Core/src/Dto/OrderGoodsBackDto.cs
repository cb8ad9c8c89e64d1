/*
 * Carries one order line as a data contract: ids tying it to an order, goods item and kind, a
 * decimal quantity and prices, flag and status integers, and time values. Its members match the
 * first part of OrderGoodsDto, but Window_id, Retail_number and Is_temp_change_price are plain int
 * here, and the reminder-count and operator members are absent.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class OrderGoodsBackDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public decimal Goods_num { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public int Kinds_id { get; set; }
        [DataMember]
        public int Is_huacai { get; set; }
        [DataMember]
        public int Is_delete { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public int Is_give { get; set; }
        [DataMember]
        public int Event_id { get; set; }
        [DataMember]
        public int Huacai_state { get; set; }
        /// <summary>
        /// Non-nullable here while OrderGoodsDto declares it int?, so copying from that type needs
        /// a fallback such as ?? 0 when the source is null.
        /// </summary>
        [DataMember]
        public int Window_id { get; set; }
        [DataMember]
        public int Seat_id { get; set; }
        [DataMember]
        public long Update_time { get; set; }
        [DataMember]
        public int Retail_number { get; set; }
        [DataMember]
        public decimal Retail_price { get; set; }
        [DataMember]
        public int Is_passed { get; set; }
        /// <summary>
        /// An unset value serializes as DateTime.MinValue, since a DateTime cannot be null.
        /// </summary>
        [DataMember]
        public DateTime PassedTime { get; set; }
        [DataMember]
        public int Is_temp_change_price { get; set; }
        [DataMember]
        public string Reminder_status { get; set; }
        [DataMember]
        public int Update_number { get; set; }
        [DataMember]
        public int Weight { get; set; }
        [DataMember]
        public string Goods_type { get; set; }
        [DataMember]
        public int Is_print_kitchen { get; set; }
        [DataMember]
        public int Dish_kitchen_status { get; set; }
        [DataMember]
        public int Is_chuancai { get; set; }
    }
}
