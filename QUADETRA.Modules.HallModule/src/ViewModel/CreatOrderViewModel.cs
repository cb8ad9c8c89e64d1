/*
 * Drives the open-table dialog for a seat. EnsureCommand checks the waiter number and diner count,
 * stores a waiter-order relation in shared SystemValue state, and sends the create-order request
 * asynchronously. On success it hides the dialog and then either asks for a seat refresh or, when
 * IsOrderChecked is set, updates the seat model, publishes a show-order-view message and writes an
 * operation log. When the reply is the no-permission message, it opens a UserLoginViewModel whose
 * Evt_Refresh calls RefreshDatas, which resends the same serialized request synchronously and
 * repeats the success handling. RequestCreateOrderDTOViewModel must be set before EnsureCommand
 * runs.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HallModule.Model;
using WpfClient.Modules.CommonWindow.ViewModel;
#endregion

using EventDefine = LorveZo.Tool.MefTool.EventDefine;
namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// MEF exports the class, and NonShared gives each import its own instance, so dialog state and
    /// the stored request belong to that one instance.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CreatOrderViewModel : ScViewModelBase
    {
        #region Fields
        /// <summary>
        /// Prism event hub from the constructor. After a table opens it publishes the seat-refresh
        /// and show-order-view events.
        /// </summary>
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Waiter-order relation of the current open. The same object is put into
        /// SystemValue.CurOrderWaiterRelation, so setting its OrderId later also updates the shared
        /// value.
        /// </summary>
        private OrderWaiterRelation _orderWaiterRelationModel;

        /// <summary>
        /// Authorization login, created when the server refuses the open for lack of permission.
        /// </summary>
        private UserLoginViewModel userLoginViewModel;

        /// <summary>
        /// Chooses what happens after a successful open. False only publishes a seat refresh; true
        /// goes on to the order view and the operation log. The constructor sets it to true.
        /// </summary>
        private bool isOrderChecked;

        /// <summary>
        /// Form input: waiter number, diner count, remark, seat, queue and reservation ids, plus
        /// the seat model reached through ViewTag.
        /// </summary>
        private DtoMapDtoModel.RequestCreateOrderDTOViewModel requestCreateOrderDTOViewModel;

        private ICommand showCreatOrderWindowCommand;

        private ICommand closeCommand;

        private bool isShowCreatOrderWindow;


        private string _roomName;

        /// <summary>
        /// Pack URI of the dialog's XAML, set once in the constructor.
        /// </summary>
        private Uri windowUricreateorder;

        /// <summary>
        /// Seat name. It is copied into the relation's SeatName and sent as the Name of the
        /// show-order-view message.
        /// </summary>
        private string eatingName;
        #endregion

        #region Properties

        public OrderWaiterRelation OrderWaiterRelationModel
        {
            get { return _orderWaiterRelationModel; }
            set { SetProperty(ref _orderWaiterRelationModel, value, "OrderWaiterRelationModel"); }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// MEF calls this constructor and supplies the event aggregator. Both commands are built
        /// here, so they exist as soon as the instance is composed.
        /// </summary>
        [ImportingConstructor]
        public CreatOrderViewModel(IEventAggregator eventAggregator)
        {
            WindowUricreateorder = new Uri("QUADETRA.Modules.HallModule;component/View/CreatOrderView.xaml",
                UriKind.RelativeOrAbsolute);
            this.eventAggregator = eventAggregator;

            // Closing only hides the dialog. Form data and any stored request stay on the
            // instance.
            CloseCommand = new RelayCommand(() => { IsShowCreatOrderWindow = false; });

            IsOrderChecked = true;

            // Opens the table. A synchronous Dispatcher.Invoke puts the checks and message boxes
            // on the UI thread, while the HTTP call itself stays asynchronous. If
            // RequestCreateOrderDTOViewModel is null, the resulting exception lands in the catch
            // below.
            EnsureCommand = new RelayCommand(() =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {

                    try
                    {
                        // A waiter number that was entered must exist. An empty one passes only
                        // while the EnableDishWaiterRelation setting is off; with the setting on,
                        // an empty number stops here with a message.
                        if (!string.IsNullOrEmpty(RequestCreateOrderDTOViewModel.WorkerNum))
                        {
                            //验证工号是否存在
                            bool exist = EmployeeService.IsWorkerNumExist(RequestCreateOrderDTOViewModel.WorkerNum);
                            if (!exist)
                            {
                                HttpBaseHelper.Instance.ShowMessage("工号不存在", "提示");
                                return;
                            }
                        }

                        else if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
                        {
                            HttpBaseHelper.Instance.ShowMessage("您已开启菜品与服务员关联，服务员工号不能为空.", "提示");
                            return;
                        }
                        // The diner count is a string and is only checked for emptiness, never
                        // parsed.
                        if (string.IsNullOrEmpty(requestCreateOrderDTOViewModel.Number))
                        {
                            HttpBaseHelper.Instance.ShowMessage("就餐人数不能为空", "系统提示");
                            return;
                        }

                        //服务员点餐关系model
                        if (OrderWaiterRelationModel == null)
                        {
                            // An existing relation is reused across opens. OrderId keeps its value
                            // from an earlier open until a new reply overwrites it.
                            OrderWaiterRelationModel = new OrderWaiterRelation();
                        }
                        OrderWaiterRelationModel.Mark = RequestCreateOrderDTOViewModel.Mark;
                        // On this path OperType is always 1.
                        OrderWaiterRelationModel.OperType = 1;
                        OrderWaiterRelationModel.SeatName = eatingName;
                        OrderWaiterRelationModel.WorkerNum = RequestCreateOrderDTOViewModel.WorkerNum;
                        // Stored before the request is sent, so the reply handler finds it through
                        // SystemValue.
                        SystemValue.CurOrderWaiterRelation = OrderWaiterRelationModel;

                        //开台发送服务员工号
                        RequestCreateOrderDTO creatOrderparam = new RequestCreateOrderDTO()
                        {
                            Mark = RequestCreateOrderDTOViewModel.Mark,
                            Number = RequestCreateOrderDTOViewModel.Number,
                            Queue_item_id = RequestCreateOrderDTOViewModel.Queue_item_id,
                            Reservation_id = RequestCreateOrderDTOViewModel.Reservation_id,
                            SeatId = RequestCreateOrderDTOViewModel.SeatId,
                            WorkerNum = RequestCreateOrderDTOViewModel.WorkerNum
                        };
                        // The waiting indicator is cleared in the reply callback, in the error
                        // callback and in the catch block.
                        this.IsShowWaiting = true;
                        // Held in a field rather than a local because RefreshDatas resends exactly
                        // this JSON after authorization.
                        strCreateDeskParam = SingleJsonConvertHelper.Instance.ConvertToString(creatOrderparam);
                        HttpBaseHelper.Instance.GetRequestJObjectAsync(
                            UrlPathInfo.Instance.ScreenMainOnCreateOrderClick,
                            strCreateDeskParam,
                            (jobj) =>
                            {
                                // The reply runs after this command's try block has returned, so
                                // exceptions thrown from here never reach that catch.
                                this.IsShowWaiting = false;
                                // UI changes from the reply are queued on the dispatcher with
                                // BeginInvoke.
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    string msg = jobj["msg"].ToString();
                                    // The reply must carry msg, result and data keys, and result
                                    // is cast straight to bool.
                                    if ((bool)jobj["result"])
                                    {

                                        string orderid = "";
                                        // data is read as a flat dictionary and scanned for the
                                        // order_id key. If that key is missing, orderid stays
                                        // empty, the seat gets an empty id and the log gets 0.
                                        if (SystemValue.CurOrderWaiterRelation != null)
                                        {
                                            //增加服务员与订单点餐关系
                                            Dictionary<string, object> dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(jobj["data"].ToString());
                                            foreach (KeyValuePair<string, object> k in dic)
                                            {
                                                if (k.Key.Equals("order_id"))
                                                {
                                                    SystemValue.WorkerNum = creatOrderparam.WorkerNum;
                                                    OrderWaiterRelationModel.OrderId = k.Value.ToString();
                                                    orderid = OrderWaiterRelationModel.OrderId;
                                                    break;
                                                }
                                            }
                                        }

                                        // A successful open closes the dialog whatever
                                        // IsOrderChecked holds.
                                        IsShowCreatOrderWindow = false;
                                        if (IsOrderChecked == false)
                                        {
                                            eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                                        }
                                        else
                                        {
                                            // Seat refreshing is allowed again. The seat model
                                            // then gets the diner count and the new order id
                                            // before it goes out in the show-order-view message.
                                            eventAggregator.GetEvent<AllowRefreshSeatEvent>().Publish(true);
                                            RequestCreateOrderDTOViewModel.ViewTag.SeatModel.CurrentNumber = RequestCreateOrderDTOViewModel.Number;
                                            RequestCreateOrderDTOViewModel.ViewTag.SeatModel.OrderId = orderid;

                                            WpfClientMessageEvent wpfClientMessageEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                                            EventDefine.WpfClientMessageEventArg msgArgShowOrderWindow = new EventDefine.WpfClientMessageEventArg("ShowOrderViewMessage");
                                            msgArgShowOrderWindow.MessageData.SeatModel = RequestCreateOrderDTOViewModel.ViewTag.SeatModel;
                                            msgArgShowOrderWindow.MessageData.Name = EatingName;
                                            wpfClientMessageEvent.Publish(msgArgShowOrderWindow);

                                            //如果选择开台则打开开台操作日志
                                            OperationlogModel operationlogModel = new OperationlogModel
                                            {
                                                OperatorId = string.IsNullOrEmpty(RequestCreateOrderDTOViewModel.WorkerNum) ? OperationLogService.GetLoginStuffId() : EmployeeService.GetEmployeeId(RequestCreateOrderDTOViewModel.WorkerNum),
                                                OrderId = string.IsNullOrEmpty(orderid) ? 0 : int.Parse(orderid),
                                                Type = "kd",
                                                Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                                ComeFrom = "pc",
                                                Content = String.Format("{0}{1}开台了，就餐人数{2}人，服务员：{3}/{4}，开单备注：{5}", RoomName, RequestCreateOrderDTOViewModel.ViewTag.SeatModel.No, RequestCreateOrderDTOViewModel.ViewTag.SeatModel.CurrentNumber, RequestCreateOrderDTOViewModel.WorkerNum, EmployeeService.GetStuffName(RequestCreateOrderDTOViewModel.WorkerNum), RequestCreateOrderDTOViewModel.Mark),
                                                AuthorizerId = 0
                                            };
                                            // The log's operator is the waiter's employee id when
                                            // a number was entered, otherwise the logged-in staff
                                            // id. An empty order id becomes 0, and int.Parse
                                            // throws on a non-numeric one.
                                            OperationLogService.Add(operationlogModel);
                                        }
                                    }
                                    else
                                    {
                                        // Only this exact msg text starts the authorization flow;
                                        // any other failure text is shown as it is.
                                        if (msg == "没有权限")
                                        {
                                            // Here data must be a string map that holds alias. A
                                            // null map stops with a message, and a missing alias
                                            // key throws KeyNotFoundException.
                                            Dictionary<string,string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(jobj["data"].ToString());
                                            if (dic == null)
                                            {
                                                HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                                                return;
                                            }
                                            string alias = dic["alias"];
                                            UserLoginViewModel = new UserLoginViewModel()
                                            {
                                                EatingName = "开台验证权限",
                                                Alias = alias
                                            };
                                            // After a successful authorization login, RefreshDatas
                                            // resends the stored request.
                                            UserLoginViewModel.Evt_Refresh += RefreshDatas;
                                            // Showing the login is the last step. The request is
                                            // resent only when that login raises Evt_Refresh.
                                            UserLoginViewModel.IsShowCreatOrderWindow = true;
                                        }
                                        else
                                        {
                                            HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                                        }


                                    }
                                }));
                            }, (ex) =>
                            {
                                // Request or network failure: the exception message is shown, with
                                // a fixed fallback text when it is empty.
                                string msg = ex.Message;
                                if (string.IsNullOrEmpty(msg))
                                {
                                    msg = "开台发生错误";
                                }
                                HttpBaseHelper.Instance.ShowMessage(msg, "");
                                this.IsShowWaiting = false;
                            });
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = "开台发生错误";
                        }
                        HttpBaseHelper.Instance.ShowMessage(msg, "");
                        this.IsShowWaiting = false;
                        // Besides showing the message, the catch also writes the exception to the
                        // error log under the command's tag.
                        SysLogsManager.Instance.AddError(ex, "EnsureCommand（开台）", "");
                    }
                }));
            });
        }

        /// <summary>
        /// JSON of the latest open request. It is empty until EnsureCommand serializes one, and
        /// each later attempt overwrites it.
        /// </summary>
        private string strCreateDeskParam = string.Empty;
        /// <summary>
        /// Resends the stored request synchronously on the calling thread, then repeats
        /// EnsureCommand's success handling with the reply.
        /// </summary>
        private void RefreshDatas()
        {
            JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(
                UrlPathInfo.Instance.ScreenMainOnCreateOrderClick, strCreateDeskParam);
            string msg = jobj["msg"].ToString();
            // result is compared as text, and a JSON true token renders as "True".
            string msgResult = jobj["result"].ToString();
            if (msgResult == "True")
            {
                // The resent request opened the table, so its order id is recorded as the first
                // request's reply would have been.
                string orderid = jobj["data"]["order_id"] == null ? "" : jobj["data"]["order_id"].ToString();
                // The relation and SystemValue.WorkerNum are updated only when a non-empty order
                // id came back.
                if (SystemValue.CurOrderWaiterRelation != null && orderid != "")
                {
                    SystemValue.WorkerNum = RequestCreateOrderDTOViewModel.WorkerNum;
                    OrderWaiterRelationModel.OrderId = orderid;
                }
                IsShowCreatOrderWindow = false;
                if (IsOrderChecked == false)
                {
                    eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                }
                else
                {
                    // Same seat update as in EnsureCommand: diner count and order id go onto the
                    // seat model before it is published.
                    RequestCreateOrderDTOViewModel.ViewTag.SeatModel.CurrentNumber = RequestCreateOrderDTOViewModel.Number;
                    RequestCreateOrderDTOViewModel.ViewTag.SeatModel.OrderId = orderid;
                    WpfClientMessageEvent wpfClientMessageEvent = eventAggregator.GetEvent<WpfClientMessageEvent>();
                    EventDefine.WpfClientMessageEventArg msgArgShowOrderWindow = new EventDefine.WpfClientMessageEventArg("ShowOrderViewMessage");
                    msgArgShowOrderWindow.MessageData.SeatModel = RequestCreateOrderDTOViewModel.ViewTag.SeatModel;
                    msgArgShowOrderWindow.MessageData.Name = EatingName;
                    wpfClientMessageEvent.Publish(msgArgShowOrderWindow);
                    // The same rules apply to this log entry: the operator falls back to the login
                    // staff id, and an empty order id becomes 0.
                    OperationLogService.Add(new OperationlogModel
                    {
                        OperatorId = string.IsNullOrEmpty(RequestCreateOrderDTOViewModel.WorkerNum) ? OperationLogService.GetLoginStuffId() : EmployeeService.GetEmployeeId(RequestCreateOrderDTOViewModel.WorkerNum),
                        OrderId = string.IsNullOrEmpty(orderid) ? 0 : int.Parse(orderid),
                        Type = "kd",
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                        ComeFrom = "pc",
                        Content = String.Format("{0}{1}开台了，就餐人数{2}人，服务员：{3}/{4}，开单备注：{5}", RoomName, RequestCreateOrderDTOViewModel.ViewTag.SeatModel.No, RequestCreateOrderDTOViewModel.ViewTag.SeatModel.CurrentNumber, RequestCreateOrderDTOViewModel.WorkerNum, EmployeeService.GetStuffName(RequestCreateOrderDTOViewModel.WorkerNum), RequestCreateOrderDTOViewModel.Mark),
                        AuthorizerId = 0
                    });
                }
            }
            else
            {
                // Any failure here, a second permission refusal included, is only shown as a
                // message.
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
        }

      

      

      
        #endregion

        #region Method

       

        #endregion

        /// <summary>
        /// A new instance replaces this one on each permission refusal, and each new instance gets
        /// its own Evt_Refresh subscription to RefreshDatas.
        /// </summary>
        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set
            {
                SetProperty(ref userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        public bool IsOrderChecked
        {
            get { return isOrderChecked; }
            set
            {
                SetProperty(ref isOrderChecked, value, "IsOrderChecked");
            }
        }

        /// <summary>
        /// Every step of EnsureCommand and RefreshDatas reads the form through this property.
        /// </summary>
        public DtoMapDtoModel.RequestCreateOrderDTOViewModel RequestCreateOrderDTOViewModel
        {
            get { return requestCreateOrderDTOViewModel; }
            set
            {
                SetProperty(ref requestCreateOrderDTOViewModel, value, "RequestCreateOrderDTOViewModel");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, assigned once in the constructor.
        /// </summary>
        public ICommand EnsureCommand { get; set; }

        public ICommand ShowCreatOrderWindowCommand
        {
            get { return showCreatOrderWindowCommand; }
            set
            {
                SetProperty(ref showCreatOrderWindowCommand, value, "ShowCreatOrderWindowCommand");
            }
        }

        public ICommand CloseCommand
        {
            get { return closeCommand; }
            set
            {
                SetProperty(ref closeCommand, value, "CloseCommand");
            }
        }



        /// <summary>
        /// Controls the dialog's visibility. CloseCommand and a successful open both set it to
        /// false.
        /// </summary>
        public bool IsShowCreatOrderWindow
        {
            get { return isShowCreatOrderWindow; }
            set
            {
                SetProperty(ref isShowCreatOrderWindow, value, "IsShowCreatOrderWindow");
            }
        }



        /// <summary>
        /// Room text placed before the seat number in the log content. The setter raises no change
        /// notification, so bindings are not updated.
        /// </summary>
        public string RoomName
        {
            get { return _roomName; }
            set { _roomName = value; }
        }

        public Uri WindowUricreateorder
        {
            get { return windowUricreateorder; }
            set
            {
                SetProperty(ref windowUricreateorder, value, "WindowUricreateorder");
            }
        }

        /// <summary>
        /// EnsureCommand reads the backing field directly when it fills the relation's SeatName.
        /// </summary>
        public string EatingName
        {
            get { return eatingName; }
            set
            {
                SetProperty(ref eatingName, value, "EatingName");
            }
        }
    }
}
