/*
 * A shared MEF view model for the member module's main window. The importing constructor stores
 * the event aggregator, service locator and region manager, then runs InitialCmd and subscribes to
 * WpfClientMessageEvent under the "ShowMainMemberView" key. When that message arrives, ShowContent
 * removes MemberListView from MemberContentRegion and then loads it again. Because the part is
 * shared, a container creates the view model, and therefore this subscription, once.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Enums;

namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// 会员主窗口模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MainMemberViewModel : ScViewModelBase
    {
        #region 变量
        /// <summary>
        /// Kept so the constructor can reach WpfClientMessageEvent and subscribe to it.
        /// </summary>
        private IEventAggregator _eventAggregator;
        public string Title
        {
            get;
            set;
        }
        #endregion

        #region
        public ICommand MemberListCmd { get; set; }
        public ICommand MemberAddCmd { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        [ImportingConstructor]
        public MainMemberViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            _eventAggregator = eventAggregator;
            // These are assigned before InitialCmd and the subscription run, so both can already
            // use them.
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;

            InitialCmd();
            // The handler is registered in the constructor, so it responds for as long as this
            // shared instance lives.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowMainMemberView", ShowContent, true);
        }
        #endregion

        private void ShowContent(WpfClientMessageEventArg obj)
        {
            // The view is removed before it is loaded again, so every "ShowMainMemberView" message
            // reloads the list view in that region. The message argument is not used.
            RegionManage.RemoveRegionView("MemberListView", "MemberContentRegion");
            RegionManage.LoadRegionView("MemberListView", "MemberContentRegion");
        }


        #region
        private void InitialCmd()
        {
        }
        #endregion
    }
}
