/*
 * ReasonText carries IgnoreDataMember, so data-contract serialization skips it and it is never
 * filled from a reply.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 反结账返回数据
    /// </summary>
    public class RespondBackSettleAccountsDTO
    {
        [IgnoreDataMember]
        public string ReasonText { get; set; }
    }
}
