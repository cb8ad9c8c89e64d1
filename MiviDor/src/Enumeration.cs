namespace MiviDor
{
    /// <summary>
    /// 订单来源
    /// </summary>
    public enum OrderModes
    {
        /// <summary>
        /// 开放平台
        /// </summary>
        OpenPlatform = 1,
        /// <summary>
        /// 饿了么商户后台
        /// </summary>
        ElemeMerchantBackend = 2,
        /// <summary>
        /// 饿了么Android商户版
        /// </summary>
        ElemeMerchantAndroid = 3,
        /// <summary>
        /// 饿了么Iphone商户版
        /// </summary>
        ElemeMerchantIos = 4
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderStatuses
    {
        /// <summary>
        /// 无效
        /// </summary>
        STATUS_CODE_INVALID = -1,
        /// <summary>
        /// 无需处理
        /// </summary>
        STATUS_CODE_UNPROCESSED = 0,
        /// <summary>
        /// 正在处理
        /// </summary>
        STATUS_CODE_PROCESSING = 1,
        /// <summary>
        /// 已处理，订单有效
        /// </summary>
        STATUS_CODE_PROCESSED_AND_VALID = 2,
        /// <summary>
        /// 订单已完成
        /// </summary>
        ORDER_COMPLETED = 9
    }

    /// <summary>
    /// 确认有效订单后一段时间为您退款的退款状态
    /// </summary>
    enum RefundStatuses
    {
        /// <summary>
        /// 初始值
        /// </summary>
        REFUND_STATUS_NO_REFUND = 0,
        /// <summary>
        /// 后续退款-客户已申请退单，等待商户确认
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_REQUEST = 2,
        /// <summary>
        /// 后续退款-商户拒绝退单
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_RESPONSE = 3,
        /// <summary>
        /// 后续退款-商户拒绝退单后，客户手动发起申诉或再次请求退款
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_ARBITRATING = 4,
        /// <summary>
        /// 后续退款-客服驳回申诉
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_FAIL = 5,
        /// <summary>
        /// 后续退款-退单成功
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_SUCCESS = 6
    }

    /// <summary>
    /// 配送状态
    /// </summary>
    enum DeliveryStatuses
    {
        /// <summary>
        /// 待分配 配送任务
        /// </summary>
        TO_BE_ASSIGNED_MERCHANT = 1,
        /// <summary>
        /// 待分配 闪送配送员
        /// </summary>
        TO_BE_ASSIGNED_COURIER = 2,
        /// <summary>
        /// 闪送配送员到达商家取货地（提交取货核验码之前的状态）
        /// </summary>
        TO_BE_FETCHED = 3,
        /// <summary>
        /// 配送中 (商家提交取货核验码之后的状态)
        /// </summary>
        DELIVERING = 4,
        /// <summary>
        /// 订单已完成
        /// </summary>
        COMPLETED = 5,
        /// <summary>
        /// 订单已取消
        /// </summary>
        CANCELLED = 6,
        /// <summary>
        /// 订单异常
        /// </summary>
        EXCEPTION = 7
    }

    /// <summary>
    /// 推送消息状态
    /// </summary>
    public enum ElemeStates
    {
        /// <summary>
        /// Each member is a pushed state code as written. Renumbering or closing the gaps (10, 12,
        /// 14, 18, 30, 55, 56) changes which code maps to which member.
        /// </summary>
        CreateOrder = 10,
        SureOrder = 12,
        CancelOrder = 14,
        DoneOrder = 18,
        RefundOrder = 30,
        /// <summary>
        /// Casting an unlisted code such as 16 to this enum does not throw. It yields an unnamed
        /// value, so use Enum.IsDefined where only listed states are acceptable.
        /// </summary>
        Delivering = 55,
        Delivered = 56
    }

    /// <summary>
    /// 美团外卖推送消息的状态
    /// </summary>
    public enum MeituanStates
    {
        /// <summary>
        /// Codes 1 to 5 here also exist in FengniaoStates with other meanings, so a bare int does
        /// not say which enum it belongs to.
        /// </summary>
        CreateOrder = 1,
        CancelOrder = 2,
        RefundOrder = 3,
        SureOrder = 4,
        DoneOrder = 5,
        ActiveOrder = 6,
        ActiveMerchant = 7,
        UserUnbundBack = 8
    }

    /// <summary>
    /// 蜂鸟推送消息的状态
    /// </summary>
    public enum FengniaoStates
    {
        /// <summary>
        /// Numeric order does not follow the delivery flow (RiderArranged is 20, above DeliverOver
        /// at 3), so greater-than comparisons do not show progress.
        /// </summary>
        OrderAccepted = 1,
        Delivering = 2,
        DeliverOver = 3,
        Canceled = 4,
        DeliverException = 5,
        RiderArranged = 20,
        RiderArrivedShop = 80
    }

    /// <summary>
    /// 百度外卖推送消息的状态
    /// </summary>
    public enum BaiduOrderStates
    {
        /// <summary>
        /// Baidu codes run from 20 to 27 with 24 unused. 20 is also FengniaoStates.RiderArranged,
        /// so a bare 20 is ambiguous without knowing the source.
        /// </summary>
        CreateOrder = 20,
        SureOrder = 21,
        CancelOrder = 22,
        DoneOrder = 23,
        ShopStatusChange = 25, //百度外卖发过来的消息没有此类型,做个预留
        KnightGotTakeout = 26,
        KnightReceiveOrder = 27
    }

    /// <summary>
    /// 推送消息动作
    /// </summary>
    public enum ElemePushActions
    {
        //订单通知
        new_order = 1,
        /// <summary>
        /// Member names are lower-case with underscores. ToString and the default Enum.Parse use
        /// these exact spellings, so renaming a member changes any text produced or parsed from it.
        /// </summary>
        order_status_update = 2,
        refund_order = 3,

        //物流通知
        delivery = 4
    }

    /// <summary>
    /// 配送退单原因
    /// </summary>
    public enum OrderCancelReasons
    {
        /// <summary>
        /// 其它原因
        /// </summary>
        [System.ComponentModel.Description("其它原因")]
        OTHERS = 0,
        /// <summary>
        /// 假订单
        /// </summary>
        [System.ComponentModel.Description("假订单")]
        TYPE_FAKE_ORDER = 1,
        /// <summary>
        /// 重复订单
        /// </summary>
        [System.ComponentModel.Description("重复订单")]
        TYPE_DUPLICATE_ORDER = 2,
        /// <summary>
        /// 联系不上餐厅
        /// </summary>
        [System.ComponentModel.Description("联系不上餐厅")]
        TYPE_FAIL_CONTACT_RESTAURANT = 3,
        /// <summary>
        /// 联系不上用户
        /// </summary>
        [System.ComponentModel.Description("联系不上用户")]
        TYPE_FAIL_CONTACT_USER = 4,
        /// <summary>
        /// 食物已售完
        /// </summary>
        [System.ComponentModel.Description("食物已售完")]
        TYPE_FOOD_SOLDOUT = 5,
        /// <summary>
        /// 餐厅已打烊
        /// </summary>
        [System.ComponentModel.Description("餐厅已打烊")]
        TYPE_RESTAURANT_CLOSED = 6,
        /// <summary>
        /// 超出配送范围
        /// </summary>
        [System.ComponentModel.Description("超出配送范围")]
        TYPE_TOO_FAR7 = 7,
        /// <summary>
        /// 餐厅太忙
        /// </summary>
        [System.ComponentModel.Description("餐厅太忙")]
        TYPE_RST_TOO_BUSY = 8,
        /// <summary>
        /// 用户无理由退单
        /// </summary>
        [System.ComponentModel.Description("用户无理由退单")]
        TYPE_FORCE_REJECT_ORDER = 9,
        /// <summary>
        /// 配送方检测餐品不合格
        /// </summary>
        [System.ComponentModel.Description("配送方检测餐品不合格")]
        TYPE_DELIVERY_CHECK_FOOD_UNQUALIFIED = 10,
        /// <summary>
        /// 由于配送过程问题，用户退单
        /// </summary>
        [System.ComponentModel.Description("由于配送过程问题，用户退单")]
        TYPE_DELIVERY_FAULT = 11,
        /// <summary>
        /// 订单被替换
        /// </summary>
        [System.ComponentModel.Description("订单被替换")]
        TYPE_REPLACE_ORDER = 12,
        /// <summary>
        /// 用户取消订单
        /// </summary>
        [System.ComponentModel.Description("用户取消订单")]
        TYPE_USR_CANCEL_ORDER = 13,
        /// <summary>
        /// 餐厅长时间未接单，订单自动取消
        /// </summary>
        [System.ComponentModel.Description("餐厅长时间未接单，订单自动取消")]
        TYPE_SYSTEM_AUTO_CANCEL = 14
    }

    /// <summary>
    /// 餐厅营业状态
    /// </summary>
    public enum RestaurantStatuses
    {
        /// <summary>
        /// 停业
        /// </summary>
        BUSY_LEVEL_CLOSED = 0,
        /// <summary>
        /// 营业
        /// </summary>
        BUSY_LEVEL_FREE = 1
    }
}
