/*
 * Describes an incoming socket message. message_type and timestamp wrap a data block. That block
 * holds the result fields beside a body and a from block. The body carries the action and its
 * optional order, payment and member fields, and the from block names the sender client, group and
 * user. Body.GoodsList reuses GoodInfo and From.Group reuses GroupData from the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.WXSocketModel
{
    [DataContract]
    public class WXMsgModel
    {
        [DataMember(Name = "message_type")]
        public string MessageType { get; set; }
        [DataMember(Name = "data")]
        public Data Data { get; set; }
        /// <summary>
        /// Timestamp is an int here, while WXResponseData2 and WXOrderListModel use long.
        /// </summary>
        [DataMember(Name = "timestamp")]
        public int Timestamp { get; set; }
    }
    [DataContract]
    public class Data
    {
        [DataMember(Name = "result")]
        public string Result { get; set; }
        [DataMember(Name = "result_msg")]
        public string ResultMsg { get; set; }
        [DataMember(Name = "body")]
        public Body Body { get; set; }
        [DataMember(Name = "from")]
        public From From { get; set; }
    }
    [DataContract]
    public class Body
    {
        [DataMember(Name = "action")]
        public string Action { get; set; }
        /// <summary>
        /// 2为微信在线打印客户端，3为外卖平板，4为微信点餐，5餐桌平板，6为微信呼叫客户端，10为内部点餐客户端
        /// </summary>
        [DataMember(Name = "client_id",IsRequired = false)]
        public string ClientId { get; set; }
        /// <summary>
        /// IsRequired = false restates the DataMember default, so any of these keys may be absent.
        /// </summary>
        [DataMember(Name = "name",IsRequired = false)]
        public string Name { get; set; }
        [DataMember(Name = "type",IsRequired = false)]
        public string Type { get; set; }
        [DataMember(Name = "seat_id", IsRequired = false)]
        public string SeatId { get; set; }
        [DataMember(Name = "content", IsRequired = false)]
        public string Content { get; set; }
        /// <summary>
        /// Value-type members such as People and amount read as 0 when their key is missing, so a
        /// zero cannot be told apart from an absent value.
        /// </summary>
        [DataMember(Name = "people", IsRequired = false)]
        public int People { get; set; }
        [DataMember(Name = "remark", IsRequired = false)]
        public string remark { get; set; }

        /// <summary>
        /// Items use the GoodInfo shape, in which remark is a list of groups and components is a
        /// single object.
        /// </summary>
        [DataMember(Name = "goods_list", IsRequired = false)]
        public List<GoodInfo> GoodsList { get; set; }


        [DataMember(Name = "member_id", IsRequired = false)]
        public string member_id { get; set; }

        [DataMember(Name = "voucher_sn", IsRequired = false)]
        public string voucher_sn { get; set; }

        [DataMember(Name = "pay_type", IsRequired = false)]
        public string pay_type { get; set; }
        
        [DataMember(Name = "amount", IsRequired = false)]
        public double amount { get; set; }
        [DataMember(Name = "wx_order_no", IsRequired = false)]
        public string wx_order_no { get; set; }

        /// <summary>
        /// earnest, vcode and is_init_member are held as strings, so any numeric comparison on them
        /// needs parsing first.
        /// </summary>
        [DataMember(Name = "earnest", IsRequired = false)]
        public string Earnest { get; set; }

        [DataMember(Name = "vcode", IsRequired = false)]
        public string Vcode { get; set; }

        [DataMember(Name = "is_init_member", IsRequired = false)]
        public string IsInitMember { get; set; }
    }
    [DataContract]
    public class From
    {
        /// <summary>
        /// 客户端 id
        /// </summary>
        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }
        /// <summary>
        /// group and user_info are optional; when absent they stay null, so readers must check them
        /// before descending.
        /// </summary>
        [DataMember(Name="group",IsRequired=false)]
        public GroupData Group { get; set; }

        [DataMember(Name="user_info",IsRequired=false)]
        public UserInfo UserInfo { get; set; }
    }
    [DataContract]
    public class UserInfo
    {
        [DataMember(Name="name")]
        public string Name { get; set; }
        [DataMember(Name="avatar_url")]
        public string AvatarUrl { get; set; }
    }
}
