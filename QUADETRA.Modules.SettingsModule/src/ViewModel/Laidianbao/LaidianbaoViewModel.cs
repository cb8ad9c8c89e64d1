/*
 * Backs a settings page whose only behavior is closing it: CloseSettingsCommand saves the shared
 * configuration and then publishes a ShowSettingsView message. MEF creates a new instance for
 * every import because the part is NonShared.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.SettingsModule.ViewModel.Laidianbao
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LaidianbaoViewModel : ScViewModelBase
    {
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// 关闭或者保存
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }

        [ImportingConstructor]
        public LaidianbaoViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;

            // Saving runs before publishing, so any edits reach the configuration before the
            // settings view is shown again.
            CloseSettingsCommand = new ActionCommand(() =>
            {
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });

        }
    }
}
