/*
 * Describes a JSON reply that holds a list of orders under "data". Each order carries its goods
 * under "goods", plus an id, a creation date and a total price. The DataMember names set the JSON
 * keys, so a key renamed on the server must be renamed here as well.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.Hall;

namespace LorveZo.DataTransportObject.FastFood
{
    /// <summary>
    /// This is the outer wrapper. No constructor creates the Order list, so it stays null when the
    /// reply has no "data" key.
    /// </summary>
    [DataContract]
    public class RespondGdDTO
    {
        /// <summary>
        /// Data列表
        /// </summary>
        [DataMember(Name = "data")]
        public List<RespondGdInfoDTO> Order
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 通用打印信息
    /// </summary>
    [DataContract]
    public class RespondGdInfoDTO
    {
        /// <summary>
        /// 座位信息
        /// </summary>
        [DataMember(Name = "goods")]
        public System.Collections.ObjectModel.ObservableCollection<OrderGoodDTO> Order
        {
            get;
            set;
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        [DataMember(Name = "id")]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// 订单创建日期
        /// </summary>
        [DataMember(Name = "created")]
        public string CreateDate
        {
            get;
            set;
        }

        /// <summary>
        /// 总价
        /// </summary>
        [DataMember(Name = "total_price")]
        public string Total_Price
        {
            // The price and the date arrive as text and are not parsed here, so any sum or
            // comparison needs a conversion first.
            get;
            set;
        }
    }
}
