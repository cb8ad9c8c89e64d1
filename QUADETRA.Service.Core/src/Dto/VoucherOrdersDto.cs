/*
 * Data contract for an issued voucher linked by Voucher_id, with mobile, number, active and used
 * flags. Start_time and End_time are DateTime but Created is an int, so the timestamps use
 * different forms.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class VoucherOrdersDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Voucher_id { get; set; }

        [DataMember]
        public int Active { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime Start_time { get; set; }

        [DataMember]
        public DateTime End_time { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Is_use { get; set; }
    }
}
