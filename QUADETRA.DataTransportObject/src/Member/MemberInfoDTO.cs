using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    /// <summary>
    /// 会员信息
    /// </summary>
    [DataContract]
    public class MemberInfoDTO
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 开卡时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 消费流水号
        /// </summary>
        [DataMember(Name = "sid")]
        public string Sid { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember(Name = "serial_number")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        [DataMember(Name = "account_amount")]
        public string AccountAmount { get; set; }        

        /// <summary>
        /// 积分
        /// </summary>
        [DataMember(Name = "total_point")]
        public string TotalPoint { get; set; }

        /// <summary>
        /// 会员等级
        /// </summary>
        [DataMember(Name = "level_name")]
        public string LevelName { get; set; }
    }

    /// <summary>
    /// 会员支付返回的会员数据
    /// </summary>
    [DataContract]
    public class MemberPayReturn
    {
        /// <summary>
        /// Filled from the "CMember" key of a member payment reply. Unlike MemberInfoDTO, the
        /// balance and points here are numeric types, so a non-numeric value in the reply fails
        /// deserialization.
        /// </summary>
        [DataMember(Name = "CMember")]
        public MemberBriefInfo CMember { get; set; }

        /// <summary>
        /// The wire name "COrder" differs from the property name. Renaming the property is
        /// harmless, but the Name value must stay "COrder".
        /// </summary>
        [DataMember(Name = "COrder")]
        public MemberOrderId COrderServerId { get; set; }
    }

    /// <summary>
    /// 会员支付返回的会员数据
    /// </summary>
    [DataContract]
    public class MemberBriefInfo
    {
        /// <summary>
        /// This is a decimal here, while MemberInfoDTO.AccountAmount is a string. Values cannot be
        /// copied between the two without a parse.
        /// </summary>
        [DataMember(Name = "account_amount")]
        public decimal AccountAmount { get; set; }

        /// <summary>
        /// This is an int, so a fractional point total in the reply cannot be read into it.
        /// </summary>
        [DataMember(Name = "total_point")]
        public int TotalPoint { get; set; }

        [DataMember(Name = "count_point")]
        public int CountPoint { get; set; }
    }

    /// <summary>
    /// This class carries a [DataContract] attribute, like its siblings. The [DataMember]
    /// below therefore follows the same explicit contract applied elsewhere.
    /// </summary>
    [DataContract]
    public class MemberOrderId
    {
        /// <summary>
        /// 服务器返回的ID
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }
    }    

}
