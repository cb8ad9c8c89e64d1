/*
 * Holds one reason record that links an order and one of its goods lines to a type, a staff
 * member, a reason code and a free-text note. Each value is an independent get/set over a private
 * field, with no validation and nothing derived.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class OrderGoodsReasonEntity
    {
        private int _id;
        private int _order_id;
        private int _order_goods_id;
        /// <summary>
        /// Type_id accepts any int, so values other than the documented ones are stored unchanged.
        /// </summary>
        private int _type_id;
        private int _staff_id;
        private int _type_reason_id;
        /// <summary>
        /// Reason defaults to null, so a record with no note reads null rather than an empty
        /// string.
        /// </summary>
        private string _reason;

        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 订单ID 
        /// </summary>
        public int Order_id
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
        /// <summary>
        /// 订单菜品ID 
        /// </summary>
        public int Order_goods_id
        {
            set { _order_goods_id = value; }
            get { return _order_goods_id; }
        }
        /// <summary>
        /// 重下类型ID 1：催菜，2：驳菜
        /// </summary>
        public int Type_id
        {
            set { _type_id = value; }
            get { return _type_id; }
        }
        /// <summary>
        /// 重下提出的服务员ID 
        /// </summary>
        public int Staff_id
        {
            set { _staff_id = value; }
            get { return _staff_id; }
        }
        /// <summary>
        /// 重下类型原因ID 
        /// </summary>
        public int Type_reason_id
        {
            set { _type_reason_id = value; }
            get { return _type_reason_id; }
        }
        /// <summary>
        /// 原因备注 
        /// </summary>
        public string Reason
        {
            set { _reason = value; }
            get { return _reason; }
        }

        /// <summary>
        /// The parameterless constructor does nothing, so every field keeps its default until it is
        /// set.
        /// </summary>
        public OrderGoodsReasonEntity()
		{
		}
    }
}
