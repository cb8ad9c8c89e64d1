/*
 * Data contract for a per-customer call tally that holds a user id, a mobile number, a member id
 * and an integer Num.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_call_count表
    /// </summary> 
    [DataContract]
    public class CallCountDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int User_id { get; set; }

        /// <summary>
        /// 顾客手机号
        /// </summary> 
        [DataMember]
        public string Mobile { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary> 
        [DataMember]
        public int Member_id { get; set; }

        /// <summary>
        /// 呼叫数量
        /// </summary> 
        [DataMember]
        public int Num { get; set; }

        /// <summary>
        /// Created and Updated are plain integers rather than DateTime, so any conversion to a time
        /// is left to callers.
        /// </summary>
        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }
    }
}
