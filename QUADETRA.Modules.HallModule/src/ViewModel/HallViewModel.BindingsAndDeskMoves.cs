/*
 * Backs a hall (dining room) screen: bindable properties, loading and filtering of seats, and desk
 * combine, desk change and goods-move requests. SearchSeats loads one page of seats for
 * CurrentRoom, SetDeskFlag filters that page by the current selection mode (_optype), and
 * SetSeatChecked marks the desks already picked in _listDeskInfo. SendCombineData and
 * SendChangeData post to the server, write operation log records, and store the serialized request
 * so the Evt_Refresh methods can post the same payload again. The CurrentRoomSeats setter mirrors
 * its list into the static _allRoomSeats, which the static HasCombineOrderExceeds3Days reads. The
 * static _isCombining flag is cleared by SendCombineData.
 */
using ClientService = LorveZo.WpfClient.Transport.ClientService;
namespace WpfClient.Modules.HallModule.ViewModel
{
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using WpfClient.Modules.CommonWindow.ViewModel;
    using WpfClient.Modules.HallModule.DataService;
    using WpfClient.Modules.HallModule.Model;
    using LorveZo.DataTransportObject;
    using LorveZo.DataTransportObject.GoodsModel;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.Hall.Order;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool;
    using LorveZo.Tool.Common;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.WpfClient.Transport.ClientService;

    public partial class HallViewModel : ScViewModelBase
    {
        //操作锁
        private static readonly object SyncObj = new object();

        /// <summary>
        ///     正在合台
        /// </summary>
        private static bool _isCombining;

        public List<DeskCombined> ListCombined { get; set; }

        public RespondHallSeatDTO RespondHallSeatDTOViewModel
        {
            get { return _respondHallSeatDTOViewModel; }
            set
            {
                _respondHallSeatDTOViewModel = value;
                RaisePropertyChangedEvent("RespondHallSeatDTOViewModel");
            }
        }
        public ICommand RoomChangedCommand { get; private set; }
        public ICommand StatusChangedCommand { get; private set; }
        public ICommand PageChangedCommand { get; private set; }
        public ICommand CloseRoomTypeCommand { get; private set; }
        public ICommand SearchSeatCommand { get; private set; }

        public List<SeatModel> CurrentRoomSeats
        {
            get { return this._currentRoomSeats; }
            set
            {
                // The same List instance goes into the static _allRoomSeats. In-place removals in
                // SetDeskFlag therefore show up there too, and reassigning this property keeps
                // both in step.
                this._currentRoomSeats = value;
                _allRoomSeats = this._currentRoomSeats;
                RaisePropertyChangedEvent("CurrentRoomSeats");
            }
        }

        /// <summary>
        /// 是否有台桌存在，是并台并且订单超过3天
        /// </summary>
        /// <param name="combineId">并台ID</param>
        /// <returns>是否有台桌存在，是并台并且订单超过3天</returns>
        public static bool HasCombineOrderExceeds3Days(string combineId)
        {
            // _allRoomSeats stays null until CurrentRoomSeats is first assigned, so before any
            // seats load the answer is false.
            if (_allRoomSeats == null)
            {
                return false;
            }
            // Only seats on the currently loaded page are checked. One seat with the same combine
            // id and the over-three-days flag is enough to return true.
            return _allRoomSeats.Any(it => it.CombineId == combineId && it.IsCreatedExceeds3Days);
        }

