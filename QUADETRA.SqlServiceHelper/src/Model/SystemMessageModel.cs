/*
 * Holds system messages. SystemMessageBody maps one message's fields through DataField names,
 * including its send time as a DateTime and two separate integer ids, while SystemMessageType is a
 * plain id-and-name pair with no field mapping.
 */
using System;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    public class SystemMessageBody
    {
        /// <summary>
        /// 消息Id
        /// </summary>
        [DataField("id")]
        public int Id { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        [DataField("title")]
        public string Title { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        [DataField("content")]
        public string Content { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        [DataField("type")]
        public string Type { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        [DataField("send_time")]
        public DateTime SendTime { get; set; }
        /// <summary>
        /// 是否回复
        /// </summary>
        [DataField("is_reply")]
        public bool IsReply { get; set; }

        /// <summary>
        /// RecordId and MsgId map to different source fields, "record_id" and "msg_id", so they are
        /// not interchangeable.
        /// </summary>
        [DataField("record_id")]
        public int RecordId { get; set; }

        /// <summary>
        /// 接收记录Id
        /// </summary>
        [DataField("msg_id")]
        public int MsgId { get; set; }

    }
    public class SystemMessageType
    {
        public int Id { get; set; }

        public string Name { get; set; }

    }
}
