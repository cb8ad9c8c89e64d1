/*
 * Data contract deriving from PageCondDto for one call record, tying a verification code to a
 * call-count entry with answer and reply flags, a talk length and two int timestamps.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CallRecordsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 验证码
        /// </summary>
        [DataMember]
        public string Vcode { get; set; }
        /// <summary>
        /// 请求号码ID
        /// </summary>
        [DataMember]
        public int CCallCountId { get; set; }
        /// <summary>
        /// 是否应答：0，未应答；1,应答
        /// </summary>
        [DataMember]
        public SByte IsAnswer { get; set; }
        /// <summary>
        /// 是否回复验证码：0，未回复；1,回复
        /// </summary>
        [DataMember]
        public SByte IsReply { get; set; }
        /// <summary>
        /// TalkTimeLength is a string, so this class enforces no unit or numeric format and callers
        /// must agree on how it is written.
        /// </summary>
        [DataMember]
        public string TalkTimeLength { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public int Created { get; set; }
        /// <summary>
        /// Updated is an int like Created, so both hold whatever integer time encoding the writer
        /// uses, and either one is 0 when omitted.
        /// </summary>
        [DataMember]
        public int Updated { get; set; }

    }
}
