/*
 * Acts as the shell of the hand-over screen: it holds one swappable Content object and fills it
 * with views looked up by name from the service locator. Three commands (current hand-over,
 * current statistics, hand-over log) each resolve and assign a view. Three WpfClientMessageEvent
 * subscriptions let other modules drive the same switches by message name. Opening the current
 * hand-over view also marks its tab as checked and publishes ShowOutLineUICallback. Opening log
 * details forwards the received MessageData in a LoadHandOverDetailsData message.
 */
using System;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using WpfClient.Modules.CommonWindow.ViewModel;

namespace WpfClient.Modules.HandOver.ViewModule
{
    [Export]
    public class HandOverMainViewModule : ScViewModelBase
    {
        private UserLoginViewModel _authViewModel;
        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set { SetProperty(ref _authViewModel, value); }
        }

        private object content;

        public object Content
        {
            get { return content; }
            // Raises the change notification on every assignment, even when the same object is set
            // again, so the bound view refreshes each time a command runs.
            set { content = value; RaisePropertyChangedEvent("Content"); }
        }

        public ICommand CurHandOverCommand { get; set; }//当前交班
        public ICommand CurStatCommand { get; set; }//当前统计
        public ICommand HandOverLogCommand { get; set; }//交班日志
        private IEventAggregator eventAggregator;

        private bool _isCurHandOverChecked;

        /// <summary>
        /// Set to true only by DoCurHandOverCommand; the statistics and log commands leave it
        /// unchanged.
        /// </summary>
        public bool IsCurHandOverChecked
        {
            get { return _isCurHandOverChecked; }
            set { _isCurHandOverChecked = value; RaisePropertyChangedEvent("IsCurHandOverChecked"); }
        }

        [ImportingConstructor]
        public HandOverMainViewModule(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            // The commands and subscriptions below use eventAggregator and serviceLocator, so both
            // are stored first.
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            CurHandOverCommand = new RelayCommand(DoCurHandOverCommand);
            CurStatCommand = new RelayCommand(DoCurStatCommand);
            HandOverLogCommand = new RelayCommand(DoHandOverLogCommand);

            // These message names are the entry points other modules use to switch this screen
            // without calling its commands directly.
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHandOverRecords", ShowHandOverRecordsUI, true);
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowHandOverDetails", ShowHandOverDetails, true);
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowCurHandOverUC", ShowCurHandOverUC, true);
        }
        /// <summary>
        /// 显示交班日志界面
        /// </summary>
        /// <param name="obj"></param>
        private void ShowHandOverRecordsUI(WpfClientMessageEventArg obj)
        {
            // Routes the message through the same method as the log command, so both paths load
            // the same view.
            DoHandOverLogCommand();
        }

        /// <summary>
        /// 显示交班日志详单界面
        /// </summary>
        /// <param name="obj"></param>
        private void ShowHandOverDetails(WpfClientMessageEventArg obj)
        {
            // The detail view is assigned first. The incoming MessageData is then republished
            // unchanged under a new message name rather than passed to the view directly.
            Content = serviceLocator.GetInstance<object>("HandOverLogDetail");
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("LoadHandOverDetailsData") { MessageData = obj.MessageData });
        }

        /// <summary>
        /// 打开当前交班界面
        /// </summary>
        /// <param name="obj"></param>
        private void ShowCurHandOverUC(WpfClientMessageEventArg obj)
        {
            DoCurHandOverCommand();
        }

        /// <summary>
        /// 当前交班
        /// </summary>
        private void DoCurHandOverCommand()
        {
            // Setting the flag here keeps the tab selection in step when this view is opened by
            // the ShowCurHandOverUC message instead of a click.
            IsCurHandOverChecked = true;
            Content = serviceLocator.GetInstance<object>("CurHandOverUC");
            // Announces that the current hand-over view is now shown, so that subscribers can
            // react to it.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowOutLineUICallback"));
        }
        /// <summary>
        /// 当前统计
        /// </summary>
        private void DoCurStatCommand()
        {
            Content = serviceLocator.GetInstance<object>("HandOverTodayStatisticsUI");
        }
        /// <summary>
        /// 交班日志
        /// </summary>
        private void DoHandOverLogCommand()
        {
            Content = serviceLocator.GetInstance<object>("HandOverLogUC");
        }
    }
}
