/*
 * Data-contract filter for merchants, derived from PageCondDto, carrying a wide set of merchant
 * settings. These cover payment account fields, takeaway pricing and earnest ratios, ordering and
 * audit switches, location ids, QR data and a takeaway token. Flags are sbyte or int and money
 * values are decimal. Unset members arrive as 0 or null, so a 0 flag cannot be told apart from one
 * never sent.
 */
using LorveZo.Service.Core.Dto;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class MerchantsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Ticket { get; set; }

        /// <summary>
        /// TakewayEarnestRatio is an int while CrevertionEarnestRatio is a decimal, so only the
        /// latter can carry a fractional ratio such as 0.5.
        /// </summary>
        [DataMember]
        public int TakewayEarnestRatio { get; set; }

        [DataMember]
        public decimal CrevertionEarnestRatio { get; set; }

        [DataMember]
        public string PaySellerEmail { get; set; }

        [DataMember]
        public string PayPartner { get; set; }

        [DataMember]
        public string PayKey { get; set; }

        [DataMember]
        public sbyte PayIsOpen { get; set; }

        [DataMember]
        public int IndustryId { get; set; }

        [DataMember]
        public sbyte IsYd { get; set; }

        [DataMember]
        public sbyte IsWm { get; set; }

        [DataMember]
        public string CountUnit { get; set; }

        [DataMember]
        public string CountType { get; set; }

        [DataMember]
        public string Logo { get; set; }

        [DataMember]
        public string LogoKey { get; set; }

        /// <summary>
        /// IsFree is an int while the neighbouring switches are sbyte, so it accepts values outside
        /// -128 to 127.
        /// </summary>
        [DataMember]
        public int IsFree { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public string SnType { get; set; }

        /// <summary>
        /// TakeawayPrice, AllowTakeawayPrice and FreeTakeawayPrice are decimal, so amounts such as
        /// 12.50 are held exactly.
        /// </summary>
        [DataMember]
        public decimal TakeawayPrice { get; set; }

        [DataMember]
        public decimal AllowTakeawayPrice { get; set; }

        [DataMember]
        public decimal FreeTakeawayPrice { get; set; }

        [DataMember]
        public sbyte OpenMemberPassword { get; set; }

        [DataMember]
        public string PadOrderType { get; set; }

        [DataMember]
        public sbyte IsOpenAlipay { get; set; }

        [DataMember]
        public sbyte IsOpenWxpay { get; set; }

        [DataMember]
        public sbyte IsOpenYeeWxpay { get; set; }

        [DataMember]
        public sbyte TakeawayAudit { get; set; }

        [DataMember]
        public sbyte OrderAudit { get; set; }

        [DataMember]
        public sbyte OpenPoint { get; set; }

        /// <summary>
        /// ProvinceId, CityId and DistricId are separate ints, and a 0 in any of them cannot be
        /// told apart from an omitted level.
        /// </summary>
        [DataMember]
        public int ProvinceId { get; set; }

        [DataMember]
        public int CityId { get; set; }

        [DataMember]
        public int DistricId { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string CustomName { get; set; }

        [DataMember]
        public string QrTicket { get; set; }

        [DataMember]
        public string QrUrl { get; set; }

        [DataMember]
        public string MeiTakeawayToken { get; set; }
    }
}
