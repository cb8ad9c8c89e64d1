using LorveZo.DataTransportObject.Settings.Takeout;
using Microsoft.Practices.Prism.Events;

namespace ElemeLib.Init
{
    /// <summary>
    /// 饿了么配置信息(null 表示退出饿了么接单模式)
    /// </summary>
    public class PassElemeConfigEvent : CompositePresentationEvent<TakeoutSettingsDTO> { }

    /// <summary>
    /// 接单模式变化：1 开放平台接单，2 本地接单
    /// </summary>
    public class PassOrderModeChangedEvent : CompositePresentationEvent<int> { }

    /// <summary>
    /// 刷新本地订单
    /// </summary>
    public class PassLocalOrdersEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 未处理的饿了么订单数
    /// </summary>
    public class PassElemeUncheckedCountEvent : CompositePresentationEvent<int> { }

    /// <summary>
    /// 新订单ID：任务ID -> 订单ID列表
    /// </summary>
    public class PassElemeNewOrderIdsEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 新订单详情：任务ID -> 订单列表
    /// </summary>
    public class PassElemeNewOrdersEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 通用推送：任务ID -> 推送内容
    /// </summary>
    public class PassGeneralPushEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 新订单推送
    /// </summary>
    public class PassNewOrdersPushEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 订单状态变化推送
    /// </summary>
    public class PassOrderStatusChangePushEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 订单被取消
    /// </summary>
    public class PassOrderCanceledEvent : CompositePresentationEvent<object> { }
}
