/*
 * Request body that reports a task result: token, device SID, task id and response data as
 * strings, plus a debug flag. Each property uses the same key in SerializerJosn and DataMember,
 * with true as the SerializerJosn second argument.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;


namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// The debug flag key here is debug_test with an underscore, unlike debugtest in the payment
    /// models. Copying a field across keeps each model's own key.
    /// </summary>
    [DataContract]
    public class PushTaskModel
    {

        /// <summary>
        /// 令牌{需要加密}
        /// </summary>
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        /// <summary>
        /// 设备SID{需要加密}
        /// </summary>
        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// 任务ID{需要加密}
        /// </summary>
        [SerializerJosn("task_id", true)]
        [DataMember(Name = "task_id")]
        public string TaskId { get; set; }

        /// <summary>
        /// 响应数据{需要加密}
        /// </summary>
        [SerializerJosn("response_data", true)]
        [DataMember(Name = "response_data")]
        public string ResponseData { get; set; }

        /// <summary>
        /// 是否调试请求{需要加密}
        /// </summary>
        [SerializerJosn("debug_test", true)]
        [DataMember(Name = "debug_test")]
        public int DebugTest { get; set; }

    }
}
