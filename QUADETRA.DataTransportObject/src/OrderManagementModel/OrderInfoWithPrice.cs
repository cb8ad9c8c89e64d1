/*
 * Gives a short per-order record: id, total and real price as strings, plus done and cancel flags
 * as booleans.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class OrderInfoWithPrice
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "real_price")]
        public string RealPrice { get; set; }

        /// <summary>
        /// KcCOrderInfoDTO maps the same "is_done" key to a byte, but here it is a bool.
        /// </summary>
        [DataMember(Name = "is_done")]
        public bool IsDone { get; set; }//是否会挂账

        [DataMember(Name = "is_cancel")]
        public bool IsCancel { get; set; }//是否被撤销
    }
}
