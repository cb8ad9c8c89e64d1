/*
 * Backs the help settings page with the same close behaviour as the other settings pages: it saves
 * the configuration, then asks for the settings view through a WpfClientMessageEvent. The
 * constructor also stores the service locator in the inherited serviceLocator field.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.SettingsModule.ViewModel.Help
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HelpViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        /// <summary>
        /// 关闭设置WPF窗口时发出
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }
        [ImportingConstructor]
        public HelpViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // The lambda uses the constructor parameter, which is the same aggregator object the
            // field holds.
            this.CloseSettingsCommand = new ActionCommand(() =>
            {
                /////保存系统配置信息
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }
    }
}
