/*
 * Hosts a CefSharp WinForms browser inside the WPF view and navigates it whenever a
 * "ShowMemberUrl" message arrives through the Prism event aggregator. MEF shares one instance of
 * the view, so one browser and one subscription serve the whole shell.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CefSharp.WinForms;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// 后台管理：网页菜单和显示 "ShowMemberUrl" 所带网址的浏览器
    /// </summary>
    [NavigateExport(ViewName = "MemberWebView")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class MemberWebView : UserControl, INavigatorView
    {
        private readonly ChromiumWebBrowser _wb;

        [ImportingConstructor]
        public MemberWebView(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            // Starts with an empty address, so nothing loads until the first message arrives.
            _wb = new ChromiumWebBrowser(string.Empty);
            host.Child = _wb;
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowMemberUrl", ShowMemberUrl, true);
        }

        [Import]
        public ArtMainViewModel DataSource
        {
            // There is only a setter: MEF injects the view model and it becomes the DataContext.
            set { DataContext = value; }
        }

        /// <summary>
        /// 打开消息所带的网址
        /// </summary>
        private void ShowMemberUrl(WpfClientMessageEventArg arg)
        {
            // Url is cast to string, so a value of any other type makes the cast throw.
            _wb.Load((string)arg.MessageData.Url);
        }
    }
}
