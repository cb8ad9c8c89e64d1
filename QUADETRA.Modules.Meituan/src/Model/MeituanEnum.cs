/*
 * Two enums name the integer codes for delivery status and order status, and each member carries
 * Chinese display text in a Description attribute. The values are set explicitly and have gaps, so
 * casting a raw int such as MeituanOrder.Status gives a named member only on an exact match;
 * OrderStatus has no 5.
 */
using System.ComponentModel;

namespace WpfClient.Modules.Meituan.Model
{
    /// <summary>
    /// 配送状态
    /// </summary>
    public enum LogisticsStatus
    {
        [Description("配送单发往配送")]
        Committed = 0,

        [Description("配送单已确认")]
        Confirmed = 10,

        [Description("骑手已取餐")]
        Taked = 20,

        [Description("骑手已送达")]
        Delivered = 40,

        [Description("配送单已取消")]
        Canceled = 100
    }

    /// <summary>
    ///订单状态
    /// </summary>
    public enum OrderStatus
    {
        [Description("用户已提交订单")]
        Committed = 1,

        [Description("可推送到APP方平台也可推送到商家")]
        Pushed = 2,

        [Description("商家已收到")]
        Received = 3,

        [Description("商家已确认")]
        Confirmed = 4,

        [Description("正在配送")]
        Delivering = 6,

        [Description("已送达")]
        Arrived = 7,

        [Description("已完成")]
        Finished = 8,

        [Description("已取消")]
        Canceled = 9
    }
}
