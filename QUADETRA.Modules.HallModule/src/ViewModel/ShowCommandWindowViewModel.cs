/*
 * Drives the pop-up action menus for one table in the hall view. One of four show commands passes
 * a (name prefix, SeatModel) tuple to InitData(object), which fills SeatDTOViewModel and the
 * header texts, and then sets one of four IsShow flags whose XAML URIs InitUri sets. The menu
 * actions then either publish Prism events for other modules to open windows, or call HTTP
 * endpoints synchronously and, on success, publish RefreshSeatEvent, hide the menus and write an
 * operation log entry. When the server refuses a cancel request for lack of permission, a
 * UserLoginViewModel prompt is shown and the saved request is sent again from its Evt_Refresh
 * handler.
 */
#region Using Directives
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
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
using LorveZo.Tool.TraceManager;
using DtoMapDtoModel;
using LorveZo.WpfClient.Transport.ClientService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reactive.Linq;
using System.Windows;
using WpfClient.Modules.CommonWindow.ViewModel;
using System.Windows.Threading;
using System.Windows.Input;
#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// NonShared creation policy gives each MEF import its own instance, so the selected seat,
    /// flags and cached goods of one importer are not seen by another.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ShowCommandWindowViewModel :PopWindowViewModelBase
    {
        #region 字段区
        /// <summary>
        /// Injected by MEF and used for all communication with other modules: window requests, seat
        /// refreshes, checkout and print notifications.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Mapped response of the last history-goods query in LoadHistoryOrderInfo; its Goods list
        /// is post-processed in place and then copied into CurrentGoods.
        /// </summary>
        private RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel;
        /// <summary>
        /// Goods catalogue used to copy JoinStore onto history goods by matching ids; filled
        /// through GoodsDataService.CacheAllGoods whenever it is null or empty.
        /// </summary>
        private List<GoodsModel> _totalFoodList;
        /// <summary>
        /// Stays null until the first successful LoadHistoryOrderInfo, which replaces it with a new
        /// collection on every successful load; a failed load does not clear it, and
        /// ShowFoodGiveOrCancelWindow returns early while it is still null.
        /// </summary>
        SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// MEF supplies the event aggregator; the rest of the instance state is built in this
        /// constructor.
        /// </summary>
        [ImportingConstructor]
        public ShowCommandWindowViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            IsShowCancelOrder = false;
            // The open-table command takes a command parameter ("reserve" or anything else), while
            // the cancel-reservation command only opens the cancel dialog.
            ShowCreatOrderWindowCommand = new RelayCommand(CreateOrderCommand);
            CancelReservationCommand = new RelayCommand(CancelCommand);
            // Other modules close the change/combine desk window by publishing the
            // "CloseDeskWindow" message, which only clears IsShowDeskWindow.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("CloseDeskWindow", x =>
            {
                IsShowDeskWindow = false;
            }, true);
            // The commands built in InitCommand read SeatDTOViewModel when they execute, not here,
            // so a null seat at construction time does no harm; a seat must be set through one of
            // the show commands before the menu actions are used.
            InitData();
            InitUri();
            InitCommand();
        }
        #endregion

        #region 属性区
        /// <summary>
        /// 座位数据
        /// </summary>
        private SeatModel _seatDTOViewModel;
        /// <summary>
        /// 座位数据
        /// </summary>
        public SeatModel SeatDTOViewModel
        {
            get { return _seatDTOViewModel; }
            // Set only by InitData(object) from the tuple passed to a show command. Several
            // commands dereference it directly, so it must be non-null before they run.
            set { this.SetProperty(ref this._seatDTOViewModel, value, "SeatDTOViewModel"); }
        }

        /// <summary>
        /// 预览信息
        /// </summary>
        public ICommand ShowPreViewInfoCommand { get; set; }
        /// <summary>
        /// 预览记录
        /// </summary>
        public ICommand ShowPreViewRecordCommand { get; set; }
        /// <summary>
        /// 预览单据
        /// </summary>
        public ICommand ShowPreViewListCommand { get; set; }
        /// <summary>
        /// 点击回退
        /// </summary>
        public ICommand ShowRollBackCommand { get; set; }
        /// <summary>
        /// 点击清台
        /// </summary>
        public ICommand ClearDeskCommand { get; set; }
        /// <summary>
        /// 点击结账
        /// </summary>
        public ICommand ShowCheckOutCommand { get; set; }
        /// <summary>
        /// 点击点菜
        /// </summary>
        public ICommand OrderClickCommand { get; set; }
        /// <summary>
        /// 点击赠菜撤销
        /// </summary>
        public ICommand ShowGiveReturnDish { get; set; }
        /// <summary>
        /// 点击定金设置
        /// </summary>
        public ICommand ShowEarnestSet { get; set; }
        /// <summary>
        /// 点击订单基本信息
        /// </summary>
        public ICommand ShowOrderBaseInfo { get; set; }
        /// <summary>
        /// 已就餐区显示菜单
        /// </summary>
        public ICommand ShowEattedSelectedWindowCommand { get; set; }
        /// <summary>
        /// 就餐中显示菜单
        /// </summary>
        public ICommand ShowEatingSelectedWindowCommand { get; set; }
        /// <summary>
        /// 待就餐区显示菜单
        /// </summary>
        public ICommand ShowWaitingSelectedWindowCommand { get; set; }

        /// <summary>
        /// 待清理区显示菜单
        /// </summary>
        public ICommand ShowWaittedSelectedWindowCommand { get; set; }
       
        /// <summary>
        /// Each of the four menu URIs pairs with one IsShow flag: waiting with IsShowWaiting,
        /// waitted with IsShowWaitted, eating with IsShowEating and eatted with IsShowEatted.
        /// InitUri sets all of them once.
        /// </summary>
        private Uri windowUriwaiting;
        /// <summary>
        /// UI待排队
        /// </summary>
        public Uri WindowUriWaiting
        {
            get { return windowUriwaiting; }
            set
            {
                SetProperty(ref windowUriwaiting, value, "WindowUriWaiting");
            }
        }

        private Uri windowUriwaitted;
        /// <summary>
        /// UI待清理
        /// </summary>
        public Uri WindowUriWaitted
        {
            get { return windowUriwaitted; }
            set
            {
                SetProperty(ref windowUriwaitted, value, "WindowUriWaitted");
            }
        }

        private Uri windowUrieaiting;
        /// <summary>
        /// UI待就餐
        /// </summary>
        public Uri WindowUriEating
        {
            get { return windowUrieaiting; }
            set
            {
                SetProperty(ref windowUrieaiting, value, "WindowUriEating");
            }
        }

        private Uri windowUrieatted;
        /// <summary>
        /// UI已就餐
        /// </summary>
        public Uri WindowUriEatted
        {
            get { return windowUrieatted; }
            set
            {
                SetProperty(ref windowUrieatted, value, "WindowUriEatted");
            }
        }
        /// <summary>
        /// Backs the CanExecute of PreCheckOutCommand, so a second pre-checkout cannot start while
        /// one runs. It is set true when pre-checkout starts and cleared either when the weight
        /// confirmation window opens or by CloseCommand, which PreCheckout calls.
        /// </summary>
        private bool isOperating;
        /// <summary>
        /// 是否正在操作
        /// </summary>
        public bool IsOperating
        {
            get { return isOperating; }
            set
            {
                SetProperty(ref isOperating, value, "IsOperating");
            }
        }
        /// <summary>
        /// Each of the four show commands sets its own flag to true; CloseCommand and the preview
        /// commands clear all of them, and single actions clear the one menu they came from.
        /// </summary>
        private bool isShowwaiting;
        /// <summary>
        /// 是否显示待排队
        /// </summary>
        public bool IsShowWaiting
        {
            get { return isShowwaiting; }
            set
            {
                SetProperty(ref isShowwaiting, value, "IsShowWaiting");
            }
        }

        private bool isShowwaitted;
        /// <summary>
        /// 是否显示待清理
        /// </summary>
        public bool IsShowWaitted
        {
            get { return isShowwaitted; }
            set
            {
                SetProperty(ref isShowwaitted, value, "IsShowWaitted");
            }
        }

        private bool isShoweating;
        /// <summary>
        /// 是否显示正在就餐
        /// </summary>
        public bool IsShowEating
        {
            get { return isShoweating; }
            set
            {
                SetProperty(ref isShoweating, value, "IsShowEating");
            }
        }

        private bool isShoweatted;
        /// <summary>
        /// 是否显示已就餐
        /// </summary>
        public bool IsShowEatted
        {
            get { return isShoweatted; }
            set
            {
                SetProperty(ref isShoweatted, value, "IsShowEatted");
            }
        }

        /// <summary>
        /// Set by ShowEatingSelectedWindowCommand with the same condition that ShowCheckOutCommand
        /// uses to choose between checkout and cancelling the order, so the button text matches
        /// what the button does.
        /// </summary>
        private string checkButtonInfo;
        /// <summary>
        /// 显示按钮信息
        /// </summary>
        public string CheckButtonInfo
        {
            get { return checkButtonInfo; }
            set
            {
                SetProperty(ref checkButtonInfo, value, "CheckButtonInfo");
            }
        }
        /// <summary>
        /// 桌位名称
        /// </summary>
        private string eatingName;
        /// <summary>
        /// 桌位名称
        /// </summary>
        public string EatingName
        {
            // Built by InitData(object) as the tuple's prefix followed by the seat number, and
            // sent as the display name with most published window messages.
            get { return eatingName; }
            set
            {
                SetProperty(ref eatingName, value, "EatingName");
            }
        }
        /// <summary>
        /// 就餐人数
        /// </summary>
        private string eatingPersonCount;
        /// <summary>
        /// 就餐人数
        /// </summary>
        public string EatingPersonCount
        {
            // Copied from SeatModel.CurrentNumber; kept as a string, as it arrives.
            get { return eatingPersonCount; }
            set
            {
                SetProperty(ref eatingPersonCount, value, "EatingPersonCount");
            }
        }
        /// <summary>
        /// 就餐金额
        /// </summary>
        private string eatingPrice;
        /// <summary>
        /// 就餐金额
        /// </summary>
        public string EatingPrice
        {
            // Copied from SeatModel.TotalPrice as a string; no formatting or arithmetic is done
            // here.
            get { return eatingPrice; }
            set
            {
                SetProperty(ref eatingPrice, value, "EatingPrice");
            }
        }
        /// <summary>
        /// 桌号
        /// </summary>
        private string eatingCount;
        /// <summary>
        /// 桌号
        /// </summary>
        public string EatingCount
        {
            // Holds a copy of SeatDTOViewModel.No.
            get { return eatingCount; }
            set
            {
                SetProperty(ref eatingCount, value, "EatingCount");
            }
        }

        /// <summary>
        /// Also works as state: ShowDeskWindowCommand compares it with "取消并台" to decide whether to
        /// cancel a combination instead of opening the change or combine window. InitData(object)
        /// sets it from CombineId.
        /// </summary>
        private string combineText;
        /// <summary>
        /// 并台按钮文字
        /// </summary>
        public string CombineText
        {
            get { return combineText; }
            set
            {
                SetProperty(ref combineText, value, "CombineText");
            }
        }
        /// <summary>
        /// 开台命令
        /// </summary>
        public ICommand ShowCreatOrderWindowCommand { get; private set; }

        /// <summary>
        /// 取消预定准备开台命令
        /// </summary>
        public ICommand CancelReservationCommand { get; private set; }

        /// <summary>
        /// 显示变台并台窗口
        /// </summary>
        public ICommand ShowDeskWindowCommand { get; private set; }
        /// <summary>
        /// 预结算
        /// </summary>
        public ICommand PreCheckOutCommand { get; private set; }

        /// <summary>
        /// This class only ever clears this flag: in the "CloseDeskWindow" subscription, in the
        /// menu-closing commands and before the give/cancel window opens.
        /// </summary>
        private bool isShowChangedDeskWindow;
        /// <summary>
        /// 是否显示换台窗口
        /// </summary>
        public bool IsShowDeskWindow
        {
            get
            {
                return isShowChangedDeskWindow;
            }
            set
            {
                SetProperty(ref isShowChangedDeskWindow, value, "IsShowDeskWindow");
            }
        }

        /// <summary>
        /// URI of ChangeDeskView, set once in InitUri.
        /// </summary>
        private Uri windowUrichangedesk;
        /// <summary>
        /// UI-变台
        /// </summary>
        public Uri WindowUrichangeDesk
        {
            get { return windowUrichangedesk; }
            set
            {
                SetProperty(ref windowUrichangedesk, value, "WindowUrichangeDesk");
            }
        }
        /// <summary>
        /// 实体区
        /// </summary>
        private CreatOrderViewModel creatOrderViewModel;
        /// <summary>
        /// 实体区
        /// </summary>
        public CreatOrderViewModel CreatOrderViewModel
        {
            get { return this.creatOrderViewModel; }
            set { this.SetProperty(ref this.creatOrderViewModel, value, "CreatOrderViewModel"); }
        }

        /// <summary>
        /// CancelCommand and ShowCheckOutCommand assign false and then true, so the value changes
        /// even if it was already true and the bound cancel dialog sees a fresh transition.
        /// </summary>
        private bool isShowCancelOrder;
        /// <summary>
        /// 是否显示订单
        /// </summary>
        public bool IsShowCancelOrder
        {
            get { return isShowCancelOrder; }
            set { SetProperty(ref isShowCancelOrder, value, "IsShowCancelOrder"); }
        }
        /// <summary>
        /// 取消点餐
        /// </summary>
        public ICommand CancelOrderCommand
        { get; set; }

        /// <summary>
        /// 取消预点餐
        /// </summary>
        public ICommand CancelPreOrderCommand
        { get; set; }
        /// <summary>
        /// Serialized cancel-reservation request kept after the first attempt, so RefreshDatas can
        /// resend exactly the same payload once authorization has succeeded.
        /// </summary>
        private string strCancelPreOrderParam = string.Empty;
        /// <summary>
        /// Serialized cancel-order request kept for RefreshOrderDatas to resend after
        /// authorization.
        /// </summary>
        private string strCancelOrderParam = string.Empty;
        /// <summary>
        /// Bound cancel reason. It is cleared each time the cancel dialog opens, copied into the
        /// cancel request DTOs and written into the operation log text.
        /// </summary>
        private string CANCELREASON;
        /// <summary>
        /// 取消原因
        /// </summary>
        public string CancelReason
        {
            get { return CANCELREASON; }
            set { SetProperty(ref CANCELREASON, value, "CancelReason"); }
        }

        /// <summary>
        /// InitData(object) makes it true only when CombineId is exactly "0".
        /// ShowEatingSelectedWindowCommand then forces it false for orders older than three days
        /// and otherwise keeps the value InitData set.
        /// </summary>
        private bool isChangeSeatEnabled;
        /// <summary>
        /// 是否能够进行换台并台
        /// </summary>
        public bool IsChangeSeatEnabled
        {
            get { return isChangeSeatEnabled; }
            set { SetProperty(ref isChangeSeatEnabled, value, "IsChangeSeatEnabled"); }
        }

        /// <summary>
        /// Gate checked first by OrderClickCommand, ShowDeskWindowCommand and PreCheckOutCommand.
        /// ShowEatingSelectedWindowCommand sets it true and then, when a seat is present, to the
        /// negation of IsCreatedExceeds3Days.
        /// </summary>
        private bool functionEnabled;
        /// <summary>
        /// 允许操作
        /// </summary>
        public bool FunctionEnabled
        {
            get
            {
                return functionEnabled;
            }
            set
            {
                SetProperty(ref functionEnabled, value, "FunctionEnabled");
            }
        }


        /// <summary>
        /// Lock object for the blocks in this class that publish refresh and checkout events and
        /// run the desk command; it only serializes those blocks against each other within this
        /// instance.
        /// </summary>
        private readonly object _obj = new object();

        /// <summary>
        /// Replaced by a new authorization prompt each time a cancel request is refused with
        /// "没有权限"; its Evt_Refresh is wired to the matching retry method.
        /// </summary>
        private UserLoginViewModel userLoginViewModel;

        public UserLoginViewModel UserLoginViewModel
        {
            get { return userLoginViewModel; }
            set { SetProperty(ref userLoginViewModel, value, "UserLoginViewModel"); }
        }

        /// <summary>
        /// Recreated on every pre-checkout. Its setter raises the change notification directly
        /// rather than going through SetProperty.
        /// </summary>
        private WeightConfirmViewModel _weightConfirm;
        public WeightConfirmViewModel WeightConfirm { get { return _weightConfirm; } set { _weightConfirm = value; RaisePropertyChangedEvent("WeightConfirm"); } }
        #endregion

        #region 方法区

        /// <summary>
        /// The parameter must be non-null, since ToString is called on it. "reserve" publishes
        /// ReservationCreateOrderEvent with (reservation id, seat id). Any other value publishes
        /// CloseWaitingWinEvent with (seat id, "-1").
        /// </summary>
        private void CreateOrderCommand(object cmdParam)
        {
            if (cmdParam.ToString() == "reserve")
            {
                var msg = new Tuple<string, string>(SeatDTOViewModel.CReservationId, SeatDTOViewModel.Id);
                _eventAggregator.GetEvent<ReservationCreateOrderEvent>().Publish(msg);
            }
            else
            {
                var msg = new Tuple<string, string>(SeatDTOViewModel.Id, "-1");
                _eventAggregator.GetEvent<CloseWaitingWinEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void CancelCommand()
        {
            // Opens the cancel dialog with an empty reason, using the same false-then-true toggle
            // as the checkout path.
            CancelReason = "";
            IsShowCancelOrder = false;
            IsShowCancelOrder = true;
        }

        /// <summary>
        /// 取消预订
        /// </summary>
        public void CancelReservation()
        {
            // Sends "id=<reservation id>" synchronously to the cancel-reservation endpoint. The
            // response must contain a boolean "result"; on failure its "msg" is appended to the
            // error text shown.
            var url = UrlPathInfo.Instance.ScreenOrderConsoleOnCancelReservationOrderClick;
            string Param = String.Format("id={0}", SeatDTOViewModel.CReservationId);
            var response = HttpBaseHelper.Instance.GetRequestJObjectSync(url, Param);
            if ((bool)response["result"])
            {
                lock (_obj)
                {
                    // The refresh is published under the shared lock, so it cannot interleave with
                    // the other locked publishing blocks of this instance.
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                }
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage("取消预订失败：" + response["msg"], "");
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // The CreatOrderViewModel shares this instance's event aggregator.
            this.CreatOrderViewModel = new CreatOrderViewModel(_eventAggregator);
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshDatas()
        {
            // Retry for CancelPreOrderCommand after the authorization prompt raises Evt_Refresh:
            // it resends the saved strCancelPreOrderParam to the same endpoint. Comparing
            // result.ToString() with "True" accepts both a JSON true and the string "True".
            JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelReservationOrderClick, strCancelPreOrderParam);
            // The response must carry both "msg" and "result"; a missing key gives a null token,
            // and ToString on it throws.
            string msg = json["msg"].ToString();
            string result = json["result"].ToString();
            if (result == "True")
            {
                _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                IsShowEating = false;
                IsShowWaitted = false;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
        }

        /// <summary>
        /// Retry for CancelOrderCommand after authorization. Unlike the first attempt, its log
        /// entry reads OrderId, seat and CancelReason from the current properties at retry time
        /// rather than from the sent DTO.
        /// </summary>
        private void RefreshOrderDatas()
        {
            JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCancelOrderClick, strCancelOrderParam);
            string msg = json["msg"].ToString();
            string result = json["result"].ToString();
            if (result == "True")
            {
                var _dto = new OperationlogModel();
                _dto.OperatorId = OperationLogService.GetLoginStuffId();
                // OrderId must be a numeric string; for example "1024" gives 1024, while an empty
                // value makes int.Parse throw before the log is written.
                _dto.OrderId = int.Parse(SeatDTOViewModel.OrderId);
                _dto.Type = "qxdd";
                _dto.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                _dto.ComeFrom = "pc";
                // Room and seat names, as Item1 and Item2, are prefixed to the log text; for
                // example, room "R1" and seat "A3" give "R1A3 取消订单了，取消原因：…".
                var room_seat = SeatService.GetRoomAndSeat(SeatDTOViewModel.Id);
                _dto.Content = string.Format("{0}{1} 取消订单了，取消原因：{2}", room_seat.Item1, room_seat.Item2, CancelReason);
                // AuthorizerId is fixed at 0 here, including on this post-authorization path.
                _dto.AuthorizerId = 0;
                OperationLogService.Add(_dto);
                _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                IsShowEating = false;
                IsShowWaitted = false;
            }
            else
            {
                HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // The request carries seat id, reason and reservation id and is serialized to JSON.
            // The string is stored in strCancelPreOrderParam before sending, so a later retry
            // reuses it unchanged.
            CancelPreOrderCommand = new RelayCommand(() =>
            {
                RequestScreenMainOnCancelOrderClickDTO dto = new RequestScreenMainOnCancelOrderClickDTO()
                {
                    SeatId = SeatDTOViewModel.Id,
                    CancelReason = CancelReason,
                    Id = SeatDTOViewModel.CReservationId
                };
                strCancelPreOrderParam = SingleJsonConvertHelper.Instance.ConvertToString<RequestScreenMainOnCancelOrderClickDTO>(dto);
                JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenOrderConsoleOnCancelReservationOrderClick, strCancelPreOrderParam);
                string msg = json["msg"].ToString();
                string result = json["result"].ToString();
                // The success check is a string comparison with "True", unlike CancelOrderCommand,
                // which casts the token to bool.
                if (result == "True")
                {
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                    IsShowEating = false;
                    IsShowWaitted = false;
                }
                else
                {
                    // The exact message "没有权限" marks a permission refusal. "data" must then be a
                    // JSON object of strings with an "alias" key; a null result shows an error,
                    // and a missing "alias" makes the dictionary indexer throw.
                    if (msg == "没有权限")
                    {
                        var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json["data"].ToString());
                        if (data == null)
                        {
                            HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                            return;
                        }
                        string alias = data["alias"];
                        // The prompt gets the alias from the refusal. Subscribing RefreshDatas to
                        // Evt_Refresh before showing the prompt means the saved request is resent
                        // when the prompt raises that event.
                        UserLoginViewModel = new UserLoginViewModel()
                        {
                            EatingName = "开台验证权限",
                            Alias = alias
                        };
                        UserLoginViewModel.Evt_Refresh += RefreshDatas;
                        UserLoginViewModel.IsShowCreatOrderWindow = true;
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                    }
                }
            });
            // Same flow as CancelPreOrderCommand, but it sends the order id to the cancel-order
            // endpoint, and on success it also writes a "qxdd" operation log from the values in
            // the sent DTO.
            CancelOrderCommand = new RelayCommand(() =>
            {
                RequestHallOrderInfoCancelReasonDTO dto = new RequestHallOrderInfoCancelReasonDTO()
                {
                    OrderID = SeatDTOViewModel.OrderId,
                    CancelReason = CancelReason,
                    SeatID = SeatDTOViewModel.Id
                };

                strCancelOrderParam = SingleJsonConvertHelper.Instance.ConvertToString<RequestHallOrderInfoCancelReasonDTO>(dto);
                JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCancelOrderClick, strCancelOrderParam);
                string msg = json["msg"].ToString();
                if ((bool)json["result"])
                {
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                    IsShowEating = false;
                    IsShowWaitted = false;
                    var _dto = new OperationlogModel();
                    _dto.OperatorId = OperationLogService.GetLoginStuffId();
                    // OrderID must parse as an int; an empty or non-numeric id throws here, after
                    // the seat refresh has already been published and the menus hidden.
                    _dto.OrderId = int.Parse(dto.OrderID);
                    _dto.Type = "qxdd";
                    _dto.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    _dto.ComeFrom = "pc";
                    var room_seat = SeatService.GetRoomAndSeat(dto.SeatID);
                    _dto.Content = string.Format("{0}{1} 取消订单了，取消原因：{2}", room_seat.Item1, room_seat.Item2, dto.CancelReason);
                    _dto.AuthorizerId = 0;
                    OperationLogService.Add(_dto);
                }
                else
                {
                    if (msg == "没有权限")
                    {
                        var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json["data"].ToString());
                        if (data == null)
                        {
                            HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                            return;
                        }
                        string alias = data["alias"];
                        UserLoginViewModel = new UserLoginViewModel()
                        {
                            EatingName = "开台验证权限",
                            Alias = alias
                        };
                        // On refusal, RefreshOrderDatas becomes the retry. PhpOperateLogSync runs
                        // right away with the order id, before any authorized retry happens.
                        UserLoginViewModel.Evt_Refresh += RefreshOrderDatas;
                        UserLoginViewModel.IsShowCreatOrderWindow = true;
                        CommonServices.PhpOperateLogSync(dto.OrderID);
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                    }
                }
            });
            // Hides every menu. Then, only when a seat id exists, it publishes the reservation
            // window event and the "HallView2PreMessage" message, and stores the same (seat id,
            // name) tuple in SystemValue.PredetermineData if the predetermine view is not
            // constructed yet.
            ShowPreViewInfoCommand = new RelayCommand(() =>
            {
                // A chained assignment is evaluated from the right, so each of the five setters
                // receives false and raises its own notification.
                IsShowDeskWindow = IsShowEatted = IsShowEating = IsShowWaiting = IsShowWaitted = false;
                if (SeatDTOViewModel != null && !string.IsNullOrEmpty(SeatDTOViewModel.Id))
                {
                    _eventAggregator.GetEvent<ReservationWinEvent>().Publish(new Tuple<string, string>(SeatDTOViewModel.Id, EatingName));
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HallView2PreMessage"));
                    //加载预点餐要显示的信息
                    if (!SystemValue.IsPredetermineConstructed)
                    {
                        SystemValue.PredetermineData = new Tuple<string, string>(SeatDTOViewModel.Id, EatingName);
                    }
                }
            });
            // MessageData = { SeatId = … } is a nested object initializer: it sets members on the
            // MessageData object the argument already holds rather than creating a new one. The
            // seat must be non-null here.
            ShowPreViewListCommand = new RelayCommand(() =>
            {
                IsShowDeskWindow = IsShowEatted = IsShowEating = IsShowWaiting = IsShowWaitted = false;
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("HallViewPreList") { MessageData = { SeatId = SeatDTOViewModel.Id } });
            });
            // Hides all menus and asks for the roll-back window with the seat id and display name.
            ShowRollBackCommand = new RelayCommand(() =>
            {
                IsShowDeskWindow = IsShowEatted = IsShowEating = IsShowWaiting = IsShowWaitted = false;
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowRollBack")
                {
                    MessageData =
                    {
                        SeatId = SeatDTOViewModel.Id,
                        Name = EatingName
                    }
                });

            });
            ShowGiveReturnDish = new RelayCommand(() =>
            {
                ShowFoodGiveOrCancelWindow();
            });
            // A seat with no order id, meaning it is not opened, only gets a message; otherwise
            // the earnest window receives the seat model, seat number as desk name, order id and
            // seat id.
            ShowEarnestSet = new RelayCommand(() =>
            {
                if (SeatDTOViewModel == null || string.IsNullOrEmpty(SeatDTOViewModel.OrderId))
                    HttpBaseHelper.Instance.ShowMessage("桌位未开台，没有订单号", "提示");
                else
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowEarnestChooseWin")
                    {
                        MessageData =
                        {
                            SeatDTOViewModel = SeatDTOViewModel,
                            DeskName = SeatDTOViewModel.No,
                            OrderId = SeatDTOViewModel.OrderId,
                            SeatId = SeatDTOViewModel.Id
                        }
                    });
            });
            // Same guard and payload as ShowEarnestSet, but it requests the basic order
            // information window.
            ShowOrderBaseInfo = new RelayCommand(() =>
            {
                if (SeatDTOViewModel == null || string.IsNullOrEmpty(SeatDTOViewModel.OrderId))
                    HttpBaseHelper.Instance.ShowMessage("桌位未开台，没有订单号", "提示");
                else
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowBaseOrderInfo")
                    {
                        MessageData =
                        {
                            SeatDTOViewModel = SeatDTOViewModel,
                            DeskName = SeatDTOViewModel.No,
                            OrderId = SeatDTOViewModel.OrderId,
                            SeatId = SeatDTOViewModel.Id
                        }
                    });
            });
            // Replaces the base close behaviour: it hides all menus and clears IsOperating.
            // PreCheckout runs it, which is what re-enables PreCheckOutCommand after a
            // pre-checkout.
            base.CloseCommand = new RelayCommand(() =>
            {
                IsShowDeskWindow = IsShowEatted = IsShowEating = IsShowWaiting = IsShowWaitted = false;
                IsOperating = false;
            });
            // Example: IsHaveGoods false, or an order older than three days, opens the cancel
            // dialog instead of checkout. With goods, a fresh order and CombineId "0", it goes
            // straight to checkout.
            ShowCheckOutCommand = new RelayCommand(() =>
            {
                if (!SeatDTOViewModel.IsHaveGoods || SeatDTOViewModel.IsCreatedExceeds3Days)
                {
                    CancelReason = "";
                    IsShowCancelOrder = false;
                    IsShowCancelOrder = true;
                }
                else
                {
                    // A seat counts as combined only when CombineId is non-empty and not "0";
                    // checkout is then blocked if HallViewModel reports any combined order older
                    // than three days.
                    if (!string.IsNullOrEmpty(SeatDTOViewModel.CombineId) && SeatDTOViewModel.CombineId != "0" && HallViewModel.HasCombineOrderExceeds3Days(SeatDTOViewModel.CombineId))
                    {
                        HttpBaseHelper.Instance.ShowMessage("并台桌位有超过3天未结账的订单", "提示");
                        return;
                    }
                    IsShowEating = false;
                    // Under the lock, the full-screen checkout view is requested first and then
                    // told the order id, display name, "Hall" (the enum name from ToString) and
                    // seat id, in that order.
                    lock (_obj)
                    {
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowFullScreenCheckOutView"));
                        //通知餐台信息
                        var param = new List<string>() { SeatDTOViewModel.OrderId, EatingName, CheckoutEnum.Hall.ToString() };
                        _eventAggregator.GetEvent<HallCheckoutMessageEvent>().Publish(new Tuple<List<string>, string>(param, SeatDTOViewModel.Id));
                    }
                }
            });
            // The dish-waiter setting chooses between the relate-waiter window, with OperType 2
            // and no order id, and the order view directly; in either case the eating menu is
            // hidden afterwards.
            OrderClickCommand = new RelayCommand(() =>
            {
                if (!FunctionEnabled)
                    return;
                if (ConfigManager.Instance.Config.EnableDishWaiterRelation.Value)
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowRelateWaiterMessage")
                    {
                        MessageData =
                        {
                            SeatModel = SeatDTOViewModel,
                            Name = EatingName,
                            OperType = 2,
                            OrdId = null
                        }
                    });
                }
                else
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowOrderViewMessage")
                    {
                        MessageData =
                        {
                            SeatModel = SeatDTOViewModel,
                            Name = EatingName
                        }
                    });
                }
                IsShowEating = false;
            });
            // Without a seat it does nothing. Excute sends the seat id to the clear-seat endpoint
            // and returns success, with the error text in the out parameter.
            ClearDeskCommand = new RelayCommand(() =>
            {
                if (SeatDTOViewModel == null)
                    return;
                string error;
                var dto = new RequestSeatIdDTO()
                {
                    SeatId = SeatDTOViewModel.Id
                };
                bool result = dto.Excute<RequestSeatIdDTO>(dto, out error, UrlPathInfo.Instance.ScreenMainOnClearSeatClick);
                if (result)
                {
                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                    IsShowEatted = false;
                    var _dto = new OperationlogModel();
                    _dto.OperatorId = OperationLogService.GetLoginStuffId();
                    // An empty order id is logged as 0; any other value must be numeric for
                    // int.Parse.
                    _dto.OrderId = string.IsNullOrEmpty(SeatDTOViewModel.OrderId) ? 0 : int.Parse(SeatDTOViewModel.OrderId);
                    _dto.Type = "qt";
                    _dto.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    _dto.ComeFrom = "pc";
                    var room_seat = SeatService.GetRoomAndSeat(dto.SeatId);
                    _dto.Content = string.Format("{0}{1} 清台", room_seat.Item1, room_seat.Item2);
                    _dto.AuthorizerId = 0;
                    OperationLogService.Add(_dto);
                }
                else
                {
                    // The error message is queued on the application dispatcher at Send priority
                    // rather than shown inline.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
                    {
                        HttpBaseHelper.Instance.ShowMessage(error, "提示");
                    }));
                }
            });
            //已就餐区域
            ShowEattedSelectedWindowCommand = new RelayCommand(c =>
            {
                // The menu flag is set even when InitData(object) rejects the parameter, in which
                // case the previously selected seat stays in place.
                InitData(c);
                IsShowEatted = true;
            });
            //正在就餐
            ShowEatingSelectedWindowCommand = new RelayCommand(c =>
            {
                // FunctionEnabled is reset to true first, so a seat from an earlier menu cannot
                // leave it disabled. Example: a seat with goods whose order is four days old gets
                // "取消订单-", FunctionEnabled false and change/combine disabled. This is the only
                // show command that shows its menu only when a seat is present.
                InitData(c);
                FunctionEnabled = true;
                if (SeatDTOViewModel != null)
                {
                    CheckButtonInfo = (SeatDTOViewModel.IsHaveGoods && !SeatDTOViewModel.IsCreatedExceeds3Days) ? "收银结账-" : "取消订单-";
                    FunctionEnabled = !SeatDTOViewModel.IsCreatedExceeds3Days;
                    IsChangeSeatEnabled = SeatDTOViewModel.IsCreatedExceeds3Days ? false : IsChangeSeatEnabled;
                    IsShowEating = true;
                }
            });
            //待排队
            ShowWaitingSelectedWindowCommand = new RelayCommand(c =>
            {
                // Waiting area: loads the seat and shows its menu with no further checks.
                InitData(c);
                IsShowWaiting = true;
            });
            //待清理
            ShowWaittedSelectedWindowCommand = new RelayCommand(c =>
            {
                // Waitted area: loads the seat and shows its menu with no further checks.
                InitData(c);
                IsShowWaitted = true;
            });
            // The whole command runs under the shared lock. The parameter must be non-null when
            // the seat is not combined, since ToString is called on it.
            ShowDeskWindowCommand = new RelayCommand(x =>
            {
                if (!FunctionEnabled)
                    return;
                lock (_obj)
                {
                    // When the button reads "取消并台", the parameter is ignored: after a Yes
                    // confirmation the cancel-combine request is sent, and on success the seat
                    // refresh and a "qxbt" log with order id 0 follow.
                    if (CombineText == "取消并台")
                    {
                        if (this.messageBoxService.Show(SeatDTOViewModel.No + "确认取消并台？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                            return;
                        var dto = new RequestCancelCombineDeskDTO()
                        {
                            Seat_Id = SeatDTOViewModel.Id
                        };
                        string error;
                        var isSuccess = dto.Excute<RequestCancelCombineDeskDTO>(dto, out error, UrlPathInfo.Instance.ScreenMainOnCancelCombineClick);
                        if (!isSuccess)
                        {
                            HttpBaseHelper.Instance.ShowMessage(error, "提示");
                        }
                        else
                        {
                            IsShowEating = false;
                            _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
                            var _dto = new OperationlogModel();
                            _dto.OperatorId = OperationLogService.GetLoginStuffId();
                            _dto.OrderId = 0;
                            _dto.Type = "qxbt";
                            _dto.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                            _dto.ComeFrom = "pc";
                            var room_seat = SeatService.GetRoomAndSeat(dto.Seat_Id);
                            _dto.Content = string.Format("{0}{1}取消了并台", room_seat.Item1, room_seat.Item2);
                            _dto.AuthorizerId = 0;
                            OperationLogService.Add(_dto);
                        }
                        return;
                    }
                    // "ChangeDesk" sends the seat model and "CombineDesk" sends only the seat id;
                    // any other value publishes nothing but still hides the eating menu.
                    if (x.ToString().Equals("ChangeDesk"))
                    {
                        this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowChangeDesks2HallView") { MessageData = { SeatModel = SeatDTOViewModel, Name = EatingName } });
                    }
                    else if (x.ToString().Equals("CombineDesk"))
                    {
                        this._eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowCombineDesks2HallView") { MessageData = { SeatId = SeatDTOViewModel.Id, Name = EatingName } });
                    }
                    IsShowEating = false;
                }
            });
            //预结算
            PreCheckOutCommand =
                new RelayCommand(() =>
                {
                    // The CanExecute below returns !IsOperating, so while a pre-checkout is in
                    // progress the command is disabled as well as gated by FunctionEnabled.
                    if (!FunctionEnabled)
                        return;
                    this.IsOperating = true;
                    // Observable.Start runs the lambda on a background scheduler, which only
                    // queues the real work onto Dispatcher, so the weight lookup and window
                    // creation run through that dispatcher.
                    Observable.Start(() =>
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            WeightConfirm = new WeightConfirmViewModel(this._eventAggregator)
                            {
                                WindowUri = new Uri("QUADETRA.Modules.HallModule;component/View/Checkout/WeightConfirm.xaml", UriKind.RelativeOrAbsolute)
                            };
                            // When the weight confirmation raises EventRefresh, the pre-settlement
                            // print continues from there.
                            WeightConfirm.EventRefresh += () =>
                            {
                                PreCheckout();
                            };
                            List<WeightModel> resultWeights = new List<WeightModel>();
                            resultWeights = CheckoutService.GetWeightGoodsByApi(SeatDTOViewModel.OrderId);
                            // If the order has weighed goods, the confirmation window opens and
                            // IsOperating is cleared here; otherwise PreCheckout runs at once and
                            // clears it through CloseCommand.
                            if (resultWeights.Any())
                            {
                                WeightConfirm.IsShowing = false;
                                WeightConfirm.InitData(SeatDTOViewModel.OrderId, false, resultWeights);
                                WeightConfirm.IsShowModel = true;
                                this.IsOperating = false;
                            }
                            else
                            {
                                PreCheckout();
                            }
                        }));
                    });
                }, () => { return !IsOperating; });
        }

        /// <summary>
        /// Loads the seat's history goods, merges duplicate lines and publishes them for the
        /// give/cancel window; it returns early if no history has ever loaded.
        /// </summary>
        private void ShowFoodGiveOrCancelWindow()
        {
            LoadHistoryOrderInfo(SeatDTOViewModel);
            if (CurrentGoods == null)
                return;
            SortableObservableCollection<HistoryGoodDTOViewModel> allowGiveGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
            {
                // The null or "0" to "1" normalization changes the CurrentGoods items themselves,
                // not only the copies.
                x.CurrentNumber = (x.CurrentNumber == null || x.CurrentNumber == "0") ? "1" : x.CurrentNumber;
                // Lines merge only when all eight fields match, including Id. Example: two
                // matching lines with Number "2" and "3" become one row with Number "5". Summing
                // changes the copy in allowGiveGoods, not the source item.
                var musatt = allowGiveGoods.FirstOrDefault(
                    s =>
                        s.GoodId == x.GoodId && s.KindId == x.KindId && s.Price == x.Price &&
                        s.IsGive == x.IsGive && s.IsHuaCai == x.IsHuaCai && s.Mark == x.Mark &&
                        s.IsNotHistory == x.IsNotHistory && s.Id == x.Id);
                if (musatt != null)
                {
                    musatt.Number = (StringEx.StringToInt(musatt.Number) + StringEx.StringToInt(x.Number)).ToString();
                }
                else
                {
                    allowGiveGoods.Add(new HistoryGoodDTOViewModel
                    {
                        Action = x.Action,
                        AlterPrice = x.AlterPrice,
                        Chooses = x.Chooses,
                        CurrentCancelNumber = x.CurrentCancelNumber,
                        CurrentNumber = (x.CurrentNumber == null || x.CurrentNumber == "0") ? "1" : x.CurrentNumber,
                        GoodId = x.GoodId,
                        Goods_type = x.Goods_type,
                        GoodSn = x.GoodSn,
                        Huacai_State = x.Huacai_State,
                        Icon = x.Icon,
                        Id = x.Id,
                        IsCancelGive = x.IsCancelGive,
                        IsGive = x.IsGive,
                        IsHuaCai = x.IsHuaCai,
                        IsModify = x.IsModify,
                        IsNotHistory = x.IsNotHistory,
                        JoinStore = x.JoinStore,
                        KindId = x.KindId,
                        Mark = x.Mark,
                        Name = x.Name,
                        Number = x.Number,
                        Price = x.Price,
                        RetailNumber = x.RetailNumber,
                        Status = x.Status,
                        Unit = x.Unit,
                        ViewTag = x.ViewTag,
                        Weight = x.Weight
                    });
                }
            });

            // The desk window is closed before the give/cancel window is requested.
            IsShowDeskWindow = false;
            PublishShowWindowMessage("FoodGiveOrCancelWindow", allowGiveGoods);
        }

        private void PublishShowWindowMessage<T>(string viewName, T dataSource)
        {
            // The message key is fixed as "ShowGiveCancelWin", and Source "HallOrderViewModel"
            // tells the receiver where the request came from.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowGiveCancelWin")
            {
                MessageData =
                {
                    ItemSource = dataSource,
                    SeatDTOViewModel = SeatDTOViewModel,
                    DeskName = SeatDTOViewModel.No,
                    OrderId = SeatDTOViewModel == null ? "" : SeatDTOViewModel.OrderId,
                    Source = "HallOrderViewModel",
                    SeatId = SeatDTOViewModel == null ? "0" : SeatDTOViewModel.Id
                },
            });
        }

        private void LoadHistoryOrderInfo(SeatModel seatmodel)
        {
            #region 历史数据
            var resHistory = new RespondGetHistoryGoodDTO();
            var reqHistory = new RequestGetHistoryGoodDTO()
            {
                OrderId = seatmodel.OrderId
            };
            bool success;
            string error;
            // Excute sends the request to the history-goods endpoint and maps the response into
            // the view model type; success and error come back through the out parameters.
            RespondGetHistoryGoodDTOViewModel = ExcuteExtenssion.Excute<RequestGetHistoryGoodDTO, RespondGetHistoryGoodDTO, RespondGetHistoryGoodDTOViewModel>
                (reqHistory,
                    reqHistory,
                    resHistory,
                    UrlPathInfo.Instance.ScreenOrdergetHistoryGood,
                    out success,
                    out error);
            // On failure only the error is shown, and CurrentGoods keeps whatever the last
            // successful load put there.
            if (!success)
            {
                HttpBaseHelper.Instance.ShowMessage(error, "提示");
            }
            else
            {
                int _sortIndex = 0;
                // Numbers the goods in server order (0, 1, 2, …) and derives IsGive and AlterPrice
                // from Icon being exactly "give" or "change".
                RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(X =>
                {
                    X.Index = _sortIndex++;
                    X.IsGive = X.Icon == "give";
                    X.AlterPrice = X.Icon == "change";
                });

                if (CurrentGoods == null)
                {
                    CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
                }
                if (CurrentGoods != null)
                {
                    List<HistoryGoodDTOViewModel> oldNotHistoryGoods = CurrentGoods.ToList().FindAll(X => X.IsNotHistory == true);
                    RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(X =>
                    {
                        // Only goods with chosen components get ChooseGoodsDetail rows; other
                        // goods skip straight to the JoinStore lookup.
                        if (X.Chooses != null && X.Chooses.Count > 0)
                        {
                            string reqOldSet = string.Format("goods_id={0}", X.GoodId);
                            ChooseableFoodSet OldSet = null;
                            HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail,
                                reqOldSet,
                                t => { });
                            if (X.ChooseGoodsDetail == null)
                                X.ChooseGoodsDetail = new System.Collections.ObjectModel.ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                            // With a known set definition, remarks are filled from Mark and each
                            // choice is matched against the items of the non-fixed groups by
                            // detail id.
                            if (OldSet != null)
                            {
                                OldSet.FillRemarks(X.Mark);
                                var otherFoods = OldSet.Children.Where(p => !p.IsFixed)
                                    .SelectMany(p => p.Children)
                                    .ToList();
                                foreach (var choose in X.Chooses)
                                {
                                    var oldDetail = otherFoods.Find(b => b.Id == choose.DetailInfo.Id);
                                    // CountInfo.Count must be an integer string, or int.Parse
                                    // throws and stops the whole load.
                                    int chooseCount = int.Parse(choose.CountInfo.Count);

                                    int setCount = 1;
                                    if (oldDetail != null)
                                    {
                                        setCount = oldDetail.SetCount;
                                        oldDetail.Count = chooseCount;
                                        // In a group with exactly one available slot, the matched
                                        // item is marked checked.
                                        if (oldDetail.Parent.AvaliableCount == 1)
                                        {
                                            oldDetail.IsChecked = true;
                                        }
                                    }
                                    // Example: chosen count "2" with an item SetCount of 3 gives
                                    // Count 6 and InitCount 2. A SetCount of 0 or less falls back
                                    // to the plain chosen count.
                                    X.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel()
                                    {
                                        Name = choose.DetailInfo.Name,
                                        Count = setCount > 0 ? chooseCount * setCount : chooseCount,
                                        Unit = choose.DetailInfo.Unit,
                                        InitCount = chooseCount
                                    });
                                }
                                X.ViewTag.FoodSet = OldSet;
                                // The set count comes from the line's Number, which must be
                                // numeric.
                                X.ViewTag.SetCount = int.Parse(X.Number);
                            }
                            else
                            {
                                // Without a set definition, each choice keeps its own count with
                                // no multiplier.
                                foreach (var choose in X.Chooses)
                                {
                                    var chooseCount = int.Parse(choose.CountInfo.Count);
                                    X.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel()
                                    {
                                        Name = choose.DetailInfo.Name,
                                        Count = chooseCount,
                                        Unit = choose.DetailInfo.Unit,
                                        InitCount = chooseCount
                                    });
                                }
                            }
                        }

                        #region 判断超出房间点菜线
                        // The goods cache is filled lazily, once, and kept across loads; it is
                        // re-fetched only if it is still null or empty.
                        if (_totalFoodList == null || !_totalFoodList.Any())
                        {
                            GoodsDataService.CacheAllGoods(ref _totalFoodList, true, false);
                        }
                        if (_totalFoodList != null)
                        {
                            int gId = 0;
                            // A non-numeric GoodId leaves gId at 0, so the lookup then searches
                            // for catalogue id 0.
                            int.TryParse(X.GoodId, out gId);
                            GoodsModel gs = _totalFoodList.FirstOrDefault(p => p.Id == gId);
                            if (gs != null)
                            {
                                X.JoinStore = gs.JoinStore;
                            }
                        }
                        #endregion
                    });

                    // The processed goods replace CurrentGoods completely, so rows from earlier
                    // loads are dropped.
                    CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(RespondGetHistoryGoodDTOViewModel.Goods);
                    
                }
            }
            #endregion
        }

        private void PreCheckout()
        {
            // Closing first hides the menus and clears IsOperating before the print request
            // starts.
            this.CloseCommand.Execute(null);

            // The print request runs in the background. IsPrintPreQR is sent as 1 or 0 from the
            // configuration flag. Success publishes InvokePrintEvent, and failure shows the error
            // text.
            Observable.Start(() =>
            {
                //打印预结算小票
                var reqPrint = new RequestCPrintersManagerCallPrintDTO()
                {
                    Action = "pre_order_check",
                    SeatId = SeatDTOViewModel.Id,
                    OrderId = SeatDTOViewModel.OrderId,
                    IsPrintPreQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR.Value?1:0
                };
                string errorMessage = "";
                if (reqPrint.Excute<RequestCPrintersManagerCallPrintDTO>(reqPrint, out errorMessage, UrlPathInfo.Instance.CPrintersManagerCallPrint))
                {
                    this._eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage(errorMessage, "提示");
                }
            }).Subscribe(prop =>
            {
                // The onNext handler fires once the action finishes, on both the success and
                // failure branches, so seat refreshing is re-allowed either way.
                this._eventAggregator.GetEvent<AllowRefreshSeatEvent>().Publish(true);
            });
        }
        #endregion

        #region 文件夹更改

        /// <summary>
        /// 初始化Uri
        /// </summary>
        private void InitUri()
        {
            // Each URI uses the WPF "assembly;component/path" form, which points into the
            // HallModule assembly resources.
            WindowUriWaiting = new Uri("QUADETRA.Modules.HallModule;component/View/CommandWindow/WaitingCommandWindow.xaml", UriKind.RelativeOrAbsolute);
            WindowUriWaitted = new Uri("QUADETRA.Modules.HallModule;component/View/CommandWindow/WaittedCommandWindow.xaml", UriKind.RelativeOrAbsolute);
            WindowUriEating = new Uri("QUADETRA.Modules.HallModule;component/View/CommandWindow/EatingCommandWindow.xaml", UriKind.RelativeOrAbsolute);
            WindowUriEatted = new Uri("QUADETRA.Modules.HallModule;component/View/CommandWindow/EattedCommandWindow.xaml", UriKind.RelativeOrAbsolute);
            WindowUrichangeDesk = new Uri("QUADETRA.Modules.HallModule;component/View/ChangeDeskView.xaml", UriKind.RelativeOrAbsolute);
        }
        #endregion

        #region 新函数区
       

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData(object obj)
        {
            // The parameter must be a Tuple<string, SeatModel>. Null or any other type is logged
            // and ignored; a null seat returns silently. In both cases the previous seat and texts
            // stay in place.
            Tuple<string, SeatModel> info = obj as Tuple<string, SeatModel>;
            if (info == null)
            {
                SysLogsManager.Instance.AddError("InitData 参数为null", "");
                return;
            }
            if (info.Item2 == null)
                return;
            //表头信息
            SeatDTOViewModel = info.Item2;
            // Only the exact string "0" counts as not combined here; null, empty or any id takes
            // the combined branch, with change disabled and the button reading "取消并台".
            if (SeatDTOViewModel.CombineId == "0")
            {
                this.IsChangeSeatEnabled = true;
                this.CombineText = "并台";
            }
            else
            {
                this.IsChangeSeatEnabled = false;
                this.CombineText = "取消并台";
            }
            // Example: prefix "Hall" and seat No "A3" give EatingName "HallA3" and EatingCount
            // "A3".
            EatingName = info.Item1 + SeatDTOViewModel.No;
            EatingCount = SeatDTOViewModel.No;
            EatingPersonCount = SeatDTOViewModel.CurrentNumber;
            EatingPrice = SeatDTOViewModel.TotalPrice;
        }
        #endregion
    }
    
}
