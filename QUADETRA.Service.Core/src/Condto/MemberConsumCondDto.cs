/*
 * A standalone DataContract that pages one member's records itself through PageIndex and PageSize
 * rather than inheriting PageCondDto; SearchType is a plain string, so deserialization does not
 * check it against the listed codes.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// 会员消费记录：区分充值消费记录、积分消费记录、信息消费记录
    /// </summary>
    [DataContract]
    public class MemberConsumCondDto
    {
        [DataMember]
        public int MemberId { get; set; }
        /// <summary>
        /// 积分：point  充值记录:cz  信息消费：spend 
        /// </summary>
        [DataMember]
        public string SearchType { get; set; }
        [DataMember]
        public int PageIndex { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