        public Visibility ShowSelectButton
        {
            get { return _showSelectButton; }
            set
            {
                _showSelectButton = value;
                RaisePropertyChangedEvent("ShowSelectButton");
                // ShowHallButton always takes the opposite of ShowSelectButton. Any value other
                // than Visible, including Hidden, makes the hall button Visible.
                ShowHallButton = ShowSelectButton == Visibility.Visible
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public Visibility ShowHallButton
        {
            get { return _showHallButton; }
            set
            {
                _showHallButton = value;
                RaisePropertyChangedEvent("ShowHallButton");
            }
        }
        public bool ShowOrderView
        {
            get { return _showOrderView; }
            set
            {
                _showOrderView = value;
                RaisePropertyChangedEvent("ShowOrderView");
            }
        }
        public Visibility ShowRoomType
        {
            get { return _showRoomType; }
            set
            {
                // Unlike most setters here, this one raises a notification only when the value
                // actually changes.
                if (_showRoomType != value)
                {
                    _showRoomType = value;
                    RaisePropertyChangedEvent("ShowRoomType");
                }
            }
        }

        public Visibility ShowDeskType
        {
            get { return _showDeskType; }
            set
            {
                // Same change-only notification as ShowRoomType.
                if (_showDeskType != value)
                {
                    _showDeskType = value;
                    RaisePropertyChangedEvent("ShowDeskType");
                }
            }
        }


        public object SelectedModels
        {
            get { return _selectedModels; }
            set
            {
                _selectedModels = value;
                RaisePropertyChangedEvent("SelectedModels");
            }
        }

        public RoomModel CurrentRoom
        {
            get { return _currentRoom; }
            set
            {
                _currentRoom = value;
                RaisePropertyChangedEvent("CurrentRoom");
            }
        }

        public string DeskSelectedMode
        {
            get { return _deskSelectedMode; }
            set
            {
                _deskSelectedMode = value;
                RaisePropertyChangedEvent("DeskSelectedMode");
            }
        }

        public int HallPageSize
        {
            // Backs _pageSize, which SearchSeats uses both as the page length and as the
            // multiplier for the skip offset.
            get { return _pageSize; }
            set
            {
                _pageSize = value;
                RaisePropertyChangedEvent("HallPageSize");
            }
        }
        /// <summary>
        /// Filled from SeatNumberModel.TotalAll in UpdateSeatsStatusQty.
        /// </summary>
        public int PageTotalCount
        {
            get { return _pageTotalCount; }
            set
            {
                _pageTotalCount = value;
                RaisePropertyChangedEvent("PageTotalCount");
            }
        }
        public List<RoomModel> RoomList
        {
            get { return _roomList; }
            set
            {
                _roomList = value;
                RaisePropertyChangedEvent("RoomList");
            }
        }


        public string DeskName
        {
            get { return _deskname; }
            set { SetProperty(ref _deskname, value, "DeskName"); }
        }

        public bool IsShowChangDesk
        {
            get { return _isShowchangdesk; }
            set
            {
                SetProperty(ref _isShowchangdesk, value, "IsShowChangDesk");
            }
        }

        public ICommand SelectedDeskCommand { get; set; }

        public ICommand ChangeDeskCommand { get; set; }
        public ICommand ShowNormalDesksCommand { get; set; }

        public ICommand SelectionChangedCommand { get; set; }

        public ICommand ShowAllRoomsCommand { get; set; }

        public ICommand ShowNormalRoomsCommand { get; set; }
        public ICommand LinkToRoomCommand { get; set; }

        public ShowCommandWindowViewModel ShowCommandWindowViewModel
        {
            get { return _showCommandWindowViewModel; }
            set
            {
                _showCommandWindowViewModel = value;
                RaisePropertyChangedEvent("ShowCommandWindowViewModel");
            }
        }

        public CreatOrderViewModel CreatOrderViewModel
        {
            get { return _creatOrderViewModel; }
            set { SetProperty(ref _creatOrderViewModel, value, "CreatOrderViewModel"); }
        }

        public RelateWaiterViewModel RelateWaiterViewModel
        {
            get { return _relateWaiterViewModel; }
            set
            {
                SetProperty(ref _relateWaiterViewModel, value, "RelateWaiterViewModel");
            }
        }

        /// <summary>
        /// 台桌数量统计相关实体验证类
        /// </summary>
        public SeatNumberModel SeatNumberModel
        {
            get { return _seatNumberModel; }
            set
            {
                SetProperty(ref _seatNumberModel, value, "SeatNumberModel");
            }
        }

        public UserLoginViewModel UserLoginViewModel
        {
            get { return _userLoginViewModel; }
            set
            {
                SetProperty(ref _userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        /// <summary>
        /// Switches to the seat's room when the seat belongs to a room other than the current one,
        /// then refreshes the seats.
        /// </summary>
        private void GetRoomBySeatInfo(SeatModel seat) 
        {
            int roomId;
            // If RoomId is not a number, TryParse leaves roomId at 0 and the roomId > 0 test stops
            // the switch. Nothing happens either when no room is selected yet.
            int.TryParse(seat.RoomId, out roomId);
            if (CurrentRoom != null && CurrentRoom.Id != roomId && roomId > 0)
            {
                // If RoomList has no room with this id, CurrentRoom becomes null, and RefreshSeats
                // is still called.
                CurrentRoom = RoomList.FirstOrDefault(p => p.Id == roomId);
                if (CurrentRoom != null)
                {
                    CurrentRoom.IsChecked = true;
                }

                RefreshSeats();
            }
        }

        /// <summary>
        ///     呼叫台桌或是搜索台桌
        /// </summary>
        private void SearchSeats(int pageIndex = 1)
        {
            if (CurrentRoom == null) return; //必须首先选择了房间
            // pageIndex starts at 1, so the skip offset is (pageIndex - 1) * HallPageSize. For
            // example, page 3 with a page size of 20 skips 40 seats and takes 20. DeskStatus
            // limits the result by status. Assigning through the property also updates
            // _allRoomSeats.
            CurrentRoomSeats = _hallService.GetAllSeats(CurrentRoom.Id, (pageIndex - 1) * HallPageSize, HallPageSize, DeskStatus);
            // The raw page is filtered for the current selection mode only after it has been
            // assigned.
            SetDeskFlag();
        }

        /// <summary>
        /// Posts the combine payload last stored by SendCombineData again. It does not build a new
        /// request.
        /// </summary>
        private void Evt_RefreshCombineDesk()
        {
            JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCombineClick, _strCombineDeskParam);
            string msg = jObject["msg"].ToString();
            string result = jObject["result"].ToString();
            // The JSON boolean is compared as its string form. A true token prints as "True", so
            // any other result goes to the message box.
            if (result == "True")
            {
                ShowNormalDesksCommand.Execute(null);
            }
            else
            {
                ClientService.HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }

        }

        /// <summary>
        ///     发送台桌信息
        /// </summary>
        private IObservable<RespondCommonDTO> AsyncSendCombineData(RequestCombineDeskDTO requestCombineDeskDTO)
        {
            // Observable.Start runs SendCombineData on a background scheduler and emits its single
            // result to subscribers.
            return Observable.Start(() => SendCombineData(requestCombineDeskDTO));
        }
        /// <summary>
        ///     发送台桌信息
        /// </summary>
        private RespondCommonDTO SendCombineData(RequestCombineDeskDTO requestCombineDeskDTO)
        {
            RespondCommonDTO respondCommonDTO = new RespondCommonDTO {Data = string.Empty};
            // Stamps cashier and operating waiter ids before serializing. The serialized string is
            // kept in _strCombineDeskParam for Evt_RefreshCombineDesk.
            requestCombineDeskDTO.CashierId = SystemValue.MasterId;
            requestCombineDeskDTO.StuffId = GetOperateWaiterId().ToString();
            _strCombineDeskParam = SingleJsonConvertHelper.Instance.ConvertToString(requestCombineDeskDTO);
            JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCombineClick, _strCombineDeskParam);
            string msg = jObject["msg"].ToString();
            // The direct bool cast requires "result" to be a JSON boolean here, unlike the string
            // comparison used in the refresh methods.
            if ((bool)jObject["result"] == false)
            {
                // When the message contains the no-permission text, "data" holds a string
                // dictionary. Its "alias" goes back in Data3 and the message in Data2, so the
                // caller handles the permission case instead of a message box.
                if (msg.Contains("没有权限"))
                {
                    var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(jObject["data"].ToString());
                    // A null dictionary returns the initial DTO, whose Data is empty and whose
                    // Data2 and Data3 are unset.
                    if(dic == null)
                    {
                        ClientService.HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                        return respondCommonDTO;
                    }
                    respondCommonDTO.Data2 = msg;
                    respondCommonDTO.Data3 = dic["alias"];
                    _isCombining = false;
                    return respondCommonDTO;
                }
                // Other failures only show the server message and then continue to the log step
                // below.
                ClientService.HttpBaseHelper.Instance.ShowMessage(msg, "");
            }
            //加日志
            OperationlogModel lg = new OperationlogModel();
            lg.OperatorId = OperationLogService.GetLoginStuffId();
            // Combining is logged with order id 0 because the log entry concerns desks, not one
            // order.
            lg.OrderId = 0;
            lg.Type = "bt"; //并台
            lg.Created = DatetimeHelper.ConvertDateTimeInt(System.DateTime.Now);
            lg.ComeFrom = "pc";

            StringBuilder sbDesks = new StringBuilder();
            // Each picked desk adds room name, seat number and "、", and "并台" is appended last. For
            // example, seats 1 and 2 in room A give "A1、A2、并台".
            _listDeskInfo.ForEach(it => sbDesks.AppendFormat("{0}{1}、", it.RoomName, it.SeatNo));
            sbDesks.Append("并台");
            lg.Content = sbDesks.ToString();
            lg.AuthorizerId = 0;

            OperationLogService.Add(lg);

            // A fresh DTO without Data2 or Data3 tells the caller this was not the permission
            // case.
            _isCombining = false;
            return new RespondCommonDTO();
        }

        /// <summary>
        /// Returns 0 when no waiter relation is set or when it is not an OrderWaiterRelation.
        /// Otherwise it looks up the employee id for the relation's worker number.
        /// </summary>
        private int GetOperateWaiterId()
        {
            if (SystemValue.CurOrderWaiterRelation == null) return 0;
            var o = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
            if (o == null) return 0;
            return EmployeeService.GetEmployeeId(o.WorkerNum);
        }

        /// <summary>
        ///     发送改台信息
        /// </summary>
        private IObservable<RespondCommonDTO> AsyncSendChangeData(RequestChangeDeskDTO requestChangeDeskDTO)
        {
            // Runs SendChangeData on a background scheduler and emits its result once.
            return Observable.Start(() => SendChangeData(requestChangeDeskDTO));
        }

        /// <summary>
        /// Posts the change payload stored by SendChangeData again. On success it refreshes the
        /// desk list, clears the chosen target seat and publishes a print request.
        /// </summary>
        private void Evt_RefreshChangeDesk()
        {
            JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnSwitchSeatClick, _strChangeDeskParam);
            string msg = jObject["msg"].ToString();
            string result = jObject["result"].ToString();
            if (result == "True")
            {
                ShowNormalDesksCommand.Execute(null);
                // Resetting to a new SeatModel means the next change or goods move starts with no
                // target seat.
                _changeSeatDTOViewModel = new SeatModel();
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
            else
            {
                ClientService.HttpBaseHelper.Instance.ShowMessage(msg, "提示");
            }
        }

        /// <summary>
        ///     发送台桌信息
        /// </summary>
        private RespondCommonDTO SendChangeData(RequestChangeDeskDTO requestChangeDeskDTO)
        {
            // _optype picks the operation: Change moves the whole order to another desk, and every
            // other mode moves selected goods.
            RespondCommonDTO respondCommonDTO = new RespondCommonDTO();
            //改台内容 开始
            if (_optype == SelSeatEnum.Change)
            {
                // Stored so Evt_RefreshChangeDesk can post the same payload again.
                _strChangeDeskParam = SingleJsonConvertHelper.Instance.ConvertToString(requestChangeDeskDTO);
                JObject jObject = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnSwitchSeatClick, _strChangeDeskParam);
                string msg = jObject["msg"].ToString();
                string result = jObject["result"].ToString();
                if (result != "True")
                {
                    // Unlike the combine path, this needs an exact match on the no-permission
                    // message. Any other failure falls through and returns with Data set to "".
                    if (msg == "没有权限")
                    {
                        // The server's "data" dictionary supplies the alias returned in Data3,
                        // with the message in Data2.
                        var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(jObject["data"].ToString());
                        if(dic == null)
                        {
                            ClientService.HttpBaseHelper.Instance.ShowMessage("权限数据有误", "提示");
                            return respondCommonDTO;
                        }
                        respondCommonDTO.Data2 = msg;
                        respondCommonDTO.Data3 = dic["alias"];
                        return respondCommonDTO;
                    }
                }
                else
                {
                    // After a successful change, the waiter relation record is updated to the new
                    // seat name for this order.
                    RelateWaiterService.RefreshRelationSeatName(_seatModel.OrderId);
                    //加日志
                    OperationlogModel lg = new OperationlogModel();
                    lg.OperatorId = OperationLogService.GetLoginStuffId();
                    // int.Parse requires _seatModel.OrderId to be numeric; a non-numeric id throws
                    // here.
                    lg.OrderId = int.Parse(_seatModel.OrderId);
                    lg.Type = "ht"; //换桌
                    lg.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                    lg.ComeFrom = "pc";
                    
                    // The log text is source room and seat name, " 更换到 ", then target room and
                    // seat name, each looked up from the request's seat ids.
                    lg.Content = SeatService.GetRoomNameBySeatId(int.Parse(requestChangeDeskDTO.FromSeatId))+SeatService.GetSeatName(requestChangeDeskDTO.FromSeatId)+" 更换到 "+SeatService.GetRoomNameBySeatId(int.Parse(requestChangeDeskDTO.ToSeatId))+SeatService.GetSeatName(requestChangeDeskDTO.ToSeatId);
                    lg.AuthorizerId = 0;

                    OperationLogService.Add(lg);
                }
            }
            else
            {
                //菜品转台
                RequestSwitchGoodsDTO requestSwitchGoodsDTO = new RequestSwitchGoodsDTO()
                {
                    FromSeatId = _seatModel.Id,
                    OrderGoodsId = _goodIds,
                    ToSeatId = _changeSeatDTOViewModel.Id,
                    StaffId = EmployeeService.GetStaffId()
                };
                string message;
                // Excute posts the goods-move request to the switch-goods URL. It returns success
                // and gives any failure text through message.
                if (requestSwitchGoodsDTO.Excute(requestSwitchGoodsDTO, out message, UrlPathInfo.Instance.ScreenOrderSwitchGoods))
                {
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    //转台成功提示
                    ClientService.HttpBaseHelper.Instance.ShowMessage("菜品转台成功 ！", "提示");
                    // The staff number comes from the current waiter relation when one is set, and
                    // stays empty otherwise.
                    string staffno = string.Empty;
                    if (SystemValue.CurOrderWaiterRelation != null)
                    {
                        var workerRelate = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                        if (workerRelate != null)
                        {
                            staffno = workerRelate.WorkerNum;
                        }
                    }
                    //保存服务员、购物车、台号关系
                    RelateWaiterService.ChangeDeskRelations(_seatModel, _changeSeatDTOViewModel, _goodIds, staffno);

                    //日志记录
                    SwitchDeskModel[] liModel = JsonConvert.DeserializeObject<SwitchDeskModel[]>(_goodIds);
                    // A null or empty array writes no log entries.
                    if (liModel != null && liModel.Length > 0)
                    {
                        foreach (SwitchDeskModel item in liModel)
                        {
                            OperationlogModel lg = new OperationlogModel();
                            lg.OperatorId = OperationLogService.GetLoginStuffId();
                            lg.OrderId = int.Parse(_seatModel.OrderId);
                            lg.Type = "cpzt"; //菜品转台
                            lg.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                            lg.ComeFrom = "pc";
                            // Room and seat names in the log come from requestChangeDeskDTO, not
                            // from the goods request. This path therefore also needs numeric
                            // FromSeatId and ToSeatId on that DTO.
                            lg.Content = string.Format("菜品转台 {0} 数量{1} 从 {2}{3} 到 {4}{5}", item.GoodName, item.SwitchNumber,
                                SeatService.GetRoomNameBySeatId(int.Parse(requestChangeDeskDTO.FromSeatId)), SeatService.GetSeatName(requestChangeDeskDTO.FromSeatId),
                                SeatService.GetRoomNameBySeatId(int.Parse(requestChangeDeskDTO.ToSeatId)), SeatService.GetSeatName(requestChangeDeskDTO.ToSeatId));
                            lg.AuthorizerId = 0;

                            OperationLogService.Add(lg);
                        }
                    }
                }
                else
                {
                    ClientService.HttpBaseHelper.Instance.ShowMessage(message, "提示");
                }
            }
            // Every path that reaches here returns Data as "" with no Data2 or Data3.
            respondCommonDTO.Data = "";
            return respondCommonDTO;
        }

        /// <summary>
        ///     刷新房间和台桌数量
        /// </summary>
        private void UpdateSeatsStatusQty()
        {
            // Uses _currentRoom directly, so a room must be selected before this is called. The
            // page total is the room's overall seat count.
            SeatNumberModel = _hallService.GetSeatCount(_currentRoom.Id);
            PageTotalCount = SeatNumberModel.TotalAll;
        }

        /// <summary>
        /// 设置台桌标识
        /// </summary>
        private void SetDeskFlag()
        {
            SeatModel seatModel;
            switch (_optype)
            {
                case SelSeatEnum.Pre:
                // Pre and Normal modes keep the loaded page unchanged.
                case SelSeatEnum.Normal: //普通选关台桌应该有正在用餐的台桌
                    break;
                case SelSeatEnum.Food: //菜品转台选桌
                case SelSeatEnum.CopyFoods: //添加菜品选桌
                    //去掉当前选中的台桌
                    seatModel = CurrentRoomSeats.FirstOrDefault(x => x.Id == _seatModel.Id);
                    if (seatModel != null) CurrentRoomSeats.Remove(seatModel);
                    break;
                //并台相关
                case SelSeatEnum.Combine:
                    //去掉有合台或者插台标志的台桌和预约的台桌 
                    //只显示普通选台
                    CurrentRoomSeats = CurrentRoomSeats.Where(s => s.CombineId == "0" && (s.Active != "3" && s.Active != "1")).ToList();
                    break;
                //改台相关
                case SelSeatEnum.Change:
                    // For a desk change, seats with Active "2" are excluded as targets.
                    CurrentRoomSeats = CurrentRoomSeats.Where(s => s.Active != "2").ToList();
                    break;
                case SelSeatEnum.WeiXinPre:
                case SelSeatEnum.Queue:
                    //只显示空闲
                    CurrentRoomSeats.RemoveAll(it => !it.Active.Equals("0"));
                    break;
            }
            // Runs after filtering, so check marks apply only to seats that remain visible.
            SetSeatChecked();
        }

        private void SetSeatChecked()
        {
            // All flags are cleared first, so desks dropped from _listDeskInfo lose their mark.
            CurrentRoomSeats.ForEach(s =>
            {
                s.IsDeskChecked = false;
            });
            // Each picked desk is matched by SeatId against the current page. Picks that are not
            // on this page are skipped, not added.
            foreach (var seat in _listDeskInfo.Select(item => CurrentRoomSeats.FirstOrDefault(s => s.Id == item.SeatId)).Where(seat => seat != null))
            {
                seat.IsDeskChecked = true;
            }
        }


        public Visibility BlackOpacityVisible
        {
            get { return _backOpacityVisible; }
            set { SetProperty(ref _backOpacityVisible, value, "BlackOpacityVisible"); }
        }
    }
}
