/*
 * Data contract for the billing details attached to an order: name, mobile, remark, member id and
 * level, and server-side ids.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class TheBillDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Order_id { get; set; }

        [DataMember]
        public string Bill_name { get; set; }

        [DataMember]
        public string Bill_mobile { get; set; }

        [DataMember]
        public string Bill_remark { get; set; }

        [DataMember]
        public int Member_id { get; set; }

        [DataMember]
        public int Member_level { get; set; }

        [DataMember]
        public int Server_id { get; set; }

        /// <summary>
        /// Is_syn is an int flag. Server_id and Server_order_id are held apart from the local Id
        /// and Order_id, so each side keeps its own ids.
        /// </summary>
        [DataMember]
        public int Is_syn { get; set; }

        [DataMember]
        public int Server_order_id { get; set; }
    }
}
