/*
 * Pairs an id with a discount, both read as strings from id and discount. The id may be an order
 * id or a member id, so the caller must know which one it holds.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 请求id和折扣的接受数据传输对象
    /// </summary>
    [DataContract]
    public class RquestIdAndDiscountDTO
    {
        /// <summary>
        /// 订单ID或会员ID
        /// </summary>
        [DataMember(Name = "id")]
        public string ID
        {
            get;
            set;
        }

        /// <summary>
        /// 折扣
        /// </summary>
        [DataMember(Name = "discount")]
        public string Discount
        {
            get;
            set;
        }
    }
}
