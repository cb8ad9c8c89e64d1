using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// An audited order line. Goods_num is a decimal, so fractional quantities are representable,
    /// while Retail_number and Weight stay ints.
    /// </summary>
    [DataContract]
    public class OrderGoodsAuditDto
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 对应订单的id
        /// </summary>
        [DataMember]
        public int Order_id { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember]
        public int Goods_id { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public decimal Goods_num { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }

        /// <summary>
        /// 商品类别
        /// </summary>
        [DataMember]
        public int Kinds_id { get; set; }

        /// <summary>
        /// 是否是划菜商品(0:非划菜商品;1:划菜商品)
        /// </summary>
        [DataMember]
        public int Is_huacai { get; set; }

        /// <summary>
        /// 是否已被删除标记(0:未删除;1:已删除)
        /// </summary>
        [DataMember]
        public int Is_delete { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// 是否赠送标志(0:非赠送;1:赠送商品)
        /// </summary>
        [DataMember]
        public int Is_give { get; set; }

        /// <summary>
        /// 活动编号
        /// </summary>
        [DataMember]
        public int Event_id { get; set; }

        /// <summary>
        /// 划菜标志(0:未划菜;1:已划菜)
        /// </summary>
        [DataMember]
        public int Huacai_state { get; set; }

        /// <summary>
        /// 窗口ID
        /// </summary>
        [DataMember]
        public int Window_id { get; set; }

        /// <summary>
        /// 客位ID
        /// </summary>
        [DataMember]
        public int Seat_id { get; set; }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        [DataMember]
        public long Update_time { get; set; }

        /// <summary>
        /// 零售商品购买次数
        /// </summary>
        [DataMember]
        public int Retail_number { get; set; }

        /// <summary>
        /// A separate price from Price, so a line can carry both. Nothing here ties the two
        /// together.
        /// </summary>
        [DataMember]
        public decimal Retail_price { get; set; }

        /// <summary>
        /// 是否过审（0:未过审;1:正常;2:临时过审）
        /// </summary>
        [DataMember]
        public int Is_passed { get; set; }

        /// <summary>
        /// 过次时间
        /// </summary>
        [DataMember]
        public DateTime PassedTime { get; set; }

        /// <summary>
        /// 是否临时改变价格(0:否;1:是)
        /// </summary>
        [DataMember]
        public int Is_temp_change_price { get; set; }

        /// <summary>
        /// 商品催菜状态(null:未催;1:催单;2:划菜;)
        /// </summary>
        [DataMember]
        public string Reminder_status { get; set; }

        /// <summary>
        /// 更新次数(>0:被更新过)
        /// </summary>
        [DataMember]
        public int Update_number { get; set; }

        /// <summary>
        /// 单份商品重量【单位：g】
        /// </summary>
        [DataMember]
        public int Weight { get; set; }

        /// <summary>
        /// A free string with no enforced set of values. A null value means it was absent.
        /// </summary>
        [DataMember]
        public string Goods_type { get; set; }

        /// <summary>
        /// 是否已打印厨房宝【0：未已打印 1：已打印】
        /// </summary>
        [DataMember]
        public int Is_print_kitchen { get; set; }

        /// <summary>
        /// 厨房宝菜品状态 0：未制作完成 1：制作完成
        /// </summary>
        [DataMember]
        public int Dish_kitchen_status { get; set; }

        /// <summary>
        /// An int flag like the other Is_ members. Its values are not constrained by this contract.
        /// </summary>
        [DataMember]
        public int Is_chuancai { get; set; }

        /// <summary>
        /// This is 0 when omitted, the same as the default for every other int member here.
        /// </summary>
        [DataMember]
        public int Batch_id { get; set; }

        /// <summary>
        /// Active is also a member of OrderCorrectRecordDto and OrderDebtsDto, where it holds
        /// different documented values. Sharing the name does not mean sharing the meaning.
        /// </summary>
        [DataMember]
        public int Active { get; set; }

        /// <summary>
        /// 配菜信息
        /// </summary>
        [DataMember]
        public string Js_data { get; set; }
    }
}
