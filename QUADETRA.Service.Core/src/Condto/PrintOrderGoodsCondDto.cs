/*
 * Carries the same DataContract members as PrintOrderGoodsBackCondDto, on top of PageCondDto:
 * printer-task device sid, IP, task and order ids, the order-good id, goods id, quantity, price
 * and type, and an Actions string.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrintOrderGoodsCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string CPrinterTaskDeviceSid { get; set; }

        [DataMember]
        public string CPrinterTaskIp { get; set; }

        [DataMember]
        public int COrderGoodId { get; set; }

        /// <summary>
        /// Decimal quantity; an unset value reads as 0, which a caller cannot tell apart from an
        /// explicit zero.
        /// </summary>
        [DataMember]
        public decimal COrderGoodGoodsNum { get; set; }

        [DataMember]
        public decimal COrderGoodPrice { get; set; }

        [DataMember]
        public string COrderGoodGoodsType { get; set; }

        [DataMember]
        public int CPrinterTaskOrderId { get; set; }

        [DataMember]
        public int CPrinterTaskId { get; set; }

        [DataMember]
        public int COrderGoodGoodsId { get; set; }

        [DataMember]
        public string Actions { get; set; }
        
        #endregion
    }
}
