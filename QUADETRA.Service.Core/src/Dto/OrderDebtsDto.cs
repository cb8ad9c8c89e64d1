using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// Customer debt tied to an order. Member_id uses 0 to mean a hand-entered debtor, so a real
    /// member id of 0 would be read as "no member".
    /// </summary>
    [DataContract]
    public class OrderDebtsDto
    {
        /// <summary>
        /// Created and Updated below are ints, unlike the DateTime stamps on OrderDto.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 对应order的id
        /// </summary>
        [DataMember]
        public int Order_id { get; set; }
        /// <summary>
        /// 服务员工id
        /// </summary>
        [DataMember]
        public int Staff_id { get; set; }
        /// <summary>
        /// 欠款人账号
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }
        /// <summary>
        /// 欠款人姓名
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 欠款
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }
        /// <summary>
        /// 0，未还，1，已还 2已结账
        /// </summary>
        [DataMember]
        public int Active { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public int Created { get; set; }
        /// <summary>
        /// 最后一次更新时间
        /// </summary>
        [DataMember]
        public int Updated { get; set; }
        /// <summary>
        /// 会员ID 0是未使用会员帐户（手填），否则是会员ID
        /// </summary>
        [DataMember]
        public int Member_id { get; set; }        
    }
}
