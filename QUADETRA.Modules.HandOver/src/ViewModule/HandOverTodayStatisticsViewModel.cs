/*
 * Hosts the hand-over statistics screen and switches its "HandoverContentRegion" between the brief
 * view and the detail view. The constructor subscribes to two message names, and each handler asks
 * Prism's region manager to navigate the region to the matching view. The brief and detail view
 * models publish these messages from their commands. CurDate is set once, at construction.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverTodayStatisticsViewModel : ScViewModelBase
    {
        private object content;
        private string str_CurDate;
        #region 属性
        public object Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                RaisePropertyChangedEvent("Content");
            }
        }
        public string CurDate
        {
            get
            {
                return str_CurDate;
            }
            set
            {
                str_CurDate = value;
                RaisePropertyChangedEvent("CurDate");
            }
        }
        #endregion
        private IEventAggregator eventAggregator;
        [ImportingConstructor]
        public HandOverTodayStatisticsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator, IRegionManager regionManager)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.regionManager = regionManager;
            // ToShortDateString follows the current culture, and the value is not refreshed if the
            // screen stays open past midnight.
            CurDate = DateTime.Now.ToShortDateString();
            #region
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHandOverTodayStatisticsInfoUI", ShowHandOverTodayStatisticsInfoUI, true);
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHandOverTodayStatisticsInitUI", ShowHandOverTodayStatisticsInitUI, true);
            #endregion
        }
       
        #region 处理事件
        private void ShowHandOverTodayStatisticsInfoUI(WpfClientMessageEventArg obj)   //加载UI页面
        {
            // The navigation callback ignores its result, so a failed navigation leaves the region
            // as it was and shows no message.
            regionManager.Regions["HandoverContentRegion"].RequestNavigate("/HandOverTodayDetailUC", (nr) => { });          
        }
        public void ShowHandOverTodayStatisticsInitUI(WpfClientMessageEventArg obj)     //加载UI页面
        {
           regionManager.Regions["HandoverContentRegion"].RequestNavigate("/HandOverTodayBriefUC", (nr) => { });           
        }

       #endregion
    }
} 
