/*
 * Describes one member recharge record: member id and sid, a decimal amount, cashier, Vcode,
 * Charge_ok, replacement flag, type and time, and the platform id. Exception_time and Replace_time
 * are strings rather than DateTime, so any date arithmetic needs parsing first.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PaymentAliwxRechargeDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public string Member_sid { get; set; }
        [DataMember]
        public string Exception_time { get; set; }
        [DataMember]
        public decimal Recharge_amount { get; set; }
        [DataMember]
        public int Cashier_id { get; set; }
        [DataMember]
        public string Vcode { get; set; }
        [DataMember]
        public int Charge_ok { get; set; }
        [DataMember]
        public int Is_replace_charge { get; set; }
        [DataMember]
        public string Replace_type { get; set; }
        [DataMember]
        public string Replace_time { get; set; }
        /// <summary>
        /// 1支付宝 2微信
        /// </summary>
        [DataMember]
        public int Platform_id { get; set; }
    }
}
