/*
 * Reads a third-party platform config record. It holds an id, a type, the store's restaurant id,
 * an outside store id, a consumer key and secret, and an update time kept as text.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// The key tp_Restaurant_Id keeps its mixed case and updateTime is camelCase, so both must
    /// match the server exactly. Consumer_Key and Consumer_Secret are held as plain strings.
    /// </summary>
    [DataContract]
    public class RespondThirdPartConfigDTO
    {
        /// <summary>
        /// 1，默认
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 1，默认
        /// </summary>
        [DataMember(Name = "type")]
        public int Type { get; set; }

        /// <summary>
        /// 1，默认
        /// </summary>
        [DataMember(Name = "restaurant_id")]
        public int Restaurant_Id { get; set; }

        /// <summary>
        /// 12345，美团饿了么进店标识，需确保该值在百度糯米全局唯一
        /// </summary>
        [DataMember(Name = "tp_Restaurant_Id")]
        public string Tp_Restaurant_Id { get; set; }

        /// <summary>
        /// YOUR_API_KEY，请替换为自研发发HI平台时生成的API Key
        /// </summary>
        [DataMember(Name = "consumer_key")]
        public string Consumer_Key { get; set; }

        /// <summary>
        /// YOUR_API_SECRET，请替换为自研发HI平台时生成的API Secret
        /// </summary>
        [DataMember(Name = "consumer_secret")]
        public string Consumer_Secret { get; set; }

        /// <summary>
        /// 2014-12-14T15:00:01+08:00
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; }
    }
}
