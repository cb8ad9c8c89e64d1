/*
 * Builds a text message body whose keys are msgtype, text with content, and at with atMobiles and
 * isAtAll. DingLinkText and DingLinkAtModel nest under DingLinkModel, and their members keep their
 * lowercase key names.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;
namespace LorveZo.SqlServiceHelper.Model
{
    [DataContract]
    public class DingLinkModel
    {
        /// <summary>
        /// 接口类型
        /// </summary>
        [SerializerJosn("msgtype", true)]
        [DataMember(Name = "msgtype")]
        public string msgtype { get; set; }

        /// <summary>
        /// 发送内容
        /// </summary>
        [SerializerJosn("text", true)]
        [DataMember(Name = "text")]
        public DingLinkText text { get; set; }

        /// <summary>
        /// @人特殊指定
        /// </summary>
        [SerializerJosn("at", true)]
        [DataMember(Name = "at")]
        public DingLinkAtModel At { get; set; }

    }

    /// <summary>
    /// A null atMobiles is still written under DataContract serialization, because DataMember emits
    /// default values unless EmitDefaultValue is false.
    /// </summary>
    [DataContract]
    public class DingLinkAtModel
    {
        /// <summary>
        /// @手机号[],如果传递的话
        /// </summary>
        [SerializerJosn("atMobiles", true)]
        [DataMember(Name = "atMobiles")]
        public string [] atMobiles { get; set; }

        /// <summary>
        /// @所有人
        /// </summary>
        [SerializerJosn("isAtAll", true)]
        [DataMember(Name = "isAtAll")]
        public bool isAtAll { get; set; }
    }

    /// <summary>
    /// Content is the only field, sent as the key content inside text.
    /// </summary>
    [DataContract]
    public class DingLinkText
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        [SerializerJosn("content", true)]
        [DataMember(Name = "content")]
        public string content { get; set; }
    }

}
