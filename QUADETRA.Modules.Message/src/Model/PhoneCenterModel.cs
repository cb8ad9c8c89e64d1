using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace WpfClient.Moudlues.Message.Model
{
    /// <summary>
    /// Same result/data/msg/action envelope as the other responses, carrying call records.
    /// </summary>
    [DataContract]
    public class PhoneCenterModel
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary>
        /// 结果数据
        /// </summary>
        [DataMember(Name = "data")]
        public PhoneData Data { get; set; }
        /// <summary>
        /// 返回消息
        /// </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary>
        /// 跳转html
        /// </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    /// <summary>
    /// One phone call record; the call length and time come through as strings and are not parsed
    /// here.
    /// </summary>
    [DataContract]
    public class PhoneRecords
    {
        /// <summary>
        /// 会员id
        /// </summary>
        [DataMember(Name = "member_id")]
        public string MemberId { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }
        /// <summary>
        /// 是否为会员
        /// </summary>
        [DataMember(Name = "is_member")]
        public bool IsMember { get; set; }
        /// <summary>
        /// 是否接听
        /// </summary>
        [DataMember(Name = "is_answer")]
        public bool IsAnswer { get; set; }
        /// <summary>
        /// 是否回复通话
        /// </summary>
        [DataMember(Name = "is_reply")]
        public bool IsReply { get; set; }
        /// <summary>
        /// 通话时间
        /// </summary>
        [DataMember(Name = "talk_time_length")]
        public string TalkTimeLength { get; set; }
        /// <summary>
        /// 来电时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }
        /// <summary>
        /// Member level name and member name; nothing in this class makes them depend on IsMember.
        /// </summary>
        [DataMember(Name = "level_name")]
        public string LevelName { get; set; }
        [DataMember(Name = "member_name")]
        public string MemberName { get; set; }
    }

    /// <summary>
    /// Call record list and paging for one page of GetPhoneRecords.
    /// </summary>
    [DataContract]
    public class PhoneData
    {
        /// <summary>
        /// 通话记录集合
        /// </summary>
        [DataMember(Name = "list")]
        public IList<PhoneRecords> List { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }
    }
}
