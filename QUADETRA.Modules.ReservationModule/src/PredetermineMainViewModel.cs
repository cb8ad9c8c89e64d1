/*
 * Keeps the reservation area's top-level state: two toggle flags, an unread-message count, and
 * commands that switch the view in "ReservationRegion" between "PredetermineUC" and
 * "PredetermineRecord". Navigation comes from the two commands or from event-aggregator messages.
 * Whenever the record view is loaded, a "LoadReservationRecordsEvent" message carrying 0 or 1
 * follows, so the record view model can choose its starting tab. The message count is re-read from
 * MsgDataService each time a "CheckPredetermine" message or a ReservateMsgNotifyEvent arrives. The
 * class is exported with a shared creation policy, so the container hands out one instance that
 * holds these subscriptions.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PredetermineMainViewModel : ScViewModelBase
    {
        public DtoMapDtoModel.RequestPredetermineDTOViewModel RequestPredetermineDTOViewModel;

        public DtoMapDtoModel.RespondPredetermineDTOViewModel RespondPredetermineDTOViewModel;

        private IEventAggregator eventAggregator;

        private int messageNumber;
        public int MessageNumber
        {
            get { return this.messageNumber; }
            set
            {
                this.messageNumber = value;
                RaisePropertyChangedEvent("MessageNumber");
            }
        }

        /// <summary>
        /// Starts true so the reservation-form toggle shows as selected before any message has
        /// arrived.
        /// </summary>
        private bool isPrimitedChecked = true;
        public bool IsPrimitedChecked
        {
            get { return isPrimitedChecked; }
            set
            {
                isPrimitedChecked = value;
                RaisePropertyChangedEvent("IsPrimitedChecked");
            }
        }

        private bool isRecordChecked;
        public bool IsRecordChecked
        {
            get { return isRecordChecked; }
            set
            {
                isRecordChecked = value;
                RaisePropertyChangedEvent("IsRecordChecked");
            }
        }

        #region 属性
        public ICommand ShowPredetermineCommand { get; set; }
        public ICommand ShowRecordCommand { get; set; }
        #endregion

        #region 构造函数
        [ImportingConstructor]
        public PredetermineMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            ShowPredetermineCommand = new RelayCommand(LoadPredetermine);
            ShowRecordCommand = new RelayCommand(() =>
            {
                LoadRegionView("PredetermineRecord");
                // MessageData 0 makes the record view select its first tab; the
                // "ShowPredetermineRecord" handler below sends 1 instead.
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("LoadReservationRecordsEvent") { MessageData = 0 });
            });

            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowPredetermineRecord", (WpfClientMessageEventArg a) =>
            {
                LoadRegionView("PredetermineRecord");
                // Only the record flag is raised here; the form flag is left as it was.
                IsRecordChecked = true;
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("LoadReservationRecordsEvent") { MessageData = 1 });
            }, true);
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CheckPredetermine", (WpfClientMessageEventArg x) =>
            {
                // Both flags are set explicitly because this message comes from outside the
                // toggles, so the UI has to be brought in line with the form view that is about to
                // load.
                IsPrimitedChecked = true;
                IsRecordChecked = false;
                LoadPredetermine();
                // The count is fetched again here so the badge is current when the form opens, not
                // only when a notify event fires.
                MessageNumber = MsgDataService.GetReservateMessageCount();
            }, true);

            this.eventAggregator.GetEvent<ReservateMsgNotifyEvent>().Subscribe((bool x) =>
            {
                MessageNumber = MsgDataService.GetReservateMessageCount();
            }, true);
        }

        /// <summary>
        /// This and LoadPredetermine target the same region, so whichever one runs last replaces
        /// the visible view.
        /// </summary>
        void LoadRegionView(string viewName)
        {
            RegionManage.LoadRegionView(viewName, "ReservationRegion");
        }

        #endregion

        #region 函数

        public void LoadPredetermine()
        {
            RegionManage.LoadRegionView("PredetermineUC", "ReservationRegion");
        }

        #endregion
    }
}
