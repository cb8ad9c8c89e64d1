/*
 * Holds one order record read from JSON by Newtonsoft. Each JsonProperty gives the wire key, and
 * those keys mix snake_case and camelCase, so the C# names play no part in binding. The class has
 * no logic: statuses stay raw ints, nested items go into MeituanDiscount and MeituanCart lists,
 * and a key missing from the JSON leaves its property at the default (null, 0 or false).
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WpfClient.Modules.Meituan.Model
{
    /// <summary>
    /// 美团外卖订单
    /// </summary>
    public class MeituanOrder
    {
        /// <summary>
        /// Preformatted text kept beside the numeric OrderTime; nothing here keeps the two in step.
        /// </summary>
        [JsonProperty("order_time_fmt")]
        public string OrderTimeFmt { get; set; }

        [JsonProperty("boxPriceTotal")]
        public double BoxPriceTotal { get; set; }

        [JsonProperty("cartCount")]
        public int CartCount { get; set; }

        [JsonProperty("is_cross_day_pre_order")]
        public int IsCrossDayPreOrder { get; set; }

        [JsonProperty("poi_longitude")]
        public int PoiLongitude { get; set; }

        [JsonProperty("poi_latitude")]
        public int PoiLatitude { get; set; }

        [JsonProperty("delivery_btime_fmt")]
        public string DeliveryBtimeFmt { get; set; }

        /// <summary>
        /// The element type is object, so Newtonsoft fills this list with JToken instances such as
        /// JObject and JValue rather than typed items.
        /// </summary>
        [JsonProperty("tips")]
        public IList<object> Tips { get; set; }

        [JsonProperty("discounts")]
        public IList<MeituanDiscount> Discounts { get; set; }

        [JsonProperty("cartDetailVos")]
        public IList<MeituanCart> CartDetailVos { get; set; }

        [JsonProperty("orderCopyContent")]
        public string OrderCopyContent { get; set; }

        [JsonProperty("total_before")]
        public double TotalBefore { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Raw code; a cast to OrderStatus gives a named member only for 1, 2, 3, 4, 6, 7, 8 or 9.
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("order_time")]
        public long OrderTime { get; set; }

        [JsonProperty("wm_poi_id")]
        public int WmPoiId { get; set; }

        [JsonProperty("recipient_phone")]
        public string RecipientPhone { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// The same order number also arrives as text in WmOrderIdViewStr, and the two are read
        /// independently.
        /// </summary>
        [JsonProperty("wm_order_id_view")]
        public long WmOrderIdView { get; set; }

        [JsonProperty("wm_order_pay_type")]
        public int WmOrderPayType { get; set; }

        [JsonProperty("pay_status")]
        public int PayStatus { get; set; }

        [JsonProperty("self_service")]
        public int SelfService { get; set; }

        [JsonProperty("address_latitude")]
        public int AddressLatitude { get; set; }

        [JsonProperty("address_longitude")]
        public int AddressLongitude { get; set; }

        [JsonProperty("logistics_code")]
        public object LogisticsCode { get; set; }

        /// <summary>
        /// This property has the same name as the LogisticsStatus enum but is an int, so inside
        /// this class the bare name means the property and the enum must be qualified with its
        /// namespace; the enum's named values are 0, 10, 20, 40 and 100.
        /// </summary>
        [JsonProperty("logistics_status")]
        public int LogisticsStatus { get; set; }

        [JsonProperty("order_source")]
        public int OrderSource { get; set; }

        [JsonProperty("total_after")]
        public double TotalAfter { get; set; }

        [JsonProperty("is_pre_order")]
        public int IsPreOrder { get; set; }

        [JsonProperty("user_id")]
        public int UserId { get; set; }

        [JsonProperty("shipping_fee")]
        public double ShippingFee { get; set; }

        [JsonProperty("has_been_invoiced")]
        public int HasBeenInvoiced { get; set; }

        /// <summary>
        /// This flag is a bool, unlike IsPreOrder and the other flags, which are 0/1 ints.
        /// </summary>
        [JsonProperty("is_poi_first_order")]
        public bool IsPoiFirstOrder { get; set; }

        [JsonProperty("poi_name")]
        public string PoiName { get; set; }

        [JsonProperty("recipient_name")]
        public string RecipientName { get; set; }

        [JsonProperty("recipient_address")]
        public string RecipientAddress { get; set; }

        [JsonProperty("invoice_title")]
        public string InvoiceTitle { get; set; }

        [JsonProperty("poi_city_id")]
        public int PoiCityId { get; set; }

        [JsonProperty("num")]
        public int Num { get; set; }

        [JsonProperty("wm_order_id_view_str")]
        public string WmOrderIdViewStr { get; set; }
    }
}
