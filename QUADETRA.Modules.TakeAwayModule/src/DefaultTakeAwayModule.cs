/*
 * Sets up a Prism module that listens on the shared WpfClientMessageEvent for the request to show
 * this module and answers it with a reply message. Initialize subscribes, and the handler
 * publishes a reply only for the first request; the isinit flag then stays true and suppresses
 * every later reply.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.TakeAwayModule
{
    [ModuleExport(typeof(DefaultTakeAwayModule))]
    public class DefaultTakeAwayModule : IModule
    {
        readonly IEventAggregator eventAggregator;
        readonly IServiceLocator serviceLocator;
        IRegionManager regionManager;
        /// <summary>
        /// Suffix added to both message names, giving "ShowModuleViewMessageTakeAway" for the
        /// request and "ReturnShowModuleViewMessageTakeAway" for the reply.
        /// </summary>
        string ViewName="TakeAway";
        [ImportingConstructor]
        public DefaultTakeAwayModule(IRegionManager regionManager, IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            
        }
        bool isinit = false;
        public void Initialize()
        {
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowModuleViewMessage" + ViewName, (A) =>
            {
                if (!isinit)//防止第二次点击时重复添加View到区域，报错
                {
                    isinit = true;
                    var messageEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var messageArg = new WpfClientMessageEventArg("ReturnShowModuleViewMessage" + ViewName);
                    // The reply carries only a display name, with View left null.
                    messageArg.MessageData.View = null;
                    messageArg.MessageData.Name = "外卖";
                    messageEvent.Publish(messageArg);//发布通知，主window切换到指定ModuleView
                }
            }, true);
        }
    }
}
