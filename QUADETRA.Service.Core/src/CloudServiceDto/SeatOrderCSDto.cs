/*
 * Describes a seat order: SeatOrderCSDto gathers a seat_order object, a list of ordered products,
 * a list of price records and a member. COrderJson lays out a full order with its prices,
 * discounts and flags, CSeatOrder carries a seat_id and an order_id, and CSeat holds the basic
 * seat fields. All fields of these three types are strings.
 */
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core.CloudServiceDto;

namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// COrder
    /// </summary>
    public class COrderJson
    {
        public string id { get; set; }
        public string point { get; set; }
        public string is_done { get; set; }
        public string is_cancel { get; set; }
        public string created { get; set; }
        public string check_time { get; set; }
        public string has_bill { get; set; }
        public string staff_id { get; set; }
        public string cashier_id { get; set; }
        public string member_discount { get; set; }
        public string voucher_discount { get; set; }
        public string other_discount { get; set; }
        public string service_charge { get; set; }
        public string payment_type { get; set; }
        public string is_refund { get; set; }
        public string vcode { get; set; }
        public string bank_info { get; set; }
        public string feature_discount { get; set; }
        public string sn { get; set; }
        public string main_order { get; set; }
        public string action_discount { get; set; }
        public string user_id { get; set; }
        /// <summary>
        /// The price and discount fields are all strings, so total_price, discount, real_price and
        /// final_price must be parsed before any arithmetic; "100.00" and "20" parse to 100 and 20,
        /// yet as text "100.00" sorts before "20".
        /// </summary>
        public string total_price { get; set; }
        public string discount { get; set; }
        public string real_price { get; set; }
        public string pre_price { get; set; }
        public string final_price { get; set; }
        public string voucher_order_id { get; set; }
        public string tax { get; set; }
        public string round_price { get; set; }
        public string active { get; set; }
        public string exchange_id { get; set; }
        public string spec_type { get; set; }
        public string order_type { get; set; }
        public string custom_pay_id { get; set; }
        public string updated { get; set; }
        public string server_change_times { get; set; }
        public string auto_fix { get; set; }
        public string from { get; set; }
        public string device_sid { get; set; }
        public string cash_coupon { get; set; }
        public string accumulate { get; set; }
        public string mark { get; set; }
        public string give_goods_discount { get; set; }
    }

    /// <summary>
    /// CSeatOrder
    /// </summary>
    public class CSeatOrder
    {
        /// <summary>
        /// seat_id and order_id are strings like the id fields of CSeat and COrderJson, so matching
        /// them compares text; "7" and "07" would not match.
        /// </summary>
        public string id { get; set; }
        public string seat_id { get; set; }
        public string order_id { get; set; }
        public string persons { get; set; }
        public string mark { get; set; }
        public string earnest { get; set; }
        public string is_pay { get; set; }
        public string created { get; set; }
    }

    /// <summary>
    /// CSeat
    /// </summary>
    public class CSeat
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string no { get; set; }
        public string qrcode_random { get; set; }
        public string maximum { get; set; }
        public string c_room_type_id { get; set; }
        public string active { get; set; }
        public string reservation_id { get; set; }
    }
    public class SeatOrderCSDto
    {
        /// <summary>
        /// seat_order and CMember are single objects, while order_product and COrderPriceRecord are
        /// lists; a reader checks the first two for null and the lists for null or empty.
        /// </summary>
        public Seat_order seat_order { get; set; }
        public List<Order_productItem> order_product { get; set; }
        public List<COrderPriceRecordItem> COrderPriceRecord { get; set; }
        public CMember CMember { get; set; }
    }
}
