/*
 * One page of roll-back orders: Paging holds the paging details and List holds the order entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 订单信息
    /// </summary>
    [DataContract]
    public class RollBackOrdersDTO
    {
        public RollBackOrdersDTO()
        {
            // List starts empty, not null, so a new instance can be filled or looped at once.
            List = new List<RollBackArrayDTO>();
        }

        /// <summary>
        /// 分页
        /// </summary>
        [DataMember(Name = "paging")]
        public RollBackPagingDTO Paging { get; set; }

        /// <summary>
        /// 集合
        /// </summary>
        [DataMember(Name = "list")]
        public List<RollBackArrayDTO> List { get; set; }
    }
}
