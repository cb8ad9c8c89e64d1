/*
 * Lists abnormal transactions in pages of 20, grouped into three categories that are each defined
 * by a fixed list of record type keys: scan orders, scan recharges and member payments. The Type
 * commands switch the mode flags and visible columns and reload page 1 with a fresh count; the
 * page commands move within the count already computed. Repairs happen in three ways: through a
 * detail window for one item, through a bulk clean, or through a query-and-refund pass over the
 * member-payment page. The bulk clean and the refund pass publish ErrorDealsListChanged, whose
 * handler here reloads only while OrderManagementMainViewModel.ProblemDealsChecked is true. Every
 * load ends by publishing OrderMgtMsgNotifyEvent, which makes the main view model refresh its
 * badge counts. NonShared creation gives each importer its own instance, and the constructor loads
 * the first page at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.DataTool;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Moudlues.OrderManagement.View;
namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProblemDealsViewModel : ScViewModelBase
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Rows per page. It is used both to derive PageCount and as the skip and take of every
        /// list query.
        /// </summary>
        private const int _pageSize = 20;
        private bool _isType1Checked;
        /// <summary>
        /// The three IsTypeNChecked setters act only when set to true. Each sets _isErrorOrderMode,
        /// which picks the branch of the clean command, along with the clean-button visibilities
        /// and the selected key list. The matching DoTypeNCommand sets all three mode flags and the
        /// columns, then reloads.
        /// </summary>
        public bool IsType1Checked
        {
            get { return _isType1Checked; }
            set
            {
                _isType1Checked = value;
                RaisePropertyChangedEvent("IsType1Checked");
                if (value)
                {
                    _isErrorOrderMode = true;
                    // Order mode shows the ShowCleanNormal element and hides the ShowCleanMemPay
                    // one.
                    ShowCleanNormal = Visibility.Visible;
                    ShowCleanMemPay = Visibility.Collapsed;
                    _selectedProblemTypes = _problemDeals;
                }
            }
        }
        private bool _isType2Checked;
        public bool IsType2Checked
        {
            get { return _isType2Checked; }
            set
            {
                _isType2Checked = value;
                RaisePropertyChangedEvent("IsType2Checked");
                if (value)
                {
                    _isErrorOrderMode = false;
                    ShowCleanNormal = Visibility.Visible;
                    ShowCleanMemPay = Visibility.Collapsed;
                    _selectedProblemTypes = _problemRecharges;
                }
            }
        }

        private bool _isType3Checked;
        public bool IsType3Checked
        {
            get { return _isType3Checked; }
            set
            {
                _isType3Checked = value;
                RaisePropertyChangedEvent("IsType3Checked");
                if (value)
                {
                    _isErrorOrderMode = false;
                    // Member-pay mode does the reverse: ShowCleanMemPay becomes visible and
                    // ShowCleanNormal is collapsed.
                    ShowCleanNormal = Visibility.Collapsed;
                    ShowCleanMemPay = Visibility.Visible;
                    _selectedProblemTypes = _problemMemCharge;
                }
            }
        }


        /// <summary>
        /// Column visibilities. The constructor and each Type command make exactly one of
        /// ShowOrderSn, ShowMemberSn and ShowMemberCharge visible.
        /// </summary>
        private Visibility _showOrderSn;
        public Visibility ShowOrderSn
        {
            get { return _showOrderSn; }
            set
            {
                _showOrderSn = value;
                RaisePropertyChangedEvent("ShowOrderSn");
            }
        }
        private Visibility _showMemberSn;
        public Visibility ShowMemberSn
        {
            get { return _showMemberSn; }
            set
            {
                _showMemberSn = value;
                RaisePropertyChangedEvent("ShowMemberSn");
            }
        }
        private Visibility _showMemberCharge;
        public Visibility ShowMemberCharge
        {
            get { return _showMemberCharge; }
            set
            {
                _showMemberCharge = value;
                RaisePropertyChangedEvent("ShowMemberCharge");
            }
        }
        private Visibility _showCleanNormal;
        public Visibility ShowCleanNormal
        {
            get { return _showCleanNormal; }
            set
            {
                _showCleanNormal = value;
                RaisePropertyChangedEvent("ShowCleanNormal");
            }
        }
        private Visibility _showCleanMemPay;
        public Visibility ShowCleanMemPay
        {
            get { return _showCleanMemPay; }
            set
            {
                _showCleanMemPay = value;
                RaisePropertyChangedEvent("ShowCleanMemPay");
            }
        }

        public ICommand OperationCommand { get; set; }

        public ICommand NextPageCommand { get; set; }

        public ICommand UpPageCommand { get; set; }

        public ICommand Type1Command { get; set; }

        public ICommand Type2Command { get; set; }

        public ICommand Type3Command { get; set; }

        public ICommand CleanProblemOrdersCommand { get; set; }

        public ICommand RefundMemChargeCommand { get; set; }

        /// <summary>
        /// Holds the paging state and the current page's items. Paging is created in the
        /// constructor, so the page commands can read it before the user has done anything.
        /// </summary>
        public RespondProblemDealDTO ProblemDealModel { get; set; }

        public ProblemOrderInfoViewModel ProblemOrderInfoViewModel { get; set; }

        /// <summary>
        /// Record type keys for each category. They are passed to the count and list queries, and
        /// the order keys are also passed to the bulk clean.
        /// </summary>
        private List<string> _problemDeals = new List<string>() { "client_scan_seat", "client_scan_takeaway", "client_scan_snack" };
        private List<string> _problemRecharges = new List<string>() { "client_scan_recharge" };
        private List<string> _problemMemCharge = new List<string>() { "client_member_pay" };
        private List<string> _selectedProblemTypes = null;
        /// <summary>
        /// Mode flags read by LoadListOfServer. Order mode is checked first, then member-pay mode,
        /// and any other state loads recharges.
        /// </summary>
        private bool _isErrorOrderMode = true;
        private bool _isErrorRechargeMode = false;
        private bool _isErrorMemChargeMode = false;
        /// <summary>
        /// Timeout passed to both query-and-refund calls for each item.
        /// </summary>
        private int _debugTimeout = 5000;

        /// <summary>
        /// Builds the detail-window view model with the XAML location of ProblemOrderInfoWin and
        /// wires the commands. It then starts in order mode: IsType1Checked sets the order flag,
        /// the order-number column is shown, and page 1 is loaded with a fresh count. Only after
        /// that is the ErrorDealsListChanged subscription added.
        /// </summary>
        [ImportingConstructor]
        public ProblemDealsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;

            ProblemOrderInfoViewModel = new ProblemOrderInfoViewModel(eventAggregator)
            {
                WindowUri = new Uri(@"QUADETRA.Modules.OrderManagement;component/View/ProblemOrderInfoWin.xaml", UriKind.RelativeOrAbsolute)
            };

            this.serviceLocator = serviceLocator;

            OperationCommand = new RelayCommand(DoOperationCommand);

            NextPageCommand = new RelayCommand(DoNextPageCommand);

            UpPageCommand = new RelayCommand(DoUpPageCommand);

            Type1Command = new RelayCommand(DoType1Command);

            Type2Command = new RelayCommand(DoType2Command);
            Type3Command = new RelayCommand(DoType3Command);

            CleanProblemOrdersCommand = new RelayCommand(DoCleanProblemOrdersCommand);

            RefundMemChargeCommand = new RelayCommand(DoRefundMemChargeCommand);

            ProblemDealModel = new RespondProblemDealDTO() { Paging = new LorveZo.DataTransportObject.PagingModel.PagingDTO() };
            IsType1Checked = true;
            ShowOrderSn = Visibility.Visible;
            ShowMemberSn = Visibility.Collapsed;
            ShowMemberCharge = Visibility.Collapsed;


            _selectedProblemTypes = _problemDeals;

            LoadListOfServer(1, true);

            ListenErrorDealsSuccess();
        }

        /// <summary>
        /// 翻上页命令
        /// </summary>
        private void DoUpPageCommand()
        {
            // Stops at page 1. Otherwise it steps back and loads without recounting, so PageCount
            // stays as the last initial load computed it.
            if (ProblemDealModel.Paging.Page == 1) return;
            ProblemDealModel.Paging.Page -= 1;
            LoadListOfServer(ProblemDealModel.Paging.Page, false);
        }

        /// <summary>
        /// 翻下页命令
        /// </summary>
        private void DoNextPageCommand()
        {
            // Stops once Page reaches PageCount; on page 3 of 3, for example, nothing happens.
            if (!(ProblemDealModel.Paging.Page < ProblemDealModel.Paging.PageCount)) return;
            ProblemDealModel.Paging.Page += 1;
            LoadListOfServer(ProblemDealModel.Paging.Page, false);
        }

        /// <summary>
        /// 修复命令
        /// </summary>
        /// <param name="obj"></param>
        private void DoOperationCommand(object obj)
        {
            // Any parameter that is not a RespondProblemDealItem, including null, is ignored.
            RespondProblemDealItem item = obj as RespondProblemDealItem;
            if (item != null)
            {
                ProblemOrderInfoViewModel.ShowWindow(item);
                // After the window call returns, the list is recounted and restarted at page 1.
                LoadListOfServer(1, true);
            }
        }

        private void DoType1Command()
        {
            _isErrorOrderMode = true;
            _isErrorRechargeMode = false;
            _isErrorMemChargeMode = false;
            ShowOrderSn = Visibility.Visible;
            ShowMemberSn = Visibility.Collapsed;
            ShowMemberCharge = Visibility.Collapsed;
            LoadListOfServer(1, true);
        }

        private void DoType2Command()
        {
            _isErrorOrderMode = false;
            _isErrorRechargeMode = true;
            _isErrorMemChargeMode = false;
            ShowOrderSn = Visibility.Collapsed;
            ShowMemberSn = Visibility.Visible;
            ShowMemberCharge = Visibility.Collapsed;
            LoadListOfServer(1, true);
        }

        private void DoType3Command()
        {
            _isErrorOrderMode = false;
            _isErrorRechargeMode = false;
            _isErrorMemChargeMode = true;
            ShowOrderSn = Visibility.Collapsed;
            ShowMemberSn = Visibility.Collapsed;
            ShowMemberCharge = Visibility.Visible;
            LoadListOfServer(1, true);
        }

        private void DoCleanProblemOrdersCommand()
        {
            // In order mode the records for the scan-order keys are cleaned; in any other mode
            // ClearRechargeErrorRecord is called. The list is not reloaded here directly, because
            // the ErrorDealsListChanged message triggers the reload through
            // ListenErrorDealsSuccess.
            if (new MessageBoxService().Show(string.Format("确定要清除所有异常{0}交易？", _isErrorOrderMode ? "订单" : "充值"), "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (_isErrorOrderMode)
                {
                    PayRecordsService.CleanProblemPayRecords(_problemDeals);
                }
                else
                {
                    PayRecordsService.ClearRechargeErrorRecord();
                }
                HttpBaseHelper.Instance.ShowMessage("清除完毕", "提示");
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ErrorDealsListChanged"));
            }
        }

        private void DoRefundMemChargeCommand()
        {
            // Only the items of the current page are processed, at most 20. An empty page stops
            // with a message before the confirmation is shown.
            if (ProblemDealModel.DealItems.Count == 0)
            {
                HttpBaseHelper.Instance.ShowMessage("没有要修复的会员结账订单", "提示");
                return;
            }

            if (new MessageBoxService().Show("修复异常会员扣款时请确保网络良好。确定查询并修复？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                int failCounter = 0;
                foreach (RespondProblemDealItem dealItem in ProblemDealModel.DealItems)
                {
                    // Items paid with "point_pay" go to PointDiscountQueryAndRefund and all others
                    // go to MemberPayQueryAndRefund. The out results are discarded and only the
                    // returned bool is counted; for example, 3 items with one false result report
                    // one failure.
                    bool ret = dealItem.Payment == "point_pay"
                            ? CommonServices.PointDiscountQueryAndRefund(dealItem.Vcode, out _, _debugTimeout)
                            : CommonServices.MemberPayQueryAndRefund(dealItem.Vcode, out _, _debugTimeout);
                    if (!ret)
                    {
                        failCounter++;
                    }
                }
                // The failure count is appended to the message only when it is nonzero.
                HttpBaseHelper.Instance.ShowMessage("修复完毕" + (failCounter > 0 ? string.Format("，失败{0}条，请重新修复或联系售后", failCounter) : ""), "提示");
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ErrorDealsListChanged"));
            }
        }

        /// <summary>
        /// 监测异常交易列表变更事件
        /// </summary>
        private void ListenErrorDealsSuccess()
        {
            // The reload is queued through BeginInvoke on the view model's Dispatcher. It is
            // skipped unless the static ProblemDealsChecked flag is set, so a hidden problem-deals
            // page does not query again.
            this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ErrorDealsListChanged", x =>
            {
                base.Dispatcher.BeginInvoke(new Action(() => 
                {
                    if (OrderManagementMainViewModel.ProblemDealsChecked)
                    {
                        LoadListOfServer(1, true);
                    }
                }));
            }, true);
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        /// <param name="toPageIndex">列表Index</param>
        /// <param name="isInit">是否是第一次加载</param>
        private void LoadListOfServer(int toPageIndex, bool isInit = false)
        {
            // An initial load recounts and derives PageCount by ceiling division with a minimum of
            // 1. For example, 45 records give quotient 2 and remainder 5, so 3 pages; 40 records
            // give exactly 2; 0 records give 1, which keeps page 1 valid. A non-initial load uses
            // toPageIndex and the existing PageCount as given.
            if (isInit)
            {
                int retTotalCount = PayRecordsService.GetProblemDealsCount(_isErrorOrderMode ? _problemDeals : _isErrorMemChargeMode ? _problemMemCharge : _problemRecharges);
                int quotient = retTotalCount / _pageSize;
                ProblemDealModel.Paging.PageCount = retTotalCount % _pageSize > 0
                    ? quotient + 1 : quotient > 0 ? quotient : 1;
                ProblemDealModel.Paging.Page = 1;
            }
            else
            {
                ProblemDealModel.Paging.Page = toPageIndex;
            }

            // PrevPage and NextPage are recomputed on every load from Page and PageCount.
            ProblemDealModel.Paging.PrevPage = ProblemDealModel.Paging.Page > 1;
            ProblemDealModel.Paging.NextPage = ProblemDealModel.Paging.Page < ProblemDealModel.Paging.PageCount;

            // The row offset is (Page - 1) * 20, so page 3 starts at row 40. Recharges use a
            // separate query; the other two modes share GetProblemDealList.
            if (_isErrorOrderMode)
            {
                ProblemDealModel.DealItems = PayRecordsService.GetProblemDealList(_problemDeals,
                    (ProblemDealModel.Paging.Page - 1) * _pageSize, _pageSize);
            }
            else if (_isErrorMemChargeMode)
            {
                ProblemDealModel.DealItems = PayRecordsService.GetProblemDealList(_problemMemCharge,
                    (ProblemDealModel.Paging.Page - 1) * _pageSize, _pageSize);
            }
            else
            {
                ProblemDealModel.DealItems = PayRecordsService.GetProblemRechargeList(_problemRecharges,
                   (ProblemDealModel.Paging.Page - 1) * _pageSize, _pageSize);
            }

            // OrderMgtMsgNotifyEvent makes OrderManagementMainViewModel refresh its counts after
            // each load, including the load in the constructor.
            this._eventAggregator.GetEvent<OrderMgtMsgNotifyEvent>().Publish(true);
            this._eventAggregator.GetEvent<MessageNotifyEvent>().Publish(true);
        }

    }
}
