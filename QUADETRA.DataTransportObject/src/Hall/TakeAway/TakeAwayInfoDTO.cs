/*
 * Holds a takeaway order's id, contact, address, delivery time, remark and two prices as returned
 * under takeaway_info. The payload keys keep the contect_ spelling, while the properties use
 * Contact.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    [DataContract]
    public class TakeAwayInfoDTO
    {
        [DataMember(Name = "order_id")]
        public string OrderId { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        [DataMember(Name = "contect_name")]
        public string ContactName { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        [DataMember(Name = "contect_phone")]
        public string ContactPhone { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [DataMember(Name = "address")]
        public string Address { get; set; }
        /// <summary>
        /// 送达时间
        /// </summary>
        [DataMember(Name = "ontime")]
        public string Ontime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        /// Both prices are decimal, as in RequestSaveTakeAwayInfoDTO, while Ontime stays text.
        /// </summary>
        [DataMember(Name="takeaway_price")]
        public decimal TakeawayPrice { get; set; }

        [DataMember(Name = "deliver_price")]
        public decimal DeliverPrice { get; set; }
    }
}
