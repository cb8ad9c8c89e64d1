/*
 * Holds one delivery status update for an order, read from JSON: the order key, the delivery
 * status code, when it took effect, and the courier's name and phone. All properties are plain
 * get/set pairs bound by their JsonProperty keys.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models.Order
{
    public class MeidaShipping
    {
        #region 订单号
        /// <summary>
        /// A long, matching the type of MeidaOrder.OrderId, so the two can be compared directly.
        /// </summary>
        private long _orderId;
        [JsonProperty("orderId")]
        public long OrderId
        {
            get => _orderId;
            set => _orderId = value;
        }
        #endregion

        #region 配送状态 : 1配送订单发送，2配送中，3配送完成，4配送异常并取消（配送异常一般是出现意外情况，配送无法继续下去，需要由运营方人工进行处理，如联系用户，线下补送）
        /// <summary>
        /// A raw int; codes outside 1 to 4 still deserialize unchanged.
        /// </summary>
        private int _shippingStatus;
        [JsonProperty("shippingStatus")]
        public int ShippingStatus
        {
            get => _shippingStatus;
            set => _shippingStatus = value;
        }
        #endregion

        #region 状态时间
        private long _time;
        [JsonProperty("time")]
        public long Time
        {
            get => _time;
            set => _time = value;
        }
        #endregion

        #region 配送员姓名
        private string _dispatcherName;
        [JsonProperty("dispatcherName")]
        public string DispatcherName
        {
            get => _dispatcherName;
            set => _dispatcherName = value;
        }
        #endregion

        #region 配送员手机号，如有固话格式为：区号+“-”+号码+“-”+分机号
        /// <summary>
        /// A string, so the landline form with dashes and an extension fits here, where a numeric
        /// type would fail to bind.
        /// </summary>
        private string _dispatcherMobile;
        [JsonProperty("dispatcherMobile")]
        public string DispatcherMobile
        {
            get => _dispatcherMobile;
            set => _dispatcherMobile = value;
        }
        #endregion
    }
}
