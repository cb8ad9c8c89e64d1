/*
 * Data contract for the detail view of one hand-over period, filled from the "data" member of the
 * server's JSON reply; each property binds to the snake_case JSON name in its DataMember
 * attribute, and the nested body and print-setting objects deserialize into their own types.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.Composition;


namespace WpfClient.Modules.HandOver.Model
{
    /// <summary>
    /// 项目实体. 
    /// </summary>
    [DataContract]
    public class CurrentHandOverDetailModel
    {
        /// <summary>
        /// 详细信息集合
        /// </summary>
        [DataMember(Name = "body")]
        public BodyDetail Body { get; set; }
        /// <summary>
        /// 收款人
        /// </summary>
        [DataMember(Name = "cashier_name")]
        public string CashierName { get; set; }

        /// <summary>
        /// Start, end and duration stay as the server's strings; nothing here parses them.
        /// </summary>
        [DataMember(Name = "start_time")]
        public String StartTime { get; set; }
        [DataMember(Name = "end_time")]
        public String EndTime { get; set; }

        [DataMember(Name = "duration")]
        public string Duration { get; set; }
        /// <summary>
        /// 打印设置是否显示
        /// </summary>
        [DataMember(Name = "print_setting")]
        public PrintSetting PrintSetting { get; set; }
    }
}
