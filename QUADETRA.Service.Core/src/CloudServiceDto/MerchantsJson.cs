/*
 * Holds one merchant's settings under the CMerchant property of MerchantsJson, plus two small time
 * types: BusinessTime marks a span with a start and an end TimeObj, each giving an hour and a
 * minute. Every merchant field, coordinates, ratios, prices and on/off switches included, is a
 * string and stays null when not set, so readers parse each value themselves.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// Merchant
    /// </summary>
    public class Merchant
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string name { get; set; }
        public string nation { get; set; }
        public string province_id { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        public string province { get; set; }
        public string city_id { get; set; }
        public string city { get; set; }
        public string distric_id { get; set; }
        /// <summary>
        /// 区县名称
        /// </summary>
        public string distric { get; set; }
        public string address { get; set; }
        public string tel { get; set; }
        public string fax { get; set; }
        public string email { get; set; }
        public string lng { get; set; }
        public string lat { get; set; }
        public string zoom { get; set; }
        public string ticket { get; set; }
        /// <summary>
        /// The ratio, percent and minimum fields are strings; a value such as "0.3" has to be
        /// parsed before any arithmetic.
        /// </summary>
        public string takeway_earnest_ratio { get; set; }
        public string crevertion_earnest_type { get; set; }
        public string crevertion_earnest_ratio { get; set; }
        public string crevertion_earnest_min { get; set; }
        public string crevertion_earnest_percent { get; set; }
        public string pay_seller_email { get; set; }
        public string pay_partner { get; set; }
        public string pay_key { get; set; }
        /// <summary>
        /// pay_is_open, is_open_alipay and is_open_wxpay are strings too, so an on/off check
        /// compares text and must use the same spelling of the value as the source.
        /// </summary>
        public string pay_is_open { get; set; }
        public string theme { get; set; }
        public string industry_id { get; set; }
        public string leader { get; set; }
        public string leader_tel { get; set; }
        public string yd_title { get; set; }
        public string yd_content { get; set; }
        public string yd_img { get; set; }
        public string is_yd { get; set; }
        public string is_wm { get; set; }
        public string open_point { get; set; }
        public string open_level { get; set; }
        public string count_unit { get; set; }
        public string count_type { get; set; }
        public string audit { get; set; }
        public string audit_time { get; set; }
        public string check_fields { get; set; }
        public string uncheck_fields { get; set; }
        public string logo { get; set; }
        public string logo_key { get; set; }
        public string is_free { get; set; }
        public string expiration { get; set; }
        public string order_count_shell_time { get; set; }
        public string master_id_key { get; set; }
        public string created { get; set; }
        public string updated { get; set; }
        public string haswifi { get; set; }
        public string car_space { get; set; }
        public string child_seat { get; set; }
        public string consum_per { get; set; }
        public string mobile_vision { get; set; }
        public string financial_release { get; set; }
        public string is_yd_duanxin { get; set; }
        public string c_main_merchant_id { get; set; }
        /// <summary>
        /// The takeaway price and fee fields are strings as well; compared as text, "10" comes
        /// before "9", so amounts must be parsed before they are compared.
        /// </summary>
        public string takeaway_price { get; set; }
        public string lunchbox_fee_type { get; set; }
        public string lunchbox_pre_fee { get; set; }
        public string distribution_price { get; set; }
        public string allow_takeaway_price { get; set; }
        public string free_takeaway_price { get; set; }
        public string open_member_password { get; set; }
        public string pad_order_type { get; set; }
        public string sn_type { get; set; }
        public string is_open_alipay { get; set; }
        public string is_open_wxpay { get; set; }
        public string is_open_yee_wxpay { get; set; }
        public string takeaway_audit { get; set; }
        public string order_audit { get; set; }
        public string custom_name { get; set; }
        public string qr_url { get; set; }
        public string mei_takeaway_token { get; set; }
        public string mode { get; set; }
    }

    /// <summary>
    /// CMerchant
    /// </summary>
    public class MerchantsJson
    {
        public Merchant CMerchant { get; set; }
    }


    /// <summary>
    /// BusinessTime holds two TimeObj values and does not order them; nothing here checks that end
    /// comes after start, so a span such as 22:00 to 02:00 can be stored as given.
    /// </summary>
    public class BusinessTime
    {
        public TimeObj start { get; set; }
        public TimeObj end { get; set; }
    }
    public class TimeObj
    {
        /// <summary>
        /// hour and minute are strings, so "9" and "09" can both occur and compare unequal as text;
        /// parse both before comparing times.
        /// </summary>
        public string hour { get; set; }
        public string minute { get; set; }
    }
}
