/*
 * Two plain data classes that Newtonsoft.Json fills from, or writes to, an order payload.
 * MeidaOrder carries the order header, store, recipient, delivery and money fields, and OrderFood
 * describes one dish line, reached through MeidaOrder.OrderFoods. Each property is a bare get/set
 * over a private field with no validation, conversion or change notification, so whatever the JSON
 * holds is stored as is. The JsonProperty names are the wire keys and must match exactly. Keys
 * missing from the payload leave numbers at 0 and strings and the food list at null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    /// <summary>
    /// Flags and status codes are raw ints rather than enums, so a value outside the codes listed
    /// in the region comments still deserializes without error and reaches whatever reads it.
    /// </summary>
    public class MeidaOrder
    {
        #region 订单创建时间的时间戳(单位:秒)
        /// <summary>
        /// Seconds since the Unix epoch, so convert it with DateTimeOffset.FromUnixTimeSeconds;
        /// passing it to FromUnixTimeMilliseconds gives a moment about a thousand times closer to
        /// the epoch.
        /// </summary>
        private long _cTime;
        [JsonProperty("cTime")]
        public long CTime
        {
            get => _cTime;
            set => _cTime = value;
        }
        #endregion

        #region 备注信息
        private string _caution;
        [JsonProperty("caution")]
        public string Caution
        {
            get => _caution;
            set => _caution = value;
        }
        #endregion
        #region  配送单中cityId美团平台的针对区域
        private long _cityId;
        [JsonProperty("cityId")]
        public long CityId
        {
            get => _cityId;
            set => _cityId = value;
        }
        #endregion
        #region 期望送达时间戳,单位：秒
        /// <summary>
        /// Uses the same seconds unit as CTime, so DeliveryTime minus CTime is the lead time in
        /// seconds; for example 1800 means half an hour. A missing key leaves 0, and the
        /// subtraction then goes negative.
        /// </summary>
        private long _deliveryTime;
        [JsonProperty("deliveryTime")]
        public long DeliveryTime
        {
            get => _deliveryTime;
            set => _deliveryTime = value;
        }
        #endregion
        /// <summary>
        /// Kept as an unparsed string; nothing in this class turns it into OrderFood items, which
        /// arrive separately through OrderFoods.
        /// </summary>
        private string _detail;
        [JsonProperty("detail")]
        public string Detail
        {
            get => _detail;
            set => _detail = value;
        }
        #region 菜品信息
        private List<OrderFood> _orderFoods;
        /// <summary>
        /// With no JsonProperty, Json.NET uses the member name, so this is written out as
        /// "OrderFoods", and on reading it also matches keys such as "orderFoods" because name
        /// matching ignores case. It stays null, not an empty list, when the key is absent, so
        /// check for null before iterating.
        /// </summary>
        public List<OrderFood> OrderFoods
        {
            get => _orderFoods;
            set => _orderFoods = value;
        }

        #endregion
        #region 门店自定义的唯一标识
        private string _ePoiId;
        [JsonProperty("ePoiId")]
        public string EPoiId
        {
            get => _ePoiId;
            set => _ePoiId = value;
        }
        #endregion
        #region 订单备注
        private string _extras;
        [JsonProperty("extras")]
        public string Extras
        {
            get => _extras;
            set => _extras = value;
        }
        #endregion
        #region 1需要开发票，0不需要开发票
        /// <summary>
        /// A missing key leaves 0, which reads the same as an explicit "no invoice" value.
        /// </summary>
        private int _hasInvoiced;
        [JsonProperty("hasInvoiced")]
        public int HasInvoiced
        {
            get => _hasInvoiced;
            set => _hasInvoiced = value;
        }
        #endregion
        #region 发票抬头
        private string _invoiceTitle;
        [JsonProperty("invoiceTitle")]
        public string InvoiceTitle
        {
            get => _invoiceTitle;
            set => _invoiceTitle = value;
        }
        #endregion
        #region 是否预约单 1预约单 0非预约单
        private int _isPre;
        [JsonProperty("isPre")]
        public int IsPre
        {
            get => _isPre;
            set => _isPre = value;
        }
        #endregion
        #region 是否自主配送单 1配送单 0非配送单
        private int _isThirdShipping;
        [JsonProperty("isThirdShipping")]
        public int IsThirdShipping
        {
            get => _isThirdShipping;
            set => _isThirdShipping = value;
        }
        #endregion
        #region 配送单中latitude美团平台的收货人针对区域
        /// <summary>
        /// Latitude and Longitude default to 0.0 when missing, and (0, 0) is itself a valid
        /// coordinate pair, so a missing position cannot be told apart from that point.
        /// </summary>
        private double _latitude;
        [JsonProperty("latitude")]
        public double Latitude
        {
            get => _latitude;
            set => _latitude = value;
        }
        #endregion
        #region 配送单中longitude美团平台的收货人针对区域
        private double _longitude;
        [JsonProperty("longitude")]
        public double Longitude
        {
            get => _longitude;
            set => _longitude = value;
        }
        #endregion
        #region 商家收款明细
        private string _poiReceiveDetail;
        /// <summary>
        /// Snake_case key, unlike the camelCase keys around it; it has to stay spelled this way to
        /// bind. The value is kept as text and is not parsed here.
        /// </summary>
        [JsonProperty("poi_receive_detail")]
        public string PoiReceiveDetail
        {
            get => _poiReceiveDetail;
            set => _poiReceiveDetail = value;
        }

        #endregion

        #region 配送取消时间
        /// <summary>
        /// Declared int, unlike the long logistics times around it; Json.NET throws on a number
        /// beyond the int range instead of storing it.
        /// </summary>
        private int _logisticsCancelTime;
        [JsonProperty("logisticsCancelTime")]
        public int LogisticsCancelTime
        {
            get => _logisticsCancelTime;
            set => _logisticsCancelTime = value;
        }
        #endregion
        #region 配送单号
        private string _logisticsCode;
        [JsonProperty("logisticsCode")]
        public string LogisticsCode
        {
            get => _logisticsCode;
            set => _logisticsCode = value;
        }
        #endregion
        #region 配送完成时间
        private long _logisticsCompletedTime;
        [JsonProperty("logisticsCompletedTime")]
        public long LogisticsCompletedTime
        {
            get => _logisticsCompletedTime;
            set => _logisticsCompletedTime = value;
        }
        #endregion
        #region 配送确认时间
        private long _logisticsConfirmTime;
        [JsonProperty("logisticsConfirmTime")]
        public long LogisticsConfirmTime
        {
            get => _logisticsConfirmTime;
            set => _logisticsConfirmTime = value;
        }
        #endregion
        #region 配送员手机号
        /// <summary>
        /// Numeric, so leading zeros are lost and a JSON value containing non-digits fails to bind.
        /// ShipperPhone holds a phone number as text instead.
        /// </summary>
        private long _logisticsDispatcherMobile;
        [JsonProperty("logisticsDispatcherMobile")]
        public long LogisticsDispatcherMobile
        {
            get => _logisticsDispatcherMobile;
            set => _logisticsDispatcherMobile = value;
        }
        #endregion
        #region 配送员姓名
        private string _logisticsDispatcherName;
        [JsonProperty("logisticsDispatcherName")]
        public string LogisticsDispatcherName
        {
            get => _logisticsDispatcherName;
            set => _logisticsDispatcherName = value;
        }
        #endregion
        #region 配送员到店时间
        private long _logisticsFetchTime;
        [JsonProperty("logisticsFetchTime")]
        public long LogisticsFetchTime
        {
            get => _logisticsFetchTime;
            set => _logisticsFetchTime = value;
        }
        #endregion
        #region 配送服务编码
        private int _logisticsId;
        [JsonProperty("logisticsId")]
        public int LogisticsId
        {
            get => _logisticsId;
            set => _logisticsId = value;
        }
        #endregion
        #region 配送服务名称
        private string _logisticsName;
        [JsonProperty("logisticsName")]
        public string LogisticsName
        {
            get => _logisticsName;
            set => _logisticsName = value;
        }
        #endregion
        #region 配送单发单时间
        private long _logisticsSendTime;
        [JsonProperty("logisticsSendTime")]
        public long LogisticsSendTime
        {
            get => _logisticsSendTime;
            set => _logisticsSendTime = value;
        }
        #endregion
        #region 配送单状态
        private int _logisticsStatus;
        [JsonProperty("logisticsStatus")]
        public int LogisticsStatus
        {
            get => _logisticsStatus;
            set => _logisticsStatus = value;
        }
        #endregion
        #region 订单完成时间
        private long _orderCompletedTime;
        [JsonProperty("orderCompletedTime")]
        public long OrderCompletedTime
        {
            get => _orderCompletedTime;
            set => _orderCompletedTime = value;
        }
        #endregion
        #region 订单确认时间
        private long _orderConfirmTime;
        [JsonProperty("orderConfirmTime")]
        public long OrderConfirmTime
        {
            get => _orderConfirmTime;
            set => _orderConfirmTime = value;
        }
        #endregion
        #region 订单ID(唯一)
        /// <summary>
        /// A long here, while MeituanPushData.OrderId is a string, so matching a push to an order
        /// needs a conversion such as long.Parse on the push value.
        /// </summary>
        private long _orderId;
        [JsonProperty("orderId")]
        public long OrderId
        {
            get => _orderId;
            set => _orderId = value;
        }
        #endregion
        #region 订单ID（小订单ID，用于爬单页面展示）
        private long _orderIdView;
        [JsonProperty("orderIdView")]
        public long OrderIdView
        {
            get => _orderIdView;
            set => _orderIdView = value;
        }
        #endregion
        #region 订单发送时间
        private long _orderSendTime;
        [JsonProperty("orderSendTime")]
        public long OrderSendTime
        {
            get => _orderSendTime;
            set => _orderSendTime = value;
        }
        #endregion
        #region 餐品总金额(原始价)
        /// <summary>
        /// A float keeps about seven significant digits, so amounts are only approximate beyond
        /// that; 12345.67 already sits at the limit.
        /// </summary>
        private float _originalPrice;
        [JsonProperty("originalPrice")]
        public float OriginalPrice
        {
            get => _originalPrice;
            set => _originalPrice = value;
        }
        #endregion
        #region 0货到付款， 1在线支付（已付款）
        private int _payType;
        [JsonProperty("payType")]
        public int PayType
        {
            get => _payType;
            set => _payType = value;
        }
        #endregion
        #region 门店地址
        private string _poiAddress;
        [JsonProperty("poiAddress")]
        public string PoiAddress
        {
            get => _poiAddress;
            set => _poiAddress = value;
        }
        #endregion
        #region 门店ID
        private long _poiId;
        [JsonProperty("poiId")]
        public long PoiId
        {
            get => _poiId;
            set => _poiId = value;
        }
        #endregion
        #region 门店名
        private string _poiName;
        [JsonProperty("poiName")]
        public string PoiName
        {
            get => _poiName;
            set => _poiName = value;
        }
        #endregion
        #region 门店联系方式
        private string _poiPhone;
        [JsonProperty("poiPhone")]
        public string PoiPhone
        {
            get => _poiPhone;
            set => _poiPhone = value;
        }
        #endregion
        #region 收货人地址
        private string _recipientAddress;
        [JsonProperty("recipientAddress")]
        public string RecipientAddress
        {
            get => _recipientAddress;
            set => _recipientAddress = value;
        }
        #endregion
        #region 收货人姓名
        private string _recipientName;
        [JsonProperty("recipientName")]
        public string RecipientName
        {
            get => _recipientName;
            set => _recipientName = value;
        }
        #endregion
        #region 收货人电话
        private string _recipientPhone;
        [JsonProperty("recipientPhone")]
        public string RecipientPhone
        {
            get => _recipientPhone;
            set => _recipientPhone = value;
        }
        #endregion
        #region 配送员手机号
        private string _shipperPhone;
        [JsonProperty("shipperPhone")]
        public string ShipperPhone
        {
            get => _shipperPhone;
            set => _shipperPhone = value;
        }
        #endregion
        #region 配送费（原始价，不计算优惠）
        private float _shippingFee;
        [JsonProperty("shippingFee")]
        public float ShippingFee
        {
            get => _shippingFee;
            set => _shippingFee = value;
        }
        #endregion
        #region 0创建，2确认，4完成，8用户取消，9商家申请取消 11已关闭(系统自动关单，超时商家未处理)
        /// <summary>
        /// Codes not in the region list, such as 1 or 3, are stored unchanged; nothing here maps or
        /// rejects them.
        /// </summary>
        private int _status;
        [JsonProperty("status")]
        public int Status
        {
            get => _status;
            set => _status = value;
        }
        #endregion
        #region 订单总价
        /// <summary>
        /// Stored as received; this class does not check it against OriginalPrice, ShippingFee or
        /// the food lines.
        /// </summary>
        private float _total;
        [JsonProperty("total")]
        public float Total
        {
            get => _total;
            set => _total = value;
        }
        #endregion
        #region uTime订单状态更新时间
        /// <summary>
        /// An int like LogisticsCancelTime, so a value beyond the int range throws during
        /// deserialization instead of being stored.
        /// </summary>
        private int _uTime;
        [JsonProperty("uTime")]
        public int UTime
        {
            get => _uTime;
            set => _uTime = value;
        }
        #endregion
        #region daySeq当天期间顺序
        /// <summary>
        /// A string, so ordering it as text puts "10" before "9"; parse it to a number before
        /// sorting or comparing sequences.
        /// </summary>
        private string _daySeq;
        [JsonProperty("daySeq")]
        public string DaySeq
        {
            get => _daySeq;
            set => _daySeq = value;
        }
        #endregion
    }

    /// <summary>
    /// One dish line of an order. Its keys are snake_case, unlike the camelCase keys of MeidaOrder,
    /// so the two classes cannot share one naming strategy.
    /// </summary>
    public class OrderFood
    {
        #region 菜品的外部商家自定义的唯一ID，SKU粒度
        private string _appFoodCode;
        [JsonProperty("app_food_code")]
        public string AppFoodCode
        {
            get => _appFoodCode;
            set => _appFoodCode = value;
        }
        #endregion
        #region 单品备注；口味属性
        private string _foodProperty;
        [JsonProperty("food_property")]
        public string FoodProperty
        {
            get => _foodProperty;
            set => _foodProperty = value;
        }
        #endregion
        #region 餐盒数量
        /// <summary>
        /// BoxNum and BoxPrice are separate floats; the box charge for a line is their product, for
        /// example 2 × 1.5 = 3.
        /// </summary>
        private float _boxNum;
        [JsonProperty("box_num")]
        public float BoxNum
        {
            get => _boxNum;
            set => _boxNum = value;
        }
        #endregion
        #region 餐盒单价
        private float _boxPrice;
        [JsonProperty("box_price")]
        public float BoxPrice
        {
            get => _boxPrice;
            set => _boxPrice = value;
        }
        #endregion
        #region 单品折扣信息
        /// <summary>
        /// Taken as a bare float; this class does not show how it combines with Price.
        /// </summary>
        private float _foodDiscount;
        [JsonProperty("food_discount")]
        public float FoodDiscount
        {
            get => _foodDiscount;
            set => _foodDiscount = value;
        }
        #endregion
        #region 菜品名字
        private string _foodName;
        [JsonProperty("food_name")]
        public string FoodName
        {
            get => _foodName;
            set => _foodName = value;
        }
        #endregion
        #region 菜品单价
        private float _price;
        [JsonProperty("price")]
        public float Price
        {
            get => _price;
            set => _price = value;
        }
        #endregion
        #region 菜品数量
        /// <summary>
        /// Text while Price is a float, so a line amount needs Quantity parsed first: "2" parsed to
        /// 2, times a Price of 12.5, gives 25. A non-numeric or null value makes the parse fail.
        /// </summary>
        private string _quantity;
        [JsonProperty("quantity")]
        public string Quantity
        {
            get => _quantity;
            set => _quantity = value;
        }
        #endregion
        #region 菜品ID
        /// <summary>
        /// SkuId and AppFoodCode are independent string identifiers; neither is derived from the
        /// other here.
        /// </summary>
        private string _skuId;
        [JsonProperty("sku_id")]
        public string SkuId
        {
            get => _skuId;
            set => _skuId = value;
        }
        #endregion
        #region 菜品单位
        private string _unit;
        [JsonProperty("unit")]
        public string Unit
        {
            get => _unit;
            set => _unit = value;
        }
        #endregion
    }
}
