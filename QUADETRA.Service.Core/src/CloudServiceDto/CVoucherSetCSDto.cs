/*
 * Wraps a list of entries, each holding one VouchersDto under the CVoucher key.
 */
using System.Collections.Generic;

namespace LorveZo.Service.Core.CloudServiceDto
{
    public class VoucherSetCSDto
    {
        public List<CVoucherJson> voucher { get; set; }
    }

    public class CVoucherJson
    {
        public Dto.VouchersDto CVoucher { get; set; }
    }
}
