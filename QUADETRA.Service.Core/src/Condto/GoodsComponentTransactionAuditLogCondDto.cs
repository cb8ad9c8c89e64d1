/*
 * Data contract deriving from PageCondDto with the same eleven int members, by name, as
 * GoodsComponentTransactionLogCondDto, but without their summaries.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class GoodsComponentTransactionAuditLogCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int COrderGoodsId { get; set; }
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int DishKitchenStatus { get; set; }
        /// <summary>
        /// IsChuancai and IsChoose are ints used as flags, so any integer value is accepted.
        /// </summary>
        [DataMember]
        public int IsChuancai { get; set; }
        [DataMember]
        public int GoodsId { get; set; }
        [DataMember]
        public int IsChoose { get; set; }
        [DataMember]
        public int ChooseId { get; set; }
        [DataMember]
        public int GoodsNum { get; set; }
        /// <summary>
        /// UpdateTime is an int, not a DateTime, so it carries a plain number and reads 0 when
        /// absent.
        /// </summary>
        [DataMember]
        public int UpdateTime { get; set; }
        [DataMember]
        public int KindsId { get; set; }

    }
}
