using System.Collections.Generic;

using Newtonsoft.Json;


namespace WpfClient.Modules.Baidu.Model
{
    public class OrderBasic 
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// 餐馆编号
        /// </summary>
        [JsonProperty("order_index")]
        public string OrderIndex { get; set; }

        /// <summary>
        /// 是否需要发票 (0:不需要 1: 需要)
        /// </summary>
        [JsonProperty("need_invoice")]
        public int NeedInvoice { get; set; }

        /// <summary>
        /// 发票抬头信息
        /// </summary>
        [JsonProperty("invoice_title")]
        public string InvoiceTitle { get; set; }

        /// <summary>
        /// 发票金额
        /// </summary>
        [JsonProperty("invoice_price")]
        public string InvoicePrice { get; set; }

        /// <summary>
        /// 购买订单用户的UID
        /// </summary>
        [JsonProperty("user_id")]
        public string UserId { get; set; }

        /// <summary>
        /// 用户的手机号码。若用户请求过电话，则此为隐私电话
        /// </summary>
        [JsonProperty("user_phone")]
        public string UserPhone { get; set; }

        /// <summary>
        /// 收餐人姓名
        /// </summary>
        [JsonProperty("user_real_name")]
        public string UserRealName { get; set; }

        /// <summary>
        /// 用户的详细送餐地址
        /// </summary>
        [JsonProperty("user_address")]
        public string UserAddress { get; set; }

        /// <summary>
        /// 地址经度
        /// </summary>
        [JsonProperty("user_address_lng")]
        public string UserAddressLng { get; set; }

        /// <summary>
        /// 地址维度
        /// </summary>
        [JsonProperty("user_address_lat")]
        public string UserAddressLat { get; set; }

        /// <summary>
        /// 用户的订单备注
        /// </summary>
        [JsonProperty("user_note")]
        public string UserNote { get; set; }

