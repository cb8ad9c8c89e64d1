/*
 * Holds one pushed delivery-status message and maps its snake_case JSON keys onto properties
 * through Newtonsoft attributes; order_id, created and riding_distance are read as plain integers.
 */
using Newtonsoft.Json;

namespace LorveZo.DataTransportObject
{
    public class FengNiaoPushMsg
    {
        /// <summary>
        /// 20 无人配送订单已确认
        ///35 配送员已赶往商家处
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// 平台订单编号
        /// </summary>
        [JsonProperty("order_id")]
        public int ServerCOrderId { get; set; }

        /// <summary>
        /// 订单下单时间
        /// </summary>
        [JsonProperty("created")]
        public int Created { get; set; }

        /// <summary>
        /// NewCreated, LocalOrderId, Sn and PayType carry no JsonProperty, so Newtonsoft matches
        /// them by property name, and a push that lacks those keys leaves them null or zero.
        /// </summary>
        public string NewCreated { get; set; }
      
        /// <summary>
        /// 取货通知，有无人配送订单已取货物的时候，蜂鸟服务器推送一次数据
        /// </summary>
        [JsonProperty("distribution")]
        public string Content { get; set; }


        [JsonProperty("driver_name")]
        public string DriverName { get; set; }

        [JsonProperty("driver_mobile")]
        public string DriverMobile { get; set; }

        [JsonProperty("riding_distance")]
        public int RidingDistance { get; set; }

        /// <summary>
        /// 本地订单id
        /// </summary>
        public int LocalOrderId { get; set; }

        public string Sn { get; set; }

        public string PayType { get; set; }

    }
}
