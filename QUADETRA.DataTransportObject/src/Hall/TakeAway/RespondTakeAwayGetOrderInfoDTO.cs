/*
 * Defines two takeaway responses: one holds a category list with a TakeAwayInfoDTO, and the other
 * holds only an order_id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    /// <summary>
    /// 外带设置结构体
    /// </summary>
    [DataContract]
    public class RespondTakeAwayGetOrderInfoDTO
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RespondTakeAwayGetOrderInfoDTO()
        {
            // Only Category is created up front; TakeAwayInfo stays null until the takeaway_info
            // key fills it.
            Category = new List<TakeAwayCategoryDTO>();
        }

        /// <summary>
        /// 订单类型
        /// </summary>
        [DataMember(Name = "category")]
        public List<TakeAwayCategoryDTO> Category { get; set; }
        /// <summary>
        /// 外带订单基本信息
        /// </summary>
        [DataMember(Name= "takeaway_info")]
        public TakeAwayInfoDTO TakeAwayInfo { get; set; }
    }

    /// <summary>
    /// Holds the order_id from a response as a plain string.
    /// </summary>
    [DataContract]
    public class RespondTakeAwayInfoDTO
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }
    }
}
