/*
 * Opens a message popup for the ISystemMessage contract. ShowPhoneWindow queues its work on the
 * WPF dispatcher, so it can be called from any thread, and the window is built there with the two
 * public dependency fields passed through. Those fields must be assigned before the queued work
 * runs, because the view stores them and later uses the service locator to open the detail window.
 */
namespace LorveZo.WpfClient.Booter.Shell.SystemMessage
{
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using LorveZo.Tool.MefTool.EventDefine;
    using MiviDor.SystemMessage;

    /// <summary>
    /// 系统显示消息命令
    /// </summary>
    public class SystemMessageCommands : ISystemMessage
    {
        private SystemMessageView _messageView;
        /// <summary>
        /// 事件管理器
        /// </summary>
        public IEventAggregator EventAggregator;
        /// <summary>
        /// 服务定位器
        /// </summary>
        public IServiceLocator serviceLocator;

        /// <summary>
        /// 显示消息通知
        /// </summary>
        /// <param name="data"></param>
        public void ShowPhoneWindow(SystemMessageContentModel data)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _messageView = new SystemMessageView(data, EventAggregator, serviceLocator);
                _messageView.Show();
            }));
            
        }
    }
}
