/*
 * Carries a flat, DataContract-serialized set of printer-task fields (device sid, IP, task and
 * order ids) and order-good fields (good id, goods id, quantity, price, goods type), plus an
 * Actions string, on top of PageCondDto.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrintOrderGoodsBackCondDto: PageCondDto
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
        /// A decimal, so fractional quantities are kept exactly instead of being rounded to whole
        /// units.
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
