using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_debug_api_report表
    /// </summary> 
    [DataContract]
    public class DebugApiReportDto
    {
        /// <summary>
        /// Stores an API error text with its address and time.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// api访问地址
        /// </summary> 
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// 报错信
        /// </summary> 
        [DataMember]
        public string Report { get; set; }

        /// <summary>
        /// 时间
        /// </summary> 
        [DataMember]
        public DateTime Created { get; set; }
    }
}
