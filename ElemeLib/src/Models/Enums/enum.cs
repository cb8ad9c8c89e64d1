/*
 * Defines the status, reason, mode and action codes used for orders, deliveries, refunds and
 * restaurants. Every member has an explicit integer value, so any cast between these enums and
 * integers depends on those numbers staying as written.
 */
namespace ElemeLib.Models.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Numbering starts at 1, so the default value 0 has no named member here.
    /// </summary>
    internal enum DeliveryStatuses
    {
        TO_BE_ASSIGNED_MERCHANT = 1,
        TO_BE_ASSIGNED_COURIER = 2,
        TO_BE_FETCHED = 3,
        DELIVERING = 4,
        COMPLETED = 5,
        CANCELLED = 6,
        EXCEPTION = 7
    }
    /// <summary>
    /// The lowercase names are what ToString and Enum.Parse use, so new_order round-trips as
    /// "new_order".
    /// </summary>
    public enum ElemePushActions
    {
        new_order = 1,
        order_status_update = 2,
        refund_order = 3,
        delivery = 4
    }
    /// <summary>
    /// 订单取消原因
    /// </summary>
    public enum OrderCancelReasons
    {
        /// <summary>
        /// Each label is read through DescriptionAttribute by reflection. OTHERS is 0, which is
        /// also the default of this enum.
        /// </summary>
        [Description("其它原因")]
        OTHERS = 0,
        [Description("假订单")]
        TYPE_FAKE_ORDER = 1,
        [Description("重复订单")]
        TYPE_DUPLICATE_ORDER = 2,
        [Description("联系不上餐厅")]
        TYPE_FAIL_CONTACT_RESTAURANT = 3,
        [Description("联系不上用户")]
        TYPE_FAIL_CONTACT_USER = 4,
        [Description("食物已售完")]
        TYPE_FOOD_SOLDOUT = 5,
        [Description("餐厅已打烊")]
        TYPE_RESTAURANT_CLOSED = 6,
        /// <summary>
        /// The trailing 7 is part of the name, so ToString gives "TYPE_TOO_FAR7".
        /// </summary>
        [Description("超出配送范围")]
        TYPE_TOO_FAR7 = 7,
        [Description("餐厅太忙")]
        TYPE_RST_TOO_BUSY = 8,
        [Description("用户无理由退单")]
        TYPE_FORCE_REJECT_ORDER = 9,
        [Description("配送方检测餐品不合格")]
        TYPE_DELIVERY_CHECK_FOOD_UNQUALIFIED = 10,
        [Description("由于配送过程问题，用户退单")]
        TYPE_DELIVERY_FAULT = 11,
        [Description("订单被替换")]
        TYPE_REPLACE_ORDER = 12,
        [Description("用户取消订单")]
        TYPE_USR_CANCEL_ORDER = 13,
        [Description("餐厅长时间未接单，订单自动取消")]
        TYPE_SYSTEM_AUTO_CANCEL = 14
    }
    public enum OrderModes
    {
        OpenPlatform = 1,
        ElemeMerchantBackend = 2,
        ElemeMerchantAndroid = 3,
        ElemeMerchantIos = 4
    }
    public enum OrderStatuses
    {
        /// <summary>
        /// Values 3 to 8 are unnamed, so casting 5 gives a status whose ToString is "5".
        /// </summary>
        STATUS_CODE_INVALID = -1,
        STATUS_CODE_UNPROCESSED = 0,
        STATUS_CODE_PROCESSING = 1,
        STATUS_CODE_PROCESSED_AND_VALID = 2,
        ORDER_COMPLETED = 9
    }
    internal enum RefundStatuses
    {
        REFUND_STATUS_NO_REFUND = 0,
        /// <summary>
        /// Value 1 is skipped.
        /// </summary>
        REFUND_STATUS_LATER_FEFUND_REQUEST = 2,
        REFUND_STATUS_LATER_FEFUND_RESPONSE = 3,
        REFUND_STATUS_LATER_FEFUND_ARBITRATING = 4,
        REFUND_STATUS_LATER_FEFUND_FAIL = 5,
        REFUND_STATUS_LATER_FEFUND_SUCCESS = 6
    }
    /// <summary>
    /// The default value 0 maps to BUSY_LEVEL_CLOSED.
    /// </summary>
    public enum RestaurantStatuses
    {
        /// <summary>
        /// 忙碌状态，为关店
        /// </summary>
        BUSY_LEVEL_CLOSED = 0,
        /// <summary>
        /// 空闲状态，为营业中，可以配送订单
        /// </summary>
        BUSY_LEVEL_FREE = 1
    }
}
