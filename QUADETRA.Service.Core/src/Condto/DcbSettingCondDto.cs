using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Paged filter for device settings.
    /// </summary>
    [DataContract]
    public class DcbSettingCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 串口
        /// </summary>
        [DataMember]
        public string SerialPort { get; set; }
        /// <summary>
        /// 自动启动程序 默认启动
        /// </summary>
        [DataMember]
        public SByte AutoStartDcb { get; set; }
        /// <summary>
        /// 自动打印订单设置 0未设置 1不自动 2自动
        /// </summary>
        [DataMember]
        public SByte AutoOrderPrint { get; set; }
        /// <summary>
        /// 结账账单时是否打印订单
        /// </summary>
        [DataMember]
        public SByte CheckoutOrder { get; set; }

    }
}
