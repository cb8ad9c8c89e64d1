using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace WpfClient.Moudlues.Message.Model
{
    /// <summary>
    /// 微信消息
    /// </summary>
    [DataContract]
    public class WeChatMessageModel
    {
        /// <summary>
        /// Envelope for the WeChat list; Data may be absent when Result is false.
        /// </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary>
        /// 结果数据
        /// </summary>
        [DataMember(Name = "data")]
        public WeChatData Data { get; set; }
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
    /// One page of WeChat conversations with its paging info.
    /// </summary>
    [DataContract]
    public class WeChatData
    {
        /// <summary>
        /// 微信消息集合
        /// </summary>
        [DataMember(Name = "list")]
        public IList<WeChatBody> List { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging { get; set; }
    }

    /// <summary>
    /// One conversation row per WeChat user, with the latest message fields and the unread count.
    /// </summary>
    [DataContract]
    public class WeChatBody
    {
        /// <summary>
        /// 编号
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }
        /// <summary>
        /// 微信名称
        /// </summary>
        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }
        /// <summary>
        /// 微信头像
        /// </summary>
        [DataMember(Name = "headimgurl")]
        public string Headimgurl { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [DataMember(Name = "sex")]
        public string Sex { get; set; }
        /// <summary>
        /// 是否为会员
        /// </summary>
        [DataMember(Name = "is_member")]
        public bool IsMember { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        [DataMember(Name = "member_mobile")]
        public string MemberMobile { get; set; }
        /// <summary>
        /// 未读数量
        /// </summary>
        [DataMember(Name = "not_read_msg_num")]
        public int NotReadMsgNum { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "remark")]
        public string Remark { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        [DataMember(Name = "message_content")]
        public string MessageContent { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        [DataMember(Name = "message_created")]
        public string MessageCreated { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        [DataMember(Name = "message_msg_type")]
        public string MessageMsgType { get; set; }
    }
}
