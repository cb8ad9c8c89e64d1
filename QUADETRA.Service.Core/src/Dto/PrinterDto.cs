using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// A printer set up for a store. Unlisted paper sizes fall back to the defaults named below.
    /// </summary>
    [DataContract]
    public class PrinterDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// /打印机IP地址,仅限CUPS类型
        /// </summary>
        [DataMember]
        public string Ip { get; set; }
        /// <summary>
        /// 打印张数
        /// </summary>
        [DataMember]
        public int Times { get; set; }
        [DataMember]
        public int Active { get; set; }
        [DataMember]
        public string Mark { get; set; }
        /// <summary>
        /// 门店ID，正式字段
        /// </summary>
        [DataMember]
        public int Server_id { get; set; }
        /// <summary>
        /// 打印机类型
        /// </summary>
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// 打印机名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 打印机品牌/类型
        /// </summary>
        [DataMember]
        public string Brand { get; set; }
        /// <summary>
        /// 打印纸宽度,默认58mm
        /// </summary>
        [DataMember]
        public string Paper_width { get; set; }
        /// <summary>
        /// 打印纸高度，默认wap
        /// </summary>
        [DataMember]
        public string Paper_height { get; set; }
        /// <summary>
        /// 面单是否打印二维码
        /// </summary>
        [DataMember]
        public int Is_print_code { get; set; }
        /// <summary>
        /// 面单是否打印标签
        /// </summary>
        [DataMember]
        public int Is_print_label { get; set; }
    }

}
