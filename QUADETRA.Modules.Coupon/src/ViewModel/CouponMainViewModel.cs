/*
 * Shared view model behind the coupon module's main navigation. Each of its seven commands loads
 * one named view into CouponRegion through RegionManage. The names used match the MEF contract
 * names that the views shown in this module export, such as MemberStoreListView and SendRedView.
 * The view model also subscribes to the InitCouponView message, which resets IsRegBagChecked to
 * true and shows the stored-goods list. Because the part is shared, one instance serves every
 * import and handles that message.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.Coupon.ViewModel
{
    /// <summary>
    /// 优惠券主VM
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.Shared)]
    public class CouponMainViewModel : ScViewModelBase
    {
        /// <summary>
        /// Starts true, so the check state bound to IsRegBagChecked begins set.
        /// </summary>
        private bool _isRegBagChecked = true;
        [ImportingConstructor]
        public CouponMainViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
            StoreGoodsCommand = new RelayCommand(DoStoreGoodsCommand);
            SendCouponCommand = new RelayCommand(DoSendCouponCommand);
            OnlineCancelAfterVerificationCommand = new RelayCommand(DoOnlineCancelAfterVerificationCommand);
            SendLogsCommand = new RelayCommand(DoSendLogsCommand);
            SendRedCommand = new RelayCommand(DoSendRedCommand);
            SendRedListCommand = new RelayCommand(DoSendRedListCommand);
            CancelAfterVerificationLogsCommand = new RelayCommand(DoCancelAfterVerificationLogsCommand);
            // The handler sets the property rather than the field, so bindings are notified, and
            // then loads the stored-goods list.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("InitCouponView", new Action<WpfClientMessageEventArg>(a =>
            {
                IsRegBagChecked = true;
                DoStoreGoodsCommand();
            }), true);
        }

        public ICommand StoreGoodsCommand { get; set; }
        public ICommand SendCouponCommand { get; set; }
        public ICommand SendRedCommand { get; set; }
        public ICommand SendRedListCommand { get; set; }
        public ICommand OnlineCancelAfterVerificationCommand { get; set; }
        public ICommand SendLogsCommand { get; set; }
        public ICommand CancelAfterVerificationLogsCommand { get; set; }

        void DoCancelAfterVerificationLogsCommand()
        {
            LoadRegionView("CancelAfterVerificationLogsUC");
        }

        void DoSendLogsCommand()
        {
            LoadRegionView("SendCouponLogsUC");
        }

        void DoSendRedCommand()
        {
            // Writes the field directly, so no change notification is raised and bound controls
            // keep their current state.
            _isRegBagChecked = true;
            LoadRegionView("SendRedView");
        }

        void DoSendRedListCommand()
        {
            LoadRegionView("SendRedListView");
        }

        void DoOnlineCancelAfterVerificationCommand()
        {
            LoadRegionView("CancelAfterVerificationOnlineUC");
        }

        void DoSendCouponCommand()
        {
            LoadRegionView("SendCouponUC");
        }

        void DoStoreGoodsCommand()
        {
            LoadRegionView("MemberStoreListView");
        }

        /// <summary>
        /// Every command targets the same region, CouponRegion.
        /// </summary>
        void LoadRegionView(string viewName)
        {
            RegionManage.LoadRegionView(viewName, "CouponRegion");
        }

        /// <summary>
        /// The setter always raises the change notification, even when the value is unchanged.
        /// </summary>
        public bool IsRegBagChecked
        {
            get { return _isRegBagChecked; }
            set
            {
                _isRegBagChecked = value;
                RaisePropertyChangedEvent("IsRegBagChecked");
            }
        }
    }
}
