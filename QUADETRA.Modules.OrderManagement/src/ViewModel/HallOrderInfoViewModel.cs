using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using WpfClient.Moudlues.OrderManagement.Model;
using WpfClient.Moudlues.OrderManagement.Service;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.GoodsModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.ViewModel
{
    /// <summary>
    /// View model for the hall order detail popup. Each ShowWindow call rebuilds the child dialogs
    /// and the order view model, sets which buttons are visible for the open type, and starts an
    /// async load of the order.
    /// </summary>
    public class HallOrderInfoViewModel : PopWindowViewModelBase
    {
        IEventAggregator eventAggregator;

        public event Action Evt_Refresh;

        private DtoMapDtoModel.RespondOrderInformationByHallDTOViewModel _respondOrderInformationByHallDTOViewModel;
        public DtoMapDtoModel.RespondOrderInformationByHallDTOViewModel RespondOrderInformationByHallDTOViewModel
        {
            get { return _respondOrderInformationByHallDTOViewModel; }
            set
            {
                if (_respondOrderInformationByHallDTOViewModel != value)
                {
                    _respondOrderInformationByHallDTOViewModel = value;
                    RaisePropertyChanged(() => this.RespondOrderInformationByHallDTOViewModel);
                }
            }
        }

        OpenOrderInformationType _localOpenType = OpenOrderInformationType.Model1;

        private int _orderId = 0;//订单号

        private Visibility _showModfy;
        public Visibility ShowModfy
        {
            get { return _showModfy; }
            set { _showModfy = value; }
        }

        private Visibility _showTextBlockModfy;
        public Visibility ShowTextBlockModfy
        {
            get { return _showTextBlockModfy; }
            set { _showTextBlockModfy = value; }
        }

        #region 按钮显示
        private Visibility _showChangeSelectButton = Visibility.Collapsed;
        public Visibility ShowChangeSelectButton
        {
            get { return _showChangeSelectButton; }
            set
            {
                _showChangeSelectButton = value;
                RaisePropertyChangedEvent("ShowChangeSelectButton");
            }
        }

        private Visibility _showCancelOrderButton = Visibility.Collapsed;
        public Visibility ShowCancelOrderButton
        {
            get { return _showCancelOrderButton; }
            set
            {
                _showCancelOrderButton = value;
                RaisePropertyChangedEvent("ShowCancelOrderButton");
            }
        }

        private Visibility _showPayButton = Visibility.Collapsed;
        public Visibility ShowPayButton
        {
            get { return _showPayButton; }
            set
            {
                _showPayButton = value;
                RaisePropertyChangedEvent("ShowPayButton");
            }
        }

        private Visibility _showPrintListButton = Visibility.Collapsed;
        public Visibility ShowPrintListButton
        {
            get { return _showPrintListButton; }
            set
            {
                _showPrintListButton = value;
                RaisePropertyChangedEvent("ShowPrintListButton");
            }
        }

        private Visibility _showAntiPayButton = Visibility.Collapsed;
        public Visibility ShowAntiPayButton
        {
            get { return _showAntiPayButton; }
            set
            {
                _showAntiPayButton = value;
                RaisePropertyChangedEvent("ShowAntiPayButton");
            }
        }

        private Visibility _showCloseButton = Visibility.Collapsed;
        public Visibility ShowCloseButton
        {
            get { return _showCloseButton; }
            set
            {
                _showCloseButton = value;
                RaisePropertyChangedEvent("ShowCloseButton");
            }
        }

        private Visibility _showReceiveButton = Visibility.Collapsed;
        public Visibility ShowReceiveButton
        {
            get { return _showReceiveButton; }
            set
            {
                _showReceiveButton = value;
                RaisePropertyChangedEvent("ShowReceiveButton");
            }
        }

        private Visibility _showRefuseButton = Visibility.Collapsed;
        public Visibility ShowRefuseButton
        {
            get { return _showRefuseButton; }
            set
            {
                _showRefuseButton = value;
                RaisePropertyChangedEvent("ShowRefuseButton");
            }
        }

        /// <summary>
        /// 审核中或就餐中都显示
        /// </summary>
        private Visibility _showAuditOrRunning = Visibility.Collapsed;
        public Visibility ShowAuditOrRunning
        {
            get { return _showAuditOrRunning; }
            set
            {
                _showAuditOrRunning = value;
                RaisePropertyChangedEvent("ShowAuditOrRunning");
            }
        }

        private Visibility _showCompleteInfo = Visibility.Collapsed;

        public Visibility ShowCompleteInfo
        {
            get { return _showCompleteInfo; }
            set
            {
                _showCompleteInfo = value;
                RaisePropertyChangedEvent("ShowCompleteInfo");
            }
        }

        private Visibility _showCancelInfo = Visibility.Collapsed;
        public Visibility ShowCancelInfo
        {
            get { return _showCancelInfo; }
            set
            {
                _showCancelInfo = value;
                RaisePropertyChangedEvent("ShowCancelInfo");
            }
        }
        #endregion

        public List<DishOperRelation> DishOperRelations { get; set; }

        private RelateWaiterViewModel _relateWaiterViewModel;

        public RelateWaiterViewModel RelateWaiterViewModel
        {
            get { return _relateWaiterViewModel; }
            set { SetProperty<RelateWaiterViewModel>(ref _relateWaiterViewModel, value, () => RelateWaiterViewModel); }
        }

        #region VM
        public HallOrderCancelReasonViewModel HallOrderCancelReasonViewModel { get; set; }
        public HallOrderCancelReasonHaveEarnestViewModel HallOrderCancelReasonHaveEarnestViewModel { get; set; }
        public BackSettleAccountsViewModel BackSettleAccountsViewModel { get; set; }
        public PrintInvoiceViewModel PrintInvoiceViewModel { get; set; }
        #endregion

        #region Command
        public ICommand AcceptCommand { get; set; }
        public ICommand RefuseCommand { get; set; }
        public ICommand CheckOutCommand { get; set; }
        public ICommand CancelOrderCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand BackSettleAccountsCommand { get; set; }
        public ICommand RePrintInvoiceCommand { get; set; }
        public ICommand ChanageConsumptionCommand { get; set; }
        public ICommand ModfyOrderCommand { get; set; }
        public ICommand PrintCommand { get; set; }
        #endregion

        #region o_ShowNewOrderGoods
        private Visibility _showNewOrderGoods = Visibility.Visible;
        public Visibility ShowNewOrderGoods
        {
            get { return _showNewOrderGoods; }
            set { SetProperty<Visibility>(ref _showNewOrderGoods, value, () => ShowNewOrderGoods); }
        }
        #endregion

        #region o_ShowOldOrderGoods
        private Visibility _showOldOrderGoods = Visibility.Collapsed;
        public Visibility ShowOldOrderGoods
        {
            get { return _showOldOrderGoods; }
            set { SetProperty<Visibility>(ref _showOldOrderGoods, value, () => ShowOldOrderGoods); }
        }
        #endregion

        public HallOrderInfoViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;

            CheckOutCommand = new RelayCommand(DoCheckOutCommand);
            CancelOrderCommand = new RelayCommand(DoCancelOrderCommand);
            CloseCommand = new RelayCommand(DoCloseCommand);
            BackSettleAccountsCommand = new RelayCommand(DoBackSettleAccountsCommand);
            RePrintInvoiceCommand = new RelayCommand(DoRePrintInvoiceCommand);
            ChanageConsumptionCommand = new RelayCommand(DoChanageConsumptionCommand);
            PrintCommand = new RelayCommand(DoPrintCommand);
            ModfyOrderCommand = new RelayCommand(DoModfyOrderCommand);
            AcceptCommand = new RelayCommand(DoAcceptCommand);
            RefuseCommand = new RelayCommand(DoRefuseCommand);
            // Overrides the base close so that the main screen is always refreshed when the window
            // is dismissed.
            base.CloseCommand = new RelayCommand(() =>
            {
                SendMainUCRefresh();
                IsShowing = false;
            });

            // The property is always null at this point. The check still guarantees a non-null
            // list before ShowWindow replaces it.
            if (DishOperRelations == null)
            {
                DishOperRelations = new List<DishOperRelation>();
            }
        }

        /// <summary>
        /// Creates the child dialog view models on every open. DoPrintCommand and DoCloseCommand
        /// set them to null through DisposeViewModel, so they must be rebuilt before the window can
        /// be used again.
        /// </summary>
        private void InitCommand()
        {
            HallOrderCancelReasonViewModel = new HallOrderCancelReasonViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonWin.xaml", UriKind.RelativeOrAbsolute) };
            // A close on either cancel-reason dialog also closes this window and refreshes the
            // main screen.
            HallOrderCancelReasonViewModel.Evt_Close += DoCloseCommand;

            HallOrderCancelReasonHaveEarnestViewModel = new HallOrderCancelReasonHaveEarnestViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/HallOrderCancelReasonHaveEarnestWin.xaml", UriKind.RelativeOrAbsolute) };
            HallOrderCancelReasonHaveEarnestViewModel.Evt_Close += DoCloseCommand;

            BackSettleAccountsViewModel = new BackSettleAccountsViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.Modules.OrderManagement;component/View/BackSettleAccountsWin.xaml", UriKind.RelativeOrAbsolute) };

            PrintInvoiceViewModel = new PrintInvoiceViewModel(eventAggregator) { WindowUri = new Uri("QUADETRA.CommonWindow;component/View/PrintInvoiceWin.xaml", UriKind.RelativeOrAbsolute) };
        }

        /// <summary>
        /// Evt_Refresh is optional, so it is only raised when a handler is attached.
        /// </summary>
        private void SendMainUCRefresh() { if (Evt_Refresh != null)Evt_Refresh();}

        /// <summary>
        /// 修改订单人数
        /// </summary>
        private void DoModfyOrderCommand()
        {
            // An empty OrderId means no order has been loaded, so nothing is sent.
            if (RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId == "")
            {
                return;
            }
            if (string.IsNullOrEmpty(RespondOrderInformationByHallDTOViewModel.COrderInfo.Presons))
            {
                HttpBaseHelper.Instance.ShowMessage("请输入人数","提示");
                return;
            }
            int personCount = 0;
            // Presons is a string that can be edited in the UI. It must parse as an int and be at
            // least 1. For example, "3" is sent as persons=3, while "abc", "0" and "-2" are all
            // rejected.
            if (!int.TryParse(RespondOrderInformationByHallDTOViewModel.COrderInfo.Presons, out personCount))
            {
                HttpBaseHelper.Instance.ShowMessage("请输入人数，人数只能是数字", "错误提示");
                return;
            }
            if (personCount <= 0)
            {
                HttpBaseHelper.Instance.ShowMessage("请输入人数，人数只能是正整数", "错误提示");
                return;
            }

            string parameter = "order_id=" + RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId + "&persons=" + personCount;

            // This is a synchronous request on the calling thread. The cast on "result" throws if
            // the response has no boolean result field.
            JObject resultJobj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleSetSeatOrderPersons, parameter, 0);//订单修改人数
            if (!(bool)resultJobj["result"])
            {
                HttpBaseHelper.Instance.ShowMessage(resultJobj["msg"].ToString(), "错误提示");
                return;
            }
            HttpBaseHelper.Instance.ShowMessage("订单人数修改成功", "提示"); 
        }

        /// <summary>
        /// 打印消费单
        /// </summary>
        private void DoPrintCommand()
        {
            // The window is hidden and its child dialogs are released before printing, so the
            // print error message, if any, is shown with this window already closed.
            IsShowing = false;
            DisposeViewModel();

            PrintForServer(RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId);
        }

        /// <summary>
        /// 结账
        /// </summary>
        private void DoCheckOutCommand(object seatID)
        {
            // The refresh is raised even when CheckOutView later refuses the checkout.
            SendMainUCRefresh();
            CheckOutView(seatID.ToString());
        }

        private void CheckOutView(string seatId)
        {
            #region 检查订单能否结账
            string message;
            OrderMgtService orderMgtService = new OrderMgtService();
            // The server-side checkout check runs first. A refusal shows the server's message and
            // keeps this window open.
            bool ret = orderMgtService.CanCheckout(RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,out message);
            if (!ret)
            {
                HttpBaseHelper.Instance.ShowMessage(message, "提示");
                return;
            }
            #endregion

            // Orders created more than 3 days ago cannot be checked out. The user is told to
            // cancel the order and open the table again.
            if (LorveZo.SqlServiceHelper.Services.OrderService.IsOrderExceeds3Days(RespondOrderInformationByHallDTOViewModel.COrderInfo.Created))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能结账，请取消后重新开台", "提示");
                return;
            }
            
            IsShowing = false;

            SeatDTOViewModel seatModel = new SeatDTOViewModel();
            seatModel.Id = seatId;

            // The full-screen checkout view is shown first, then sent the order id, the order
            // number, the checkout kind and the seat id.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
            List<string> messageData = new List<string>()
            { 
                RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,
                RespondOrderInformationByHallDTOViewModel.COrderInfo.NO,
                CheckoutEnum.Hall.ToString()
            };
            eventAggregator.GetEvent<HallCheckoutMessageEvent>().Publish(new Tuple<List<string>, string>(messageData, seatModel.Id));

        }

        /// <summary>
        /// 改变消费
        /// </summary>
        private void DoChanageConsumptionCommand(object seatID)
        {
            if (LorveZo.SqlServiceHelper.Services.OrderService.IsOrderExceeds3Days(RespondOrderInformationByHallDTOViewModel.COrderInfo.Created))
            {
                HttpBaseHelper.Instance.ShowMessage("超过3天的订单不能更改消费，请取消后重新开台", "提示");
                return;
            }
            else
            {
                // The rest is queued on the UI dispatcher, so closing this window and publishing
                // the navigation message happen after the current command handler returns.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    SendMainUCRefresh();
                    IsShowing = false;
                    SeatModel orderInformationByHallDTO = new SeatModel
                    {
                        OrderId = RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,
                        Id = seatID.ToString(),
                        CurrentNumber = RespondOrderInformationByHallDTOViewModel.COrderInfo.Presons,
                    };

                    string seatName = SeatService.GetSeatName(seatID.ToString());

                    // When dish/waiter linking is enabled, the user goes through the relate-waiter
                    // step with OperType 3 first. Otherwise the order view opens directly.
                    if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
                    {
                        eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowRelateWaiterMessage")
                        {
                            MessageData =
                            {
                                SeatModel = orderInformationByHallDTO,
                                Name = seatName,
                                OperType = 3,
                                OrdId = RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId, IsAudit = _localOpenType == OpenOrderInformationType.Model4
                            }
                        });
                    }
                    else
                    {
                        eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowOrderViewMessage")
                        {
                            MessageData =
                            {
                                SeatModel = orderInformationByHallDTO,
                                Name = "大厅点餐",
                                IsAudit = _localOpenType == OpenOrderInformationType.Model4
                            }
                        });
                    }

                    // After changing dishes on an audit order, the audit list is flagged to
                    // reload.
                    if (_localOpenType == OpenOrderInformationType.Model4)
                    {
                        SystemValue.IsAuditNeedRefresh = true;
                    }
                }));
            }
        }

        /// <summary>
        /// 反结算
        /// </summary>
        private void DoBackSettleAccountsCommand(Object orderID)
        {
            // The dialog opens only if an order id was given, but this window always closes and
            // refreshes.
            if (orderID != null)
            {
                this.BackSettleAccountsViewModel.ShowWindow(orderID.ToString(),false);
            }
            IsShowing = false;
            SendMainUCRefresh();
        }

        /// <summary>
        /// 重印发票
        /// </summary>
        private void DoRePrintInvoiceCommand()
        {
            // RealPrice and SN come from the loaded COrderInfo, so they are empty if the async
            // load has not finished yet.
            PrintInvoiceViewModel.ShowWindow(_orderId.ToString(), RespondOrderInformationByHallDTOViewModel.COrderInfo.RealPrice, RespondOrderInformationByHallDTOViewModel.COrderInfo.SN);
            IsShowing = false;
            SendMainUCRefresh();
        }

        /// <summary>
        /// 取消本界面
        /// </summary>
        private void DoCloseCommand()
        {
            SendMainUCRefresh();
            IsShowing = false;
            DisposeViewModel();
        }

        /// <summary>
        /// 接收订单
        /// </summary>
        private void DoAcceptCommand(object seatID)
        {
            // The busy indicator stays on until the background work completes. The Subscribe below
            // clears it when the work finishes.
            IsShowWaiting = true;
            // The request runs off the UI thread. All UI changes inside it are sent back through
            // Dispatcher.BeginInvoke.
            Observable.Start(() =>
            {

                    HallOrderAuditChangeDTO hallOrderAuditChange = new HallOrderAuditChangeDTO()
                    {
                        OrderId=RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,
                        OrderFrom= RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderFrom,
                        State = "2",
                        DeviceSid=ConfigManager.Instance.Config.GUID,
                        StaffId=EmployeeService.GetStaffId()
                    };

                    string jsonString = SingleJsonConvertHelper.Instance.ConvertToString(hallOrderAuditChange);
                    JObject resultJobj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenChangeOrderAudit, jsonString, 0);
                    string message;
                    if (SingleJsonConvertHelper.Instance.CheckJsonResult(resultJobj, out message))
                    {
                        // Waiter-relation logging only happens when the relate-waiter step has set
                        // SystemValue.CurOrderWaiterRelation.
                        if (SystemValue.CurOrderWaiterRelation != null)
                        {
                            var curOrderWaiterRelation = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                            // OperType is set to 2 just above, so the check against 5 below is
                            // always true here. In practice only a non-empty OrderId decides
                            // whether records are written.
                            curOrderWaiterRelation.OperType = 2;
                            curOrderWaiterRelation.SeatName = RespondOrderInformationByHallDTOViewModel.COrderInfo.NO;
                            // Dish records are cleared first, so each accept writes only the
                            // current audit goods and does not add them on top of an earlier run.
                            curOrderWaiterRelation.DishOperTypes.Clear();
                            if (!string.IsNullOrEmpty(curOrderWaiterRelation.OrderId) && curOrderWaiterRelation.OperType != 5)
                            {
                                string stuffName = EmployeeService.GetStuffName(curOrderWaiterRelation.WorkerNum);
                                foreach (var j in RespondOrderInformationByHallDTOViewModel.COrderGoodsAudit)
                                {
                                    DishOperRelation dishOperRelation = new DishOperRelation();
                                    int cOrderGoodsId;
                                    // A goods item ID that cannot be parsed is stored as 0 instead
                                    // of failing the whole accept.
                                    var is_cOrderGoodsId = int.TryParse(j.COrderGoodItems.ID, out cOrderGoodsId);
                                    dishOperRelation.COrderGoodsId = is_cOrderGoodsId ? cOrderGoodsId : 0;
                                    dishOperRelation.GoodsId = j.COrderGoodItems.GoodsID;
                                    dishOperRelation.GoodsName = j.CGood.Name;
                                    dishOperRelation.GoodsPrice = j.COrderGoodItems.Price;
                                    // The total is quantity times price. For example, 2 × "15"
                                    // gives 30.
                                    dishOperRelation.TotalPrice = StringHelper.GetProduct(j.COrderGoodItems.GoodsNum, j.COrderGoodItems.Price);
                                    dishOperRelation.StuffName = stuffName;
                                    dishOperRelation.OperType = 2;
                                    // Weighed dishes record quantity times weight, and all others
                                    // record the plain quantity. For example, 2 portions at weight
                                    // "1.5" gives 3. An empty weight or "0" gives 2.
                                    dishOperRelation.OperNum = string.IsNullOrEmpty(j.COrderGoodItems.Weight) || j.COrderGoodItems.Weight.Equals("0") ? j.COrderGoodItems.GoodsNum : StringHelper.GetProduct(j.COrderGoodItems.GoodsNum, j.COrderGoodItems.Weight);
                                    dishOperRelation.Unit = j.CGood.Unit;
                                    curOrderWaiterRelation.DishOperTypes.Add(dishOperRelation);

                                    // One operation log entry is written per dish. int.Parse
                                    // throws if the order id is not numeric.
                                    OperationLogService.Add(new OperationlogModel()
                                    {
                                        OperatorId = OperationLogService.GetLoginStuffId(),
                                        OrderId = int.Parse(hallOrderAuditChange.OrderId),
                                        Type = "shdd",
                                        Created = DatetimeHelper.ConvertDateTimeInt(System.DateTime.Now),
                                        ComeFrom = "pc",
                                        Content = string.Format("{0}，待审数量：{1}{2}，通过数量：{1}{2} ", dishOperRelation.GoodsName, dishOperRelation.OperNum, dishOperRelation.Unit),
                                        AuthorizerId = 0
                                    });//添加操作记录
                                }
                                curOrderWaiterRelation.OperTime = DateTime.Now;
                                RelateWaiterService.Add(curOrderWaiterRelation);
                                // The worker number is kept globally so the next operation can
                                // reuse it.
                                SystemValue.WorkerNum = curOrderWaiterRelation.WorkerNum;
                            }
                            else
                            {
                                // With no order id, the waiter relation is dropped so it is not
                                // reused for another order.
                                SystemValue.CurOrderWaiterRelation = null;
                            }
                        }
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            eventAggregator.GetEvent<MessageNotifyEvent>().Publish(true);
                            messageBoxService.Show("接收成功", "消息提示");
                            IsShowing = false;
                            SendMainUCRefresh();
                        }));
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            messageBoxService.Show("接收失败", "消息提示");
                            IsShowing = false;
                            SendMainUCRefresh();
                        }));
                    }

            }).Subscribe(prop =>
            {
                IsShowWaiting = false;
            });
        }

        /// <summary>
        /// 拒绝订单
        /// </summary>
        private void DoRefuseCommand(object seatID)
        {
            // This runs on the calling thread and does the same logging as accept, but sends State
            // "3" and uses OperType 4.
            HallOrderAuditChangeDTO hallOrderAuditChange = new HallOrderAuditChangeDTO()
            {
                OrderId=RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,
                OrderFrom = RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderFrom,
                State = "3",
                DeviceSid = ConfigManager.Instance.Config.GUID,
                StaffId = EmployeeService.GetStaffId()
            };

            string jsonString = SingleJsonConvertHelper.Instance.ConvertToString(hallOrderAuditChange);
            JObject resultJobj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenChangeOrderAudit, jsonString, 0);
            string message;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(resultJobj, out message))
            {
                if (SystemValue.CurOrderWaiterRelation != null)
                {
                    var curOrderWaiterRelation = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                    // OperType is set to 4 here, so the check against 5 below always passes.
                    curOrderWaiterRelation.OperType = 4;
                    curOrderWaiterRelation.SeatName = RespondOrderInformationByHallDTOViewModel.COrderInfo.NO;
                    curOrderWaiterRelation.DishOperTypes.Clear();
                    if (!string.IsNullOrEmpty(curOrderWaiterRelation.OrderId) && curOrderWaiterRelation.OperType != 5)
                    {
                        string stuffName = EmployeeService.GetStuffName(curOrderWaiterRelation.WorkerNum);
                        foreach (var j in RespondOrderInformationByHallDTOViewModel.COrderGoodsAudit)
                        {
                            DishOperRelation dishOperRelation = new DishOperRelation();
                            int cOrderGoodsId;
                            var is_cOrderGoodsId = int.TryParse(j.COrderGoodItems.ID, out cOrderGoodsId);
                            dishOperRelation.COrderGoodsId = is_cOrderGoodsId ? cOrderGoodsId : 0;
                            dishOperRelation.GoodsId = j.COrderGoodItems.GoodsID;
                            dishOperRelation.GoodsName = j.CGood.Name;
                            dishOperRelation.GoodsPrice = j.COrderGoodItems.Price;
                            dishOperRelation.TotalPrice = StringHelper.GetProduct(j.COrderGoodItems.GoodsNum, j.COrderGoodItems.Price);
                            dishOperRelation.StuffName = stuffName;
                            dishOperRelation.OperType = 4;
                            dishOperRelation.OperNum = string.IsNullOrEmpty(j.COrderGoodItems.Weight) || j.COrderGoodItems.Weight.Equals("0") ? j.COrderGoodItems.GoodsNum : StringHelper.GetProduct(j.COrderGoodItems.GoodsNum, j.COrderGoodItems.Weight);
                            dishOperRelation.Unit = j.CGood.Unit;
                            curOrderWaiterRelation.DishOperTypes.Add(dishOperRelation);

                            OperationLogService.Add(new OperationlogModel()
                            {
                                OperatorId = OperationLogService.GetLoginStuffId(),
                                OrderId = int.Parse(hallOrderAuditChange.OrderId),
                                Type = "shdd",
                                Created = DatetimeHelper.ConvertDateTimeInt(System.DateTime.Now),
                                ComeFrom = "pc",
                                Content = string.Format("{0}，待审数量：{1}{2}，拒绝数量：{1}{2} ", dishOperRelation.GoodsName, dishOperRelation.OperNum, dishOperRelation.Unit),
                                AuthorizerId = 0
                            });//添加操作记录
                        }
                        curOrderWaiterRelation.OperTime = DateTime.Now;
                        RelateWaiterService.Add(curOrderWaiterRelation);
                        SystemValue.WorkerNum = curOrderWaiterRelation.WorkerNum;
                    }
                    else
                    {
                        SystemValue.CurOrderWaiterRelation = null;
                    }
                }
                eventAggregator.GetEvent<MessageNotifyEvent>().Publish(true);
                messageBoxService.Show("拒绝成功", "消息提示");
                IsShowing = false;
                SendMainUCRefresh();
            }
            else
            {
                messageBoxService.Show("拒绝失败", "消息提示");
                IsShowing = false;
                SendMainUCRefresh();
            }
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        private void DoCancelOrderCommand(object seatID)
        {

            // The cancel dialog opens only for a non-empty seat id. The refresh is raised either
            // way.
            if (seatID != null && !string.IsNullOrEmpty(seatID.ToString()))
            {
                // With no deposit, or a deposit of exactly "0", the plain reason dialog opens.
                // Other amounts open the deposit dialog.
                if (string.IsNullOrEmpty(RespondOrderInformationByHallDTOViewModel.COrderInfo.Earnest) || RespondOrderInformationByHallDTOViewModel.COrderInfo.Earnest == "0")
                {
                    this.HallOrderCancelReasonViewModel.ShowWindow(seatID.ToString(),RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId,false);
                }
                else
                {
                    double earnstMoney;
                    // A deposit that cannot be parsed opens neither dialog. The second argument
                    // tells the deposit dialog whether the order has a member id.
                    if (double.TryParse(RespondOrderInformationByHallDTOViewModel.COrderInfo.Earnest, out earnstMoney))
                    {
                        this.HallOrderCancelReasonHaveEarnestViewModel.ShowWindow(seatID.ToString(), !string.IsNullOrEmpty(RespondOrderInformationByHallDTOViewModel.COrderInfo.MemberID), earnstMoney, RespondOrderInformationByHallDTOViewModel.COrderInfo.MemberID, RespondOrderInformationByHallDTOViewModel.COrderInfo.OrderId, false);
                    }
                }
            }
            SendMainUCRefresh();
        }

        /// <summary>
        /// Maps the open type to the editable or read-only guest count and to a button set. Model1
        /// is dining, Model2 is completed, Model3 is cancelled and Model4 is under audit (button
        /// set 0).
        /// </summary>
        void SetPageStyle(OpenOrderInformationType winStyle)
        {
            switch (winStyle)
            {
                case OpenOrderInformationType.Model1:
                    ShowModfy = Visibility.Visible;
                    ShowTextBlockModfy = Visibility.Collapsed;
                    RespondOrderInformationByHallDTOViewModel.Model1 = true;
                    SetButtonsShow(1);
                    break;
                case OpenOrderInformationType.Model2:
                    ShowModfy = Visibility.Collapsed;
                    ShowTextBlockModfy = Visibility.Visible;
                    RespondOrderInformationByHallDTOViewModel.Model2 = true;
                    SetButtonsShow(2);
                    break;
                case OpenOrderInformationType.Model3:
                    ShowModfy = Visibility.Collapsed;
                    ShowTextBlockModfy = Visibility.Visible;
                    RespondOrderInformationByHallDTOViewModel.Model3 = true;
                    SetButtonsShow(3);
                    break;
                case OpenOrderInformationType.Model4:
                    ShowModfy = Visibility.Visible;
                    ShowTextBlockModfy = Visibility.Collapsed;
                    RespondOrderInformationByHallDTOViewModel.Model4 = true;
                    SetButtonsShow(0);
                    break;
            }
        }

        /// <summary>
        /// Each case sets every button flag, so switching between modes never leaves a button from
        /// the previous mode visible.
        /// </summary>
        void SetButtonsShow(int modelIndex)
        {
            switch (modelIndex)
            {
                case 0://审核中
                    ShowChangeSelectButton = Visibility.Visible;
                    ShowReceiveButton = Visibility.Visible;
                    ShowRefuseButton = Visibility.Visible;

                    ShowCloseButton = Visibility.Collapsed;
                    ShowPrintListButton = Visibility.Collapsed;
                    ShowAntiPayButton = Visibility.Collapsed;
                    ShowCancelOrderButton = Visibility.Collapsed;
                    ShowPayButton = Visibility.Collapsed;
                    ShowAuditOrRunning = Visibility.Visible;
                    ShowCompleteInfo = Visibility.Collapsed;
                    ShowCancelInfo = Visibility.Collapsed;
                    break;
                case 1://就餐中
                    ShowChangeSelectButton = Visibility.Visible;
                    ShowCancelOrderButton = Visibility.Visible;
                    ShowPayButton = Visibility.Visible;
                    ShowPrintListButton = Visibility.Visible;

                    ShowCloseButton = Visibility.Collapsed;
                    ShowAntiPayButton = Visibility.Collapsed;
                    ShowReceiveButton = Visibility.Collapsed;
                    ShowRefuseButton = Visibility.Collapsed;
                    ShowAuditOrRunning = Visibility.Visible;
                    ShowCompleteInfo = Visibility.Collapsed;
                    ShowCancelInfo = Visibility.Collapsed;
                    break;
                case 2://已完成
                    ShowPrintListButton = Visibility.Visible;
                    ShowAntiPayButton = Visibility.Visible;

                    ShowCloseButton = Visibility.Collapsed;
                    ShowChangeSelectButton = Visibility.Collapsed;
                    ShowReceiveButton = Visibility.Collapsed;
                    ShowRefuseButton = Visibility.Collapsed;
                    ShowCancelOrderButton = Visibility.Collapsed;
                    ShowPayButton = Visibility.Collapsed;
                    ShowAuditOrRunning = Visibility.Collapsed;
                    ShowCompleteInfo = Visibility.Visible;
                    ShowCancelInfo = Visibility.Collapsed;
                    break;
                case 3://已取消
                    ShowCloseButton = Visibility.Visible;

                    ShowPrintListButton = Visibility.Collapsed;
                    ShowAntiPayButton = Visibility.Collapsed;
                    ShowChangeSelectButton = Visibility.Collapsed;
                    ShowReceiveButton = Visibility.Collapsed;
                    ShowRefuseButton = Visibility.Collapsed;
                    ShowCancelOrderButton = Visibility.Collapsed;
                    ShowPayButton = Visibility.Collapsed;
                    ShowAuditOrRunning = Visibility.Collapsed;
                    ShowCompleteInfo = Visibility.Collapsed;
                    ShowCancelInfo = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        private void DisposeViewModel()
        {
            // The print-invoice dialog is not released here. InitCommand recreates all four
            // dialogs on the next open.
            this.HallOrderCancelReasonViewModel = null;
            this.HallOrderCancelReasonHaveEarnestViewModel = null;
            this.BackSettleAccountsViewModel = null;
        }

        private void PrintForServer(string orderId)
        {
            RequestCPrintersManagerCallPrintDTO cprintersCallParams = new RequestCPrintersManagerCallPrintDTO
            {
                Action = "detailed_order_check",
                OrderId = orderId,
                SeatId = "",
                StaffId = EmployeeService.GetStaffId(),
            };
            string errorMsg;
            if (cprintersCallParams.Excute<RequestCPrintersManagerCallPrintDTO>(cprintersCallParams, out errorMsg, UrlPathInfo.Instance.CPrintersManagerCallPrint))
            {
                // The print event is published only when the server accepts the request. Otherwise
                // the server's error text is shown.
                eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(errorMsg, "提示");
            }
        }

        private void LoadInformation(int orderID, OpenOrderInformationType openType)
        {
            string parameter = string.Format("id={0}", orderID);
            // Audit orders are loaded from the audit detail endpoint, and all other orders from
            // the seat order detail endpoint.
            if (openType == OpenOrderInformationType.Model4)
            {
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderOnAuditOrderViewClick, parameter, LoadInformationCallbackForAudit, null);//订单审核详情
            }
            else
            {
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderConsoleOnSeatOrderViewClick, parameter, LoadInformationCallback, null);//订单详情
            }
        }

        private void LoadInformationCallback(JObject resultJobj)
        {
            RespondOrderInformationByHallDTO orderInfo;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultJobj, out orderInfo))
            {
                // If the order or its goods list is null, nothing is mapped and the view stays
                // empty.
                if (orderInfo == null || orderInfo.COrderGoods == null) return;
                orderInfo.COrderGoods.ToList().ForEach(tmp =>
                {
                    double tmpPrice, tmpNum;
                    // Subtotal is price times quantity. For example, "12.5" × "2" gives 25. Lines
                    // where either value cannot be parsed keep their old subtotal.
                    if (double.TryParse(tmp.COrderGoodItems.Price, out tmpPrice) && double.TryParse(tmp.COrderGoodItems.GoodsNum, out tmpNum))
                    {
                        tmp.CGood.SubTotal = tmpPrice * tmpNum;
                    }
                });

                // A line marked as given takes priority over one marked as deleted. All other
                // lines are labelled as added.
                orderInfo.COrderGoods.ToList().ForEach(it => it.OperationType = it.COrderGoodItems.IsGive ? "赠菜" : it.COrderGoodItems.Is_Delete ? "退菜" : "加菜");
                DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByHallDTOViewModel, orderInfo);
            }
        }

        private void LoadInformationCallbackForAudit(JObject resultJobj)
        {
            RespondOrderInformationByHallDTO orderInfo;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultJobj, out orderInfo))
            {
                if (orderInfo == null || orderInfo.COrderGoods == null) return;

                double serviceCharge = 0;
                // The service charge is parsed but not used anywhere in this method.
                double.TryParse(orderInfo.COrderInfo.ServiceCharge, out serviceCharge);
                double totalDishPrice = 0;
                // COrderGoodsAudit is read while only COrderGoods is checked for null above, so a
                // null audit list throws here.
                orderInfo.COrderGoodsAudit.ToList().ForEach(tmp =>
                {
                    double tmpPrice, tmpNum;
                    if (double.TryParse(tmp.COrderGoodItems.Price, out tmpPrice) && double.TryParse(tmp.COrderGoodItems.GoodsNum, out tmpNum))
                    {
                        tmp.CGood.SubTotal = tmpPrice * tmpNum;
                        totalDishPrice += tmp.CGood.SubTotal;
                    }

                });

                // The total is rebuilt from the audit lines alone, rounded to two decimals. For
                // example, 25 + 8.333 gives "33.33". Lines that cannot be parsed add nothing.
                orderInfo.COrderInfo.TotalPrice = totalDishPrice.ToString("f2");

                DtoMapDtoModel.DtoAndViewModelMapper.MapDTOToViewModel(RespondOrderInformationByHallDTOViewModel, orderInfo);
            }
        }

        public void ShowWindow(OpenOrderInformationType openType, int orderID)
        {
            InitCommand();

            // A new view model is created on every open so that no goods or flags from the
            // previously shown order stay visible while the async load is still running.
            RespondOrderInformationByHallDTOViewModel = new DtoMapDtoModel.RespondOrderInformationByHallDTOViewModel { }; //每次打开初始化视图模型

            // SetPageStyle writes the Model1..Model4 flags onto
            // RespondOrderInformationByHallDTOViewModel, so it has to run after the new instance
            // is assigned. Otherwise the flags would land on the old instance and be thrown away.
            SetPageStyle(openType);//设置界面样式
            _localOpenType = openType;

            // The load is asynchronous, so the callbacks can run after ShowWindow has returned.
            // Until then COrderInfo holds whatever the fresh view model starts with.
            LoadInformation(orderID, openType);

            // _orderId is the only id that DoRePrintInvoiceCommand uses, so it must be set on
            // every open. The other commands read COrderInfo.OrderId instead.
            _orderId = orderID;

            DishOperRelations = RelateWaiterService.GetDishOperRelations(orderID.ToString());

            // Audit orders (Model4) show the old goods panel, which is bound to the audit list.
            // Every other open type shows the new goods panel.
            ShowNewOrderGoods = openType == OpenOrderInformationType.Model4 ? Visibility.Collapsed : Visibility.Visible;
            ShowOldOrderGoods = openType == OpenOrderInformationType.Model4 ? Visibility.Visible : Visibility.Collapsed;
            IsShowing = true;
        }
    }
}
