/*
 * Hosts the kitchen settings page and swaps its content between the base-settings and dish-sorting
 * controls. The two show commands fetch a control from the service locator by contract name and
 * put it in Content, which the view presents. The close command saves the configuration and
 * publishes a request for the settings view.
 */
using System;
using Microsoft.Practices.Prism.Events;
using LorveZo.WpfClient.Business;
using System.Windows.Input;
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism;
using System.Windows.Controls;
using LorveZo.Tool.DataTool;
using System.Windows;
using System.Reactive.Linq;
using LorveZo.Tool.MefTool;
using System.Windows.Threading;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class KitchenMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// 关闭设置WPF窗口时发出
        /// </summary>
        public ICommand CloseSettingsCommand { get; private set; }
        #region 构造函数

        [ImportingConstructor]
        public KitchenMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // Starts on the base-settings tab; the ShowSetting setter also clears ShowGoodSort.
            this.ShowSetting = true;
            this.ShowBaseSetCommand = new RelayCommand(DoShowShowBaseSetCommand);
            this.ShowGoodSortCommand = new RelayCommand(DoShowShowGoodSortCommand);
            this.CloseSettingsCommand = new ActionCommand(() =>
            {
                /////保存系统配置信息
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }

        #endregion

        

        #region 私有执行方法

        //显示基本设置界面
        public void DoShowShowBaseSetCommand()
        {
            if (Content != null)
            {
                // Detaches the current control from its presenter before switching; Content must
                // be a UserControl here, or the as-cast yields null and reading Parent throws.
                DependencyObject p = (Content as UserControl).Parent;
                if (p != null)
                {
                    p.SetValue(ContentPresenter.ContentProperty, null);
                    p = null;
                }
            }
            // BaseSettingUC and GoodSortingUC are contract names resolved by the service locator;
            // switching content does not change ShowSetting or ShowGoodSort.
            Content = serviceLocator.GetInstance<Object>("BaseSettingUC");

        }

        //显示上菜排序设置界面
        public void DoShowShowGoodSortCommand()
        {
            Content = serviceLocator.GetInstance<Object>("GoodSortingUC");
            
        }

        #endregion
    }
}
