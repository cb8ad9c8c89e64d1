/*
 * Pairs printer-task members (device sid, ip, order id, task id) with order-line members (line id,
 * goods id, quantity, price, goods type) and an Actions string in one flat contract. Quantity and
 * price are decimal, as on OrderGoodsDto, so they copy across without conversion.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrintOrderGoodsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string CPrinterTask_device_sid { get; set; }
        [DataMember]
        public string CPrinterTask_ip { get; set; }
        [DataMember]
        public int COrderGood_id { get; set; }
        [DataMember]
        public decimal COrderGood_goods_num { get; set; }
        [DataMember]
        public decimal COrderGood_price { get; set; }
        [DataMember]
        public string COrderGood_goods_type { get; set; }
        [DataMember]
        public int CPrinterTask_order_id { get; set; }
        [DataMember]
        public int CPrinterTask_id { get; set; }
        [DataMember]
        public int COrderGood_goods_id { get; set; }
        [DataMember]
        public string Actions { get; set; }
    }
}
