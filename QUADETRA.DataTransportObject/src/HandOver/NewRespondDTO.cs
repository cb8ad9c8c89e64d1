using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 前台营业大类及其簿记流水
    /// </summary>
    [DataContract]
    public class NewRespondDTO
    {
        /// <summary>
        /// 前台营业大类名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 簿记流水的详细
        /// </summary>
        [DataMember(Name = "items")]
        public List<string> Items { get; set; }
    }
}
