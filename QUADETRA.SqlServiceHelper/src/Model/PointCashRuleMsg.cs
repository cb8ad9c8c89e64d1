/*
 * Wraps the point cash rule in a response with a boolean result, the rule under data, a message
 * and an action string.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// If data is absent from the response, Data stays null, so callers check it before reading the
    /// rule.
    /// </summary>
    [DataContract]
    public class PointCashRuleMsg
    {

        /// <summary>
        /// 结果
        /// </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }


        /// <summary>
        /// 数据
        /// </summary>
        [DataMember(Name = "data")]
        public PointCashRuleModel Data { get; set; }
        
        /// <summary>
        /// 消息
        /// </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
}
