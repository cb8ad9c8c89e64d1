/*
 * Holds one string read from the action key; no other keys are mapped.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.LoginModel
{
    /// <summary>
    /// 服务器登陆进度
    /// </summary>
    [DataContract]
    public class RespondProgress
    {
        [DataMember(Name="action")]
        public string Action { get; set; }
    }
}
