/*
 * Wraps the print result as a list of strings under the print key; the list stays null when the
 * key is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.HandOver
{
    [DataContract]
    public class RespondHandOverPrintDTO
    {        
        /// <summary>
        /// 打印返回内容
        /// </summary>
        [DataMember(Name="print")]
        public List<string> ResultDatas { get; set; }
    }
}
