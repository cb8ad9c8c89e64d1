/*
 * Holds checkout order data as plain auto-properties with no logic: amounts and discounts as
 * doubles, identifiers, times and results as strings, all settable and unchecked.
 */
namespace LorveZo.WpfClient.Booter.Shell.MiniProgram
{
    public class CheckoutRequestJson
    {

        public double Amount { get; set; }
        public string Id { get; set; }
        public string Sid { get; set; }
        public string LevelName { get; set; }
        public string Mobile { get; set; }
        public string Name { get; set; }
        public double Point { get; set; }
        /// <summary>
        /// The order time is kept as a string, so no date format is parsed or enforced here.
        /// </summary>
        public string  OrderCreateTime { get; set; }

        public string Sn { get; set; }
        public string Result { get; set; }
        public string ResultMsg { get; set; }
        public string ClientId { get; set; }

  
        /// <summary>
        /// Each discount and price is an independent double; the class never derives FinalPrice or
        /// TotalPrice from them, so nothing keeps them consistent.
        /// </summary>
        public double MemberDiscount { get; set; }

        public double ChangePrice { get; set; }

        public double VoucherDiscount { get; set; }
        public double ActionDiscount { get; set; }

        public double GiveDiscount { get; set; }

        public double CashCouponDiscount { get; set; }

        public double RoundDiscount { get; set; }

        public double ServicePrice { get; set; }

        public double RealPrice { get; set; }

        public double FinalPrice { get; set; }

        public double TotalPrice { get; set; }

        public double Earnest { get; set; }

        /// <summary>
        /// These two names differ in casing from the rest, so case-sensitive serializers map them
        /// only to keys spelled exactly this way.
        /// </summary>
        public string serial_number { get; set; }

        public string payInfo { get; set; }
    }
}