        /// <summary>
        /// 用户订单所在的城市
        /// </summary>
        [JsonProperty("city_name")]
        public string CityName { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [JsonProperty("supplier_name")]
        public string SupplierName { get; set; }

        /// <summary>
        /// 供应商ID
        /// </summary>
        [JsonProperty("supplier_id")]
        public string SupplierId { get; set; }
        
        /// <summary>
        /// 订单状态(1：待商家确认 2：待配送 6：配送中 10：已完成 12：已取消)
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// 真实状态(2:商家待确认 4:商家已取消 20:配送待接单 30:骑手已接单 40:配送已完成 506:配送已取消 100:骑手已到店)
        /// </summary>
        [JsonProperty("real_status")]
        public int RealStatus { get; set; }

        /// <summary>
        /// 真实状态描述
        /// </summary>
        [JsonProperty("real_status_desc")]
        public string RealStatusDesc { get; set; }

        /// <summary>
        /// 是否展示物流平台 (3.0新增字段，0-不展示，1-展示)
        /// </summary>
        [JsonProperty("is_show_express")]
        public int IsShowExpress { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        [JsonProperty("sex")]
        public string Sex { get; set; }

        /// <summary>
        /// 是否店配订单 0:非店配 1:店配
        /// </summary>
        [JsonProperty("is_city_delivery")]
        public int IsCityDelivery { get; set; }

        /// <summary>
        /// 距离
        /// </summary>
        [JsonProperty("distance")]
        public string Distance { get; set; }

        /// <summary>
        /// 用户下单状态
        /// </summary>
        [JsonProperty("user_order_num_str")]
        public string UserOrderNumStr { get; set; }


        /// <summary>
        /// 餐盒数
        /// </summary>
        [JsonProperty("meal_num")]
        public string MealNum { get; set; }

        /// <summary>
        /// 订单创建时间
        /// </summary>
        [JsonProperty("create_time")]
        public long CreateTime { get; set; }

        /// <summary>
        /// 是否打印小票 (0 未打印 1 已打印)
        /// </summary>
        [JsonProperty("is_print")]
        public int IsPrint { get; set; }

        /// <summary>
        /// 是否设置了物流(需要获取订单详情)。 0: 为未设置，8：已经设置。
        /// </summary>
        [JsonProperty("set_express")]
        public int SetExpress { get; set; }

        /// <summary>
        /// 联系百度物流 的配送单id
        /// </summary>
        [JsonProperty("express_id")]
        public string ExpressId { get; set; }

        /// <summary>
        /// 联系百度物流 的配送公司
        /// </summary>
        [JsonProperty("express_company")]
        public string ExpressCompany { get; set; }

        /// <summary>
        /// 门店信息
        /// </summary>
        [JsonProperty("shop_info")]
        public ShopInfo ShopInfo { get; set; }

        /// <summary>
        /// 配送方名称
        /// </summary>
        [JsonProperty("delivery_name")]
        public string DeliveryName { get; set; }

        /// <summary>
        /// 预计送达时间（用户订单要求的送餐时间）
        /// </summary>
        [JsonProperty("expect_meal_done_time")]
        public int ExpectMealDoneTime { get; set; }

        /// <summary>
        /// 订单要求配送时间
        /// </summary>
        [JsonProperty("send_time")]
        public string SendTime { get; set; }

        /// <summary>
        /// 订单要求送餐时间，视订单状态不同文案不同
        /// </summary>
        [JsonProperty("send_time_print")]
        public string SendTimePrint { get; set; }

        /// <summary>
        /// 订单确认时间，订单接单后的时间
        /// </summary>
        [JsonProperty("confirm_time")]
        public string ConfirmTime { get; set; }

        /// <summary>
        /// 预计配送时间
        /// </summary>
        [JsonProperty("send_meal_time")]
        public string SendMealTime { get; set; }

        /// <summary>
        /// 配送状态:0未经历配送，1指派配送，2转指派
        /// </summary>
        [JsonProperty("delivery_status")]
        public int DeliveryStatus { get; set; }

        /// <summary>
        /// 超范围状态，标识订单是否超出范围:0正常,1超范围
        /// </summary>
        [JsonProperty("range_status")]
        public int RangeStatus { get; set; }

        /// <summary>
        /// 配送延迟时间，当订单configType为APPOINT且状态为待指派、已指派和配送中时有效，单位为分钟
        /// </summary>
        [JsonProperty("delivery_delay_time")]
        public string DeliveryDelayTime { get; set; }

        /// <summary>
        /// 提前提醒时间，当订单configType为APPOINT且状态为待指派时有效，指用户订单要求配送时间向前推的时间，单位为分钟
        /// </summary>
        [JsonProperty("remind_wait_time")]
        public string RemindWaitTime { get; set; }

        /// <summary>
        /// 餐馆名称
        /// </summary>
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }

        /// <summary>
        /// 餐馆电话
        /// </summary>
        [JsonProperty("shop_phone")]
        public string ShopPhone { get; set; }

        /// <summary>
        /// 外卖通电话(此网关号是一个固定电话号码，在用户结束通话后的第7天回收，回收后再次拨打此号码不在和原通话录音匹配，请注意保存)
        /// </summary>
        [JsonProperty("takeout_phone")]
        public string TakeoutPhone { get; set; }

        /// <summary>
        /// 餐馆从接单到配送的平均时间，如果订单有配送员则此时间为配送员从接单到完成单的平均配送时间单位:分钟
        /// </summary>
        [JsonProperty("takeout_average_time")]
        public string TakeoutAverageTime { get; set; }

        /// <summary>
        /// 配送员手机号
        /// </summary>
        [JsonProperty("delivery_staff_phone")]
        public string DeliveryStaffPhone { get; set; }

        /// <summary>
        /// 是否显示支付 0：不显示 1：显示
        /// </summary>
        [JsonProperty("pay_display")]
        public int PayDisplay { get; set; }

        /// <summary>
        /// 是否支付到平台账户 0：否 1：是
        /// </summary>
        [JsonProperty("pay_status")]
        public string PayStatus { get; set; }

        /// <summary>
        /// 订单取消原因
        /// </summary>
        [JsonProperty("cancel_reason")]
        public string CancelReason { get; set; }

        /// <summary>
        /// 物流商ID
        /// </summary>
        [JsonProperty("logistics_id")]
        public string LogisticsId { get; set; }

        /// <summary>
        /// 价格标题
        /// </summary>
        [JsonProperty("price_title")]
        public string PriceTitle { get; set; }

        /// <summary>
        /// 订单类型：0 为外卖 ，1 为闪惠
        /// </summary>
        [JsonProperty("order_type")]
        public int OrderType { get; set; }

        /// <summary>
        /// 标识列表
        /// </summary>
        [JsonProperty("mobile_order_label")]
        public IList<MobileOrderLabel> MobileOrderLabel { get; set; }

        /// <summary>
        /// pc端订单类型外卖、外卖预约、外卖预约明日、闪惠
        /// </summary>
        [JsonProperty("pc_order_type")]
        public string PcOrderType { get; set; }

        /// <summary>
        /// pc端订单标识
        /// </summary>
        [JsonProperty("pc_order_label")]
        public IList<PcOrderLabel> PcOrderLabel { get; set; }

        /// <summary>
        /// 用户申请取消订单状态  0没有，1申请待处理，2用户申请已取消，3商家拒绝取消
        /// </summary>
        [JsonProperty("apply_cancel_status")]
        public int ApplyCancelStatus { get; set; }

        /// <summary>
        /// 是否已经评价配送员
        /// </summary>
        [JsonProperty("comment_delivery_status")]
        public int CommentDeliveryStatus { get; set; }

        /// <summary>
        /// pc是是否显示AR预览 0 不显示 1显示
        /// </summary>
        [JsonProperty("is_ranger_show")]
        public int IsRangerShow { get; set; }

        /// <summary>
        /// ar预览的 id
        /// </summary>
        [JsonProperty("waimai_release_id")]
        public string WaimaiReleaseId { get; set; }

        /// <summary>
        /// 是否可自动确认(0 否 || 1 是)
        /// </summary>
        [JsonProperty("is_can_auto_confirm")]
        public int IsCanAutoConfirm { get; set; }

        /// <summary>
        /// 是否是自动确认(0 否 || 1 是)
        /// </summary>
        [JsonProperty("auto_confirm_order")]
        public int AutoConfirmOrder { get; set; }

        /// <summary>
        /// 服务端下发个是否展示BD物流退款状态 0:不展示 1:展示
        /// </summary>
        [JsonProperty("pc_is_show_zhongbao_status")]
        public int PcIsShowZhongbaoStatus { get; set; }

        /// <summary>
        ///  服务端下发的BD物流状态未知时的描述
        ///  如果的BD物流退款状态 为未知时，则客户端可一直轮询接口
        /// </summary>
        [JsonProperty("pc_is_show_zhongbao_reason")]
        public string PcIsShowZhongbaoReason { get; set; }

        /// <summary>
        /// 忠包物流信息
        /// </summary>
        [JsonProperty("zhongbao_info")]
        public ZhongbaoInfo ZhongbaoInfo { get; set; }

        /// <summary>
        /// 门店距离下单用户的距离 单位为m 不传代表后端未获取到该值
        /// </summary>
        [JsonProperty("shop_user_distance")]
        public int ShopUserDistance { get; set; }


    }

   

}
