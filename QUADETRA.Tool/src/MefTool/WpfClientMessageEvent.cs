/*
 * Defines the Prism events the client publishes and subscribes to. WpfClientMessageEvent adds
 * subscribe overloads that filter each event by matching a regular expression against its
 * MessageName and deliver to the subscriber on the UI thread. The other classes add no members;
 * each is only a distinct event type carrying a bool or string payload.
 */
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool.EventDefine;
using System.Text.RegularExpressions;
using System;

namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// 全局消息事件事件
    /// 功能：1、界面可以订阅该事件通知指令。2、其他非界面代码可以通过此事件发送模拟按钮消息给当前界面。
    /// </summary>
    public class WpfClientMessageEvent : CompositePresentationEvent<WpfClientMessageEventArg>
    {
        /// <summary>
        /// 订阅消息事件
        /// </summary>
        /// <param name="filterString">正则表达式字符串</param>
        /// <param name="action">触发事件动作</param>
        /// <returns></returns>
        public SubscriptionToken Subscribe(string filterString, Action<WpfClientMessageEventArg> action)
        {
            // Passes false for keepSubscriberReferenceAlive, so Prism keeps only a weak reference
            // to the subscriber and stops calling it once the subscriber is garbage collected.
            return this.Subscribe(new Regex(filterString), action, false);
        }

        public SubscriptionToken Subscribe(string filterString, Action<WpfClientMessageEventArg> action, bool keepSubscriberReferenceAlive)
        {
            return this.Subscribe(new Regex(filterString), action, keepSubscriberReferenceAlive);
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        /// <param name="regex">正则表达式对象</param>
        /// <param name="action">触发事件动作</param>
        /// <param name="keepSubscriberReferenceAlive">是否保持引用</param>
        /// <returns></returns>
        public SubscriptionToken Subscribe(Regex regex, Action<WpfClientMessageEventArg> action, bool keepSubscriberReferenceAlive)
        {
            // IsMatch succeeds on any substring match unless the pattern is anchored, so the
            // pattern Pay also accepts a MessageName of PayDone; an invalid pattern throws when
            // the Regex is built, at subscription time.
            return this.Subscribe(
                                action,
                                ThreadOption.UIThread,
                                keepSubscriberReferenceAlive,
                (WpfClientMessageEventArg
                c) => regex.IsMatch(c.MessageName));
        }
    }

    /// <summary>
    /// 收银机与网络通信路的状态
    /// </summary>
    public class NetStatusEvent:CompositePresentationEvent<bool>
    {

    }

     /// <summary>
    /// 收银机与中央服务器通信状态
    /// </summary>
    public class ServerStatusEvent : CompositePresentationEvent<bool>
    {

    }

    /// <summary>
    /// 网络打印成功事件
    /// </summary>
    public class NetPrintSuccessed : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// 打印机的状态
    /// </summary>
    public class PrinterStatusEvent : CompositePresentationEvent<string>
    { 
    }

    /// <summary>
    /// 消息提醒
    /// </summary>
    public class MessageNotifyEvent : CompositePresentationEvent<bool>
    {
    }
    /// <summary>
    /// 通知顶部是否显示返回按钮
    /// </summary>
    public class NotifyShowReturnBtnEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// 通知会员列表更新
    /// </summary>
    public class NotifyMemberListRefresh : CompositePresentationEvent<string>
    {
    }
}
