/*
 * Data contract for one cash rule tied to a voucher by Voucher_id. Min, Max and Value are
 * decimals, and this type makes no check that Min is not above Max.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class VoucherCashRulesDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Voucher_id { get; set; }

        [DataMember]
        public decimal Min { get; set; }

        [DataMember]
        public decimal Max { get; set; }

        [DataMember]
        public decimal Value { get; set; }
    }
}
