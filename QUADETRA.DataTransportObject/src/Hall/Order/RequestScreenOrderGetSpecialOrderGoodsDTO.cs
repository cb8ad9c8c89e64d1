/*
 * Asks for the special goods of an order at a seat, with a type code that chooses which set is
 * returned.
 */
using System;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块特殊菜品传送数据对象数据传输对象
    /// </summary>
    public class RequestScreenOrderGetSpecialOrderGoodsDTO
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId
        {
            get;
            set;
        }

        /// <summary>
        /// 座位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId
        {
            get;
            set;
        }

        /// <summary>
        /// 类型（1， 为已点，大于1未已下单）
        /// </summary>
        [SerializerJosn("type", true)]
        public string Type
        {
            // Type is a string, so the values in its summary must be passed as text, such as "1",
            // not as numbers.
            get;
            set;
        }
    }
}
