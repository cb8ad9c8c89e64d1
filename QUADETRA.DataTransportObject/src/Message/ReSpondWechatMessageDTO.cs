/*
 * Paged response of WeChat messages: PagingDTO plus a list of message rows. Each row carries a
 * type, content, new flag, sender nickname, member sid, mark, avatar, sex and creation text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Message
{
    [DataContract]
    public class RespondWechatMessageDTO
    {

        [DataMember(Name = "paging")]
        public PagingDTO PagingData { set; get; }

        [DataMember(Name = "list")]
        public List<RespondWechatMessageArrayDTO> ListDatas { set; get; }
    }
    [DataContract]
    public class RespondWechatMessageArrayDTO
    {
        [DataMember(Name = "msg_type")]
        public string MsgType { set; get; }
        [DataMember(Name = "content")]
        public string Content { set; get; }
        /// <summary>
        /// IsNew and UserSex are bools, so each holds only two states. Created stays a string, so
        /// no date parsing happens here.
        /// </summary>
        [DataMember(Name = "is_new")]
        public bool IsNew { set; get; }
        [DataMember(Name = "user_nickname")]
        public string UserNickname { set; get; }
        [DataMember(Name = "member_sid")]
        public string MemberSid { set; get; }
        [DataMember(Name = "mark")]
        public string Mark { set; get; }
        [DataMember(Name = "user_head")]
        public string UserHead { set; get; }
        [DataMember(Name = "user_sex")]
        public bool UserSex { set; get; }
        [DataMember(Name = "created")]
        public string Created { set; get; }
    }
}
