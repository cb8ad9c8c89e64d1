/*
 * Backs the dialog that edits an order's seat information. A SendOrderInfoWindowSource message
 * supplies the desk name, seat id and order id, and triggers a fetch of the current persons,
 * worker number, employee name and mark into RespondSeatInfoDTOViewModel. EnsureCommand reads the
 * edited text boxes from the OrderInfoWindow in the service locator, requires an integer person
 * count, and sends a RequestSeatInfoDTO to the edit URL. On success it publishes a close message
 * and an UpdateOrderRepastPersonCount message with the new values, then writes an operation-log
 * record. The message must arrive before the command runs, because the seat and order ids are set
 * only there.
 */
#region

using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.HallModule.Model;
using WpfClient.Modules.HallModule.View.OrderViewWindow;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using SqlServiceHelper = LorveZo.SqlServiceHelper;

#endregion

namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// Shared creation means one instance serves every importer, so _seatId, _orderId and the form
    /// values carry over between openings of the dialog.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class OrderInfoViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;

        [ImportingConstructor]
        public OrderInfoViewModel(IEventAggregator eventAggregator,IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // The subscription is made before the form model exists, which works only because the
            // handler runs later, once a message is published after construction.
            InitAggregator();
            InitCommand();
        }

        private void InitCommand()
        {
            RespondSeatInfoDTOViewModel = new OrderSeatInfoViewModel();
            EnsureCommand = new RelayCommand(() =>
                {
                    // If no window is registered under this name, the values already held in
                    // RespondSeatInfoDTOViewModel are validated and sent unchanged.
                    var o = serviceLocator.GetInstance<object>("OrderInfoWindow");
                    if (o != null)
                    {
                        var window = o as OrderInfoWindow;
                        RespondSeatInfoDTOViewModel.Persons = window.TxtNum.Text;
                        RespondSeatInfoDTOViewModel.WorkerNum = window.TxtWaiter.Text;
                        RespondSeatInfoDTOViewModel.Mark = window.txtMark.Text;
                    }
                    int number;

                    // The parsed number is used only for validation; the request still carries the
                    // original string.
                    if (!int.TryParse(RespondSeatInfoDTOViewModel.Persons, out number))
                    {
                        HttpBaseHelper.Instance.ShowMessage("人数只能为整数！");
                        return;
                    }
                    var seat = new RequestSeatInfoDTO
                        {
                            Mark = RespondSeatInfoDTOViewModel.Mark,
                            Persons = RespondSeatInfoDTOViewModel.Persons,
                            SeatId = _seatId,
                            WorkerNum = RespondSeatInfoDTOViewModel.WorkerNum
                        };
                    string message;
                    // Posts to the EditOrderInfo URL; false means the server rejected the edit,
                    // and the message explains why.
                    var result = seat.Excute(seat, out message, UrlPathInfo.Instance.EditOrderInfo);
                    if (result)
                    {
                        // The close message is published before the update message, so listeners
                        // see the window close and then receive the new persons, worker number and
                        // mark.
                        eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("CloseModifyOrderInfoWindow"));
                        var messgaeEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                        WpfClientMessageEventArg eventArg = new WpfClientMessageEventArg("UpdateOrderRepastPersonCount");
                        eventArg.MessageData.PersonNum = RespondSeatInfoDTOViewModel.Persons;
                        eventArg.MessageData.WorkerNum = RespondSeatInfoDTOViewModel.WorkerNum;
                        eventArg.MessageData.Mark = RespondSeatInfoDTOViewModel.Mark;
                        messgaeEvent.Publish(eventArg);
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(message);
                        return;
                    }
                    // The log entry is written only after the server accepted the edit.
                    SqlServiceHelper.Model.OperationlogModel model = new SqlServiceHelper.Model.OperationlogModel();
                    // Both _orderId here and _seatId below must hold numeric strings from the
                    // source message, or int.Parse throws after the edit has already been saved.
                    model.OrderId = int.Parse(_orderId);
                    model.Type = "xgctxx";
                    model.Created = LorveZo.Tool.Common.DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    model.ComeFrom = "pc";
                    // With no worker number entered, the logged-in staff id is recorded; otherwise
                    // the id is looked up from the worker number.
                    model.OperatorId = string.IsNullOrEmpty(RespondSeatInfoDTOViewModel.WorkerNum) ? SqlServiceHelper.Services.OperationLogService.GetLoginStuffId() : SqlServiceHelper.Services.EmployeeService.GetEmployeeId(RespondSeatInfoDTOViewModel.WorkerNum);
                    // Builds the Chinese log text from the room name of the seat, the desk name,
                    // the person count, the worker number with its staff name, and the mark.
                    model.Content = string.Format("{0}{1}修改了餐台信息，就餐人数{2}人，服务员：{3}/{4}，开单备注：{5}", SqlServiceHelper.Services.SeatService.GetRoomNameBySeatId(int.Parse(_seatId)), EatingName, RespondSeatInfoDTOViewModel.Persons, RespondSeatInfoDTOViewModel.WorkerNum, SqlServiceHelper.Services.EmployeeService.GetStuffName(RespondSeatInfoDTOViewModel.WorkerNum),RespondSeatInfoDTOViewModel.Mark);
                    model.AuthorizerId = 0;
                    SqlServiceHelper.Services.OperationLogService.Add(model);
                });
        }

        private void InitAggregator()
        {
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                "SendOrderInfoWindowSource", A =>
                    {
                        EatingName = A.MessageData.DeskName;
                        _seatId = A.MessageData.SeatId;
                        _orderId = A.MessageData.OrderId;
                        string message;
                        bool error;
                        // Fetches the current seat info by passing seat_id as a query string.
                        var request = ExcuteExtenssion.Excute<OrderSeatInfoDTO>(UrlPathInfo.Instance.GetOrderInfo,"seat_id=" + _seatId, out message, out error);
                        // Only a non-empty message with error false stops here; in every other
                        // case the response fields are copied into the form.
                        if (!error && !string.IsNullOrEmpty(message))
                        {
                            HttpBaseHelper.Instance.ShowMessage(message);
                            return;
                        }
                        RespondSeatInfoDTOViewModel.EmployeeName = request.EmployeeName;
                        RespondSeatInfoDTOViewModel.Mark = request.Mark;
                        RespondSeatInfoDTOViewModel.Persons = request.Persons;
                        // Writes through the backing field; the getter and setter return and
                        // replace the same object, so both forms act on it alike.
                        respondSeatInfoDTOViewModel.WorkerNum = request.WorkerNum;
                    }, true);
        }
         
        public ICommand EnsureCommand { get; set; }

        private string _seatId;
        private string _orderId;

        private OrderSeatInfoViewModel respondSeatInfoDTOViewModel;

        /// <summary>
        /// The setter raises its notification even when the same object is assigned again.
        /// </summary>
        public OrderSeatInfoViewModel RespondSeatInfoDTOViewModel
        {
            get { return respondSeatInfoDTOViewModel; }
            set
            {
                respondSeatInfoDTOViewModel = value;
                RaisePropertyChangedEvent("RespondSeatInfoDTOViewModel");
            }
        }

        private string eatingName;

        /// <summary>
        /// Holds the desk name from the source message, which appears in the log text after the
        /// room name.
        /// </summary>
        public string EatingName
        {
            get { return eatingName; }
            set { SetProperty(ref eatingName, value, "EatingName"); }
        }
    }
}
