using System.Linq;

namespace LorveZo.DataTransportObject.Hall.TakeAway
{
    /// <summary>
    /// Save request for takeaway details. It is serialized through SerializerJosn names.
    /// </summary>
    public class RequestSaveTakeAwayInfoDTO
    {
        [SerializerJosn("address", true)]
        public string Address { get; set; }
        /// <summary>
        /// The wire name is spelled "contect_name", and the server expects that spelling.
        /// </summary>
        [SerializerJosn("contect_name", true)]
        public string ContactName { get; set; }

        private string _contactPhone;
        [SerializerJosn("contect_phone", true)]
        public string ContactPhone
        {
            get { return _contactPhone; }
            set
            {
                // A value containing any character other than digits, spaces, dashes or a plus
                // sign is silently dropped and the previous number kept. Null and empty strings
                // are accepted. "138x" is ignored, while "138" is stored.
                if (value != null && value.Any(c => !char.IsDigit(c) && c != ' ' && c != '-' && c != '+')) return;
                _contactPhone = value;
            }
        }
        [SerializerJosn("mark", true)]
        public string Mark { get; set; }
        [SerializerJosn("ontime", true)]
        public string OnTime { get; set; }
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }
        /// <summary>
        /// The prices are decimals here to avoid floating rounding on money values.
        /// </summary>
        [SerializerJosn("takeaway_price", true)]
        public decimal TakeawayPrice { get; set; }
        [SerializerJosn("deliver_price", true)]
        public decimal DeliverPrice { get; set; }
    }
}
