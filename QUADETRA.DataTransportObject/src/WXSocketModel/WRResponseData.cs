/*
 * Models the JSON shapes of socket replies. One is a flat envelope with method, version, sender,
 * client id and an encrypted string. Another is a nested action/data/timestamp reply whose
 * constructors prebuild the config tree, and the last is a token result. Wire names come from each
 * DataMember Name, so C# names can change freely but those strings cannot.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.WXSocketModel
{
    [DataContract]
    public class WXResponseData
    {
        /// <summary>
        /// 动作
        /// </summary>
        [DataMember(Name = "method")]
        public string Method { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }
        /// <summary>
        /// 发送者
        /// </summary>
        [DataMember(Name = "from")]
        public string From { get; set; }
        /// <summary>
        /// 加密串
        /// </summary>
        [DataMember(Name = "encrypt_str")]
        public string EncryptStr { get; set; }
        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }
    }
    [DataContract]
    public class WXResponseData2
    {
        public WXResponseData2()
        {
            // Constructing this cascades through Data2, ConfigData and NoticeData, so a new
            // instance already has data.config.notice.login and logout, each holding empty client
            // and group arrays.
            this.Data = new Data2();
        }

        [DataMember(Name = "action")]
        public string Action { get; set; }
        [DataMember(Name = "data")]
        public Data2 Data { get; set; }
        [DataMember(Name = "timestamp")]
        public long Timestamp { get; set; }
    }
    [DataContract]
    public class Data2
    {
        public Data2()
        {
            Config = new ConfigData();
            // GroupData has no constructor, so AutoMaster, Join and Position start null, as does
            // Token.
            Group = new GroupData();
        }
        [DataMember(Name = "config")]
        public ConfigData Config { get; set; }
        [DataMember(Name = "group")]
        public GroupData Group { get; set; }
        [DataMember(Name = "token")]
        public string Token { get; set; }
    }
    [DataContract]
    public class ConfigData
    {
        public ConfigData()
        {
            this.Notice = new NoticeData();
        }
        [DataMember(Name = "notice")]
        public NoticeData Notice { get; set; }
    }
    [DataContract]
    public class NoticeData
    {
        public NoticeData()
        {
            this.Login = new LogData();
            this.Logout = new LogData();
        }
        [DataMember(Name = "login")]
        public LogData Login { get; set; }
        [DataMember(Name = "logout")]
        public LogData Logout { get; set; }
    }
    [DataContract]
    public class GroupData
    {
        /// <summary>
        /// Typed as System.Array, so the contract does not fix the element type; LogData assigns
        /// string arrays.
        /// </summary>
        [DataMember(Name = "auto_master")]
        public Array AutoMaster { get; set; }
        [DataMember(Name = "join")]
        public Array Join { get; set; }
        [DataMember(Name = "position")]
        public string Position { get; set; }
    }
    [DataContract]
    public class LogData
    {
        public LogData()
        {
            // Code that reads a new LogData sees zero-length arrays here instead of null.
            this.Client = new string[] { };
            this.Group = new string[] { };
        }
        [DataMember(Name = "client")]
        public Array Client { get; set; }
        [DataMember(Name = "group")]
        public Array Group { get; set; }
    }
    [DataContract]
    public class TokenData
    {
        /// <summary>
        /// Token reply shape; result and result_msg are kept as strings.
        /// </summary>
        [DataMember(Name = "result")]
        public string Result { get; set; }
        [DataMember(Name = "result_msg")]
        public string ResultMsg { get; set; }
        [DataMember(Name = "token")]
        public string Token { get; set; }
    }
}
