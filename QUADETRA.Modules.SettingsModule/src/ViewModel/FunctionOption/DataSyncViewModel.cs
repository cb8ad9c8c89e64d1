/*
 * Backs the data sync settings page with a single close command. The command saves the system
 * configuration through ConfigManager, then publishes a WpfClientMessageEvent carrying
 * "ShowSettingsView" on the Prism event aggregator.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.SettingsModule.ViewModel.FunctionOption
{
    /// <summary>
    /// NonShared makes MEF create a new instance for every import or lookup instead of reusing one.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DataSyncViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// 关闭设置WPF窗口时发出
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }
        [ImportingConstructor]
        public DataSyncViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            CloseSettingsCommand = new ActionCommand(() =>
            {
                /////保存系统配置信息
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }
    }
}
