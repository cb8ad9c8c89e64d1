/*
 * Describes one print job sent to the printer named by Ip, holding content, status flags, timing,
 * mode, an order link, repeat settings, copy count, label printer details and a payment id.
 * Created and Print_time are plain ints rather than DateTime, so any time conversion happens
 * outside this type.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrinterTaskDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Is_done { get; set; }
        /// <summary>
        /// 打印机IP地址或SN号
        /// </summary>
        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public int Print_time { get; set; }
        [DataMember]
        public int Is_succ { get; set; }
        [DataMember]
        public string Failure_msg { get; set; }
        /// <summary>
        /// 打印机模式
        /// </summary>
        [DataMember]
        public int Print_type { get; set; }
        /// <summary>
        /// Order_id and Payment_id are plain ints, so when either is never set it holds 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int Order_id { get; set; }
        /// <summary>
        /// 是否第二单重复打印
        /// </summary>
        [DataMember]
        public int Print_repeat { get; set; }
        /// <summary>
        /// 二次打印张数
        /// </summary>
        [DataMember]
        public int Print_repeat_times { get; set; }
        [DataMember]
        public int Times { get; set; }
        /// <summary>
        /// 标签打印机名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 标签打印机SN号
        /// </summary>
        [DataMember]
        public string Device_sid { get; set; }
        [DataMember]
        public int Payment_id { get; set; }
    }
}
