/*
 * Declares Prism CompositePresentationEvent types used as keys for publish/subscribe through an
 * event aggregator. Each class has an empty body and differs only in its payload type, which is
 * what publishers pass and subscribers receive. The aggregator keeps one event per class, so two
 * classes with the same payload type are still separate channels. Payloads range from bool or int
 * flags to strings, tuples, a string array, a string list, object and
 * SnackCheckoutMessageEventArg.
 */
using System;
using System.Dynamic;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool.EventDefine;

namespace LorveZo.Tool.MefTool
{
    #region 消息中心提示
    /// <summary>
    /// 消息中心提示消息
    /// </summary>
    public class MsgCenterNotifyEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Carries only a bool; what true or false means is settled between its publishers and
    /// subscribers.
    /// </summary>
    public class ReservateMsgNotifyEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 新订单消息
    /// </summary>
    public class OrderMgtMsgNotifyEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Separate channel from the other bool notify events, even though the payload type is the
    /// same.
    /// </summary>
    public class NewMsgsNotifyEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 关闭POS窗口
    /// </summary>
    public class ClosePOSHandleEvent : CompositePresentationEvent<string> { }

    /// <summary>
    /// 商品缓存同步更新
    /// </summary>
    public class UpdateGoodsCacheEvent : CompositePresentationEvent<bool> { }
    #endregion

    #region 微信 支付宝
    /// <summary>
    /// 显示微信收款码事件
    /// </summary>
    public class ShowWxPayImgEvent : CompositePresentationEvent<string> { }

    /// <summary>
    /// 显示微信二维码
    /// </summary>
    public class ShowWxQrcodeEvent : CompositePresentationEvent<string> { }

    /// <summary>
    /// 显示支付宝二维码
    /// </summary>
    public class ShowAliQrcodeEvent : CompositePresentationEvent<string> { }
    #endregion

    /// <summary>
    /// 关闭等待窗口
    /// </summary>
    public class CloseWaitingWinEvent : CompositePresentationEvent<Tuple<string, string>> { }

    /// <summary>
    /// 充值后提示自动下单
    /// </summary>                   
    public class ReservationCreateOrderEvent : CompositePresentationEvent<Tuple<string, string>> { }

    /// <summary>
    /// 提醒订单状态变更
    /// </summary>
    public class PassOrderStatusChangedEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Three distinct events with the same bool payload, so a subscriber to one is not notified
    /// when another is published.
    /// </summary>
    public class RefreshElemeOrderList : CompositePresentationEvent<bool> { }
    public class RefreshMeituanOrderList : CompositePresentationEvent<bool> { }
    public class RefreshBaiduOrderList : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 传递美团（商家外卖）推送消息，负载为 XmppPushMessage
    /// </summary>
    public class PassMeidaMsgEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// 处理服务端下发的美团（商家外卖）任务，负载为任务ID
    /// </summary>
    public class DealMeidaTaskidEvent : CompositePresentationEvent<string> { }

    /// <summary>
    /// Bool-payload event, kept apart from the other refresh events by its own class.
    /// </summary>
    public class FengNiaoRefreshOrderList : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Payload typed as object, so subscribers must cast it to whatever publishers send.
    /// </summary>
    public class FengNiaoCheckoutRequest : CompositePresentationEvent<object> { }

    /// <summary>
    /// Payload is a pair of ints, read by subscribers as Item1 and Item2.
    /// </summary>
    public class FengNiaoStatusChange : CompositePresentationEvent<Tuple<int, int>> { }

    /// <summary>
    /// Payload is a pair of strings, read as Item1 and Item2.
    /// </summary>
    public class ReservationWinEvent : CompositePresentationEvent<Tuple<string, string>> { }

    /// <summary>
    /// Carries only a bool flag.
    /// </summary>
    public class InvokePrintEvent : CompositePresentationEvent<bool> { }
    /// <summary>
    /// 令座位图重新请求座位视图数据
    /// </summary>
    public class RefreshSeatEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Distinct from RefreshSeatEvent, so publishing one does not notify subscribers of the other.
    /// </summary>
    public class SocketRefreshSeatEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Bool-payload event with its own channel.
    /// </summary>
    public class SocketRefreshGoodsEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 设置是否允许座位图重新请求座位视图数据 
    /// </summary>
    public class AllowRefreshSeatEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 座位图定时器刷新事件
    /// </summary>
    public class TimerRefreshSeatEvent : CompositePresentationEvent<int> { }

    // 征收买单按钮事件
    public class ExecuteCheckoutEvent : CompositePresentationEvent<bool> { }

    #region 支付相关通知事件
    /// <summary>
    /// Payload is a string array that subscribers read by position.
    /// </summary>
    public class TakeoutCheckoutMessageEvent : CompositePresentationEvent<string[]> { }

    /// <summary>
    /// Payload pairs a list of strings with one extra string.
    /// </summary>
    public class HallCheckoutMessageEvent : CompositePresentationEvent<Tuple<System.Collections.Generic.List<string>, string>> { }

    /// <summary>
    /// 扫码自动结账
    /// </summary>
    public class ScanAutoCheckoutEvent : CompositePresentationEvent<Tuple<string, string, string>> { }

    /// <summary>
    /// 点菜端配菜支付成功订阅
    /// </summary>
    public class SnackCheckoutMessageEvent : CompositePresentationEvent<SnackCheckoutMessageEventArg> { }

    /// <summary>
    /// Carries a single string to subscribers.
    /// </summary>
    public class ReturnMainViewEvent : CompositePresentationEvent<string> { }

    /// <summary>
    /// Bool-payload event.
    /// </summary>
    public class RechargeReturnEvent : CompositePresentationEvent<bool> { }
    #endregion

    /// <summary>
    /// 充值买单事件
    /// </summary>
    public class RechargeEnterEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 停止微信或者支付宝扫码
    /// </summary>
    public class StopWxAliScanEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 开启微信摄像头扫码
    /// </summary>
    public class StartWxCameraEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// 开启支付宝摄像头扫码
    /// </summary>
    public class StartAliCameraEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Bool-payload event with its own channel.
    /// </summary>
    public class QueueChangedEvent : CompositePresentationEvent<bool> { }
}
