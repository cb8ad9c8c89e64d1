/*
 * Popup for one system message, placed near the bottom-right of the work area. The full
 * constructor stores the event aggregator and service locator and waits for Loaded, then fetches
 * the message by id and sets it as DataContext. Clicking the button closes this popup and passes a
 * SystemMessageBody to UpdateSystemMessage. It then opens a MEF-created MainSystemMessageDetial
 * modally with the same DataContext; any exception is logged rather than thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using MiviDor.SystemMessage;

namespace LorveZo.WpfClient.Booter.Shell.SystemMessage
{
    /// <summary>
    /// SystemMessageView.xaml 的交互逻辑
    /// </summary>
    public partial class SystemMessageView : Window
    {
        /// <summary>
        /// 事件管理器
        /// </summary>
        private IEventAggregator eventAggregator;
        /// <summary>
        /// 服务定位器
        /// </summary>
        private IServiceLocator serviceLocator;

        /// <summary>
        /// 选台按钮显示
        /// </summary>
        public Visibility ShowBtnReserve = Visibility.Visible;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemMessageView()
        {
            this.InitializeComponent();

            // 
            // 更新窗口位置（右下角显示）
            // 
            this.Left = SystemParameters.WorkArea.Width - 354;
            // With Left, this places the top-left corner 354 px from the right and 244 px from the
            // bottom of the work area; a 1920x1040 work area puts it at (1566, 796).
            this.Top = SystemParameters.WorkArea.Height - 244;

        }

        public SystemMessageView(SystemMessageContentModel data, IEventAggregator eventAggregator, IServiceLocator serviceLocator)
            : this()
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // The lookup waits for Loaded, so it runs only after Show, on the UI thread.
            this.Loaded += (a, e) =>
                {
                    this.ShowInfo(data);
                };
        }

        /// <summary>
        /// 显示详细消息内容
        /// </summary>
        /// <param name="data"></param>
        private void ShowInfo(SystemMessageContentModel data)
        {
            this.DataContext = SystemMessageService.GetMessageById(data.Id);
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// 点击显示详细信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.DataContext != null)
                {
                    var vm = this.serviceLocator.GetInstance<MainSystemMessageDetial>();
                    if (vm != null)
                    {
                        // This popup closes before the detail dialog opens. UpdateSystemMessage
                        // runs only when DataContext is a SystemMessageBody, and ShowDialog blocks
                        // until the detail window is closed.
                        this.Close();
                        SystemMessageBody body = this.DataContext as SystemMessageBody;
                        if (body != null)
                        {
                            SystemMessageService.UpdateSystemMessage(body);
                        }
                        vm.DataContext = this.DataContext;
                        vm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "显示消息详细", "");
            }
        }
    }
}
