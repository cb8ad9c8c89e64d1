/*
 * Wires the hall view model to event-aggregator messages that switch the seat grid between normal
 * ordering and the seat-picking modes: reservation, queue, food transfer, food copy, desk change
 * and combine. Each picking handler sets the shared mode state (_optype, DeskSelectedMode,
 * DeskStatus, DeskName, _listDeskInfo, _isCombiningSeats), publishes view-switch messages and
 * usually triggers AsyncRefreshSeats. Other handlers turn a reservation into orders through
 * synchronous HTTP requests, open the create-order and relate-waiter windows, and refresh seats
 * from timer, local or socket signals. _isAllowRefreshSeats and _isRefreshHall are shared across
 * these handlers to decide when a refresh may run. InitEventAggregator must run before these
 * messages are published, or they go unhandled.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows;

using LorveZo.DataTransportObject.Hall;
using LorveZo.Tool.JsonConvertTool;
using WpfClient.Modules.HallModule.Model;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using WpfClient.Modules.HallModule.DataService;
using System.Windows.Controls;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

using DataTransportObject = LorveZo.DataTransportObject;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallViewModel : ScViewModelBase
    {

        #region EventAggregater订阅
        //对部分事件订阅
        private void InitEventAggregator()
        {

            //快餐预定完成后开单时间订阅
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("GetHallViewSeatId", (s) =>
            {
                // Replies to "GetHallViewSeatId" with the current seat's Id and No as a
                // ReservationWinEvent. Nothing is published when no seat is selected or its Id is
                // empty.
                _isCombiningSeats = false;
                if (_seatModel != null && !string.IsNullOrEmpty(_seatModel.Id))
                {
                    _eventAggregator.GetEvent<ReservationWinEvent>().Publish(Tuple.Create(_seatModel.Id, _seatModel.No));
                }
            }, true);

            // MessageData.Type picks the mode. An unmatched Type skips all three branches, so the
            // previous mode, title and queue id stay, while the shared steps below still run.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowPre2HallView", (a) =>
           {
               _strPreOrderId = string.Empty;
               // Plain reservation allows several seats and defaults the party size to 4 when Num
               // is 0. For example, Num 0 gives _intOperationNum 4 and Num 6 gives 6.
               if ((bool)(a.MessageData.Type == "Pre"))//普通预订
               {
                   _strPreOrderId = "";
                   _intOperationNum = a.MessageData.Num == 0 ? 4 : a.MessageData.Num;  //设置默认人数 
                   _optype = SelSeatEnum.Pre;
                   DeskSelectedMode = "Mutil";
                   DeskName = "预订选桌";
                   _queueId = "";
               }
               else if ((bool)(a.MessageData.Type == "WeiXinPre"))//预订开单
               {
                   // Reservation opening keeps the incoming PreOrderId and allows only one seat,
                   // with the same default of 4.
                   _strPreOrderId = a.MessageData.PreOrderId;
                   _intOperationNum = a.MessageData.Num == 0 ? 4 : a.MessageData.Num;
                   _optype = SelSeatEnum.WeiXinPre;
                   DeskSelectedMode = "Single";
                   DeskName = "预订开单选桌";
                   _queueId = "";
               }
               else if ((bool)(a.MessageData.Type == "queue"))
               {
                   // Unlike the reservation branches, queue mode takes Num as given, even 0, and
                   // stores the queue item id for later use.
                   _intOperationNum = a.MessageData.Num;
                   DeskName = "排队选桌";
                   _queueId = a.MessageData.ItemId;
                   _optype = SelSeatEnum.Queue;
                   DeskSelectedMode = "Single";
               }
               // "-1" shows seats of every status in this mode.
               DeskStatus = "-1"; //表示所有状态的餐桌都显示
               ShowSelectButton = Visibility.Visible;
               IsShowChangDesk = true;//用作控制转台按钮，合台按钮的。
               _isCombiningSeats = false;
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowBK") { MessageData = { DeskName = DeskName } });
               // A new list replaces the old one, so earlier selections are dropped before the
               // preselected seats are rebuilt.
               _listDeskInfo = new List<DeskInfo>();
               string str = (string)a.MessageData.SeatId;//已选择餐桌
               // SeatId is a comma-separated id list, and empty or "0" means none. Ids not found
               // in _currentRoomSeats are skipped, and each entry is tagged with CurrentRoom's
               // name. For example, "3,,7" with only seat 3 in this room yields one DeskInfo.
               if (!string.IsNullOrEmpty(str) && str != "0")
               {
                   string[] checkedSeats = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                   foreach (var chs in checkedSeats
                       .Select(id => _currentRoomSeats.FirstOrDefault(s => s.Id == id))
                       .Where(checkedSeat => checkedSeat != null))
                   {
                       _listDeskInfo.Add(new DeskInfo() { RoomName = CurrentRoom.Name, SeatId = chs.Id, SeatNo = chs.No, CombineId = chs.CombineId });
                   }
               }
               // The seats view is shown first, then refreshing is allowed so AsyncRefreshSeats
               // can fill it.
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowHallSeatsView"));
               _isAllowRefreshSeats = true;
               AsyncRefreshSeats();
           }, true);

            // Food transfer keeps the source seat and the goods ids in _seatModel and _goodIds for
            // the later move. It allows a single target seat, filtered by DeskStatus "2".
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowChangeFood2HallView", (a) =>
           {
               ShowSelectButton = Visibility.Visible;
               _optype = SelSeatEnum.Food;
               DeskSelectedMode = "Single";
               DeskStatus = "2";
               DeskName = a.MessageData.Name + " 菜品转台";
               _seatModel = a.MessageData.SeatModel;
               _goodIds = a.MessageData.GoodIds;
               IsShowChangDesk = true;//用作控制转台按钮，合台按钮的。
               _isCombiningSeats = false;
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowBK") { MessageData = { DeskName = DeskName } });
               // Clears the existing list in place rather than replacing it, so this needs
               // _listDeskInfo to be non-null already.
               _listDeskInfo.Clear();
               // ShowMainView is published before ShowHallSeatsView so the seats view ends up
               // shown inside the main view.
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMainView"));
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowHallSeatsView"));
               _isAllowRefreshSeats = true;
               AsyncRefreshSeats();
           }, true);

            // Same steps as food transfer, but with multi-select and the CopyFoods type, so one
            // source's goods can go to several seats.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowCopyFood2HallView", (a) =>
           {
               //选菜复制到转台菜
               ShowSelectButton = Visibility.Visible;
               _optype = SelSeatEnum.CopyFoods;
               DeskSelectedMode = "Mutil";
               DeskStatus = "2";
               DeskName = " 多桌批量点餐";
               _seatModel = a.MessageData.SeatModel;
               _goodIds = a.MessageData.GoodIds;
               IsShowChangDesk = true;//用作控制转台按钮，合台按钮的。
               _isCombiningSeats = false;
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowBK") { MessageData = { DeskName = DeskName } });
               _listDeskInfo.Clear();
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMainView"));
               _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowHallSeatsView"));
               _isAllowRefreshSeats = true;
               AsyncRefreshSeats();
           }, true);

            // Desk change neither publishes the view-switch messages nor sets
            // _isAllowRefreshSeats. It records the current room name in _changeRoomName before
            // refreshing with DeskStatus "0".
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowChangeDesks2HallView", (a) =>
             {
                 //收银员选择转台功能
                 ShowSelectButton = Visibility.Visible;
                 _optype = SelSeatEnum.Change;
                 DeskSelectedMode = "Single";
                 DeskName = a.MessageData.Name + " 更改桌位";
                 _seatModel = a.MessageData.SeatModel;
                 _listDeskInfo = new List<DeskInfo>();
                 IsShowChangDesk = true;//用作控制转台按钮，合台按钮的。
                 _isCombiningSeats = false;
                 _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowBK") { MessageData = { DeskName = DeskName } });
                 _changeRoomName = CurrentRoom.Name;
                 DeskStatus = "0";
                 AsyncRefreshSeats();
             }, true);

            // Combine only sets the mode and _isCombiningSeats. Loading seats is left to
            // GetCombineInitData with the incoming SeatId, and no refresh happens here.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowCombineDesks2HallView", (a) =>
             {
                 //收银员选择并台功能
                 ShowSelectButton = Visibility.Visible;
                 _optype = SelSeatEnum.Combine;
                 DeskSelectedMode = "Mutil";
                 DeskName = a.MessageData.Name + " 并台";
                 _listDeskInfo.Clear();
                 _isCombiningSeats = true;  //因为并台功能之前就这样写了,新加的全局并台是不走这个系列的,故作如下调整
                 GetCombineInitData(a.MessageData.SeatId);
             }, true);

            // Leaving a picking mode clears the combine flag, sends "QueueMessage" first when in
            // queue mode, then calls ExecuOperate(true).
            ShowNormalDesksCommand = new RelayCommand(() =>
            {
                _isCombiningSeats = false;
                if (_optype == SelSeatEnum.Queue)
                {
                    _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("QueueMessage"));
                }
                ExecuOperate(true);
            });

            //为了避免在开台等后 再回到订阅页面的时候页面上的餐桌是选择转台的状态，所以订阅一个事件，把餐桌设置成正常点菜状态
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SetMainSeatsStatus", (a) =>
              {
                  // Resets the grid to normal ordering with no selection, so a later return to the
                  // hall does not keep a picking mode.
                  _optype = SelSeatEnum.Normal;
                  DeskSelectedMode = "None";
              }, true);

            _eventAggregator.GetEvent<CloseWaitingWinEvent>().Subscribe((tuple) =>
            {
                // Item1 is looked up in the current room's seats, and an unknown id is ignored.
                // Item2 is the reservation id, and the party size defaults to the seat's Maximum.
                var seatModel = CurrentRoomSeats.FirstOrDefault(s => s.Id == tuple.Item1);
                if (seatModel == null) return;
                CreatOrderViewModel = new CreatOrderViewModel(_eventAggregator)
                {
                    EatingName = seatModel.No,
                    RequestCreateOrderDTOViewModel = new DtoMapDtoModel.RequestCreateOrderDTOViewModel()
                    {
                        SeatId = seatModel.Id,
                        Number = seatModel.Maximum,
                        Reservation_id = tuple.Item2,
                        WorkerNum = ""
                    }
                };
                // ViewTag is filled after construction, so the create-order model carries the full
                // SeatModel and not just its Id.
                CreatOrderViewModel.RequestCreateOrderDTOViewModel.ViewTag.SeatModel = seatModel;
                CreatOrderViewModel.RoomName = CurrentRoom.Name;
                // Both waiting windows are hidden before the create-order window opens.
                ShowCommandWindowViewModel.IsShowWaiting = false;
                ShowCommandWindowViewModel.IsShowWaitted = false;
                CreatOrderViewModel.IsShowCreatOrderWindow = true;

            });
            _eventAggregator.GetEvent<ReservationCreateOrderEvent>().Subscribe((ids) =>
            {
                // Item1 is the reservation id and Item2 is the seat to show afterwards. An empty
                // seat list ends the handler silently.
                List<ReservationSeatModel> list = HallService.GetReservationSeats(ids.Item1);
                if (!list.Any()) return;
                // Any seat with SeatActive "2" aborts before any request is sent, and the message
                // lists those seat numbers joined by commas.
                var info = string.Join(",", list.Where(seat => seat.SeatActive == "2").Select(s => s.SeatNo));
                if (!string.IsNullOrEmpty(info))
                {
                    HttpBaseHelper.Instance.ShowMessage(string.Format("开台失败，桌位【{0}】已被占用。", info), "");
                    return;
                }
                RequestCreateOrderDTO msg = new RequestCreateOrderDTO();
                // Creates one order per reserved seat with blocking requests, reusing msg, so each
                // field is overwritten on every pass. Only the first seat carries ReservationId,
                // and later seats call UpdataSeatActive first. A failure shows the server message
                // and returns, which leaves earlier orders created and skips combining and the
                // view switch.
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        HallService.UpdataSeatActive(list[i].SeatId);
                    }
                    msg.SeatId = list[i].SeatId;   //开单的桌位
                    msg.Mark = list[i].Mark;
                    msg.Number = list[i].Maximum;
                    msg.Reservation_id = i == 0 ? list[i].ReservationId : "";
                    string information = SingleJsonConvertHelper.Instance.ConvertToString<RequestCreateOrderDTO>(msg);
                    JObject json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCreateOrderClick, information);
                    string msgStr = json["msg"].ToString();
                    if ((bool)json["result"])
                    {
                        // Only the first seat's new order becomes the global
                        // CurOrderWaiterRelation, with OperType 2.
                        if (i == 0)
                        {
                            SystemValue.CurOrderWaiterRelation = new DataTransportObject.GoodsModel.OrderWaiterRelation()
                            {
                                OperType = 2,
                                Mark = "",
                                OrderId = json["data"]["order_id"].ToString(),
                                SeatName = "",
                                DishOperTypes = new List<DataTransportObject.GoodsModel.DishOperRelation>(),
                                OperTime = DateTime.Now
                            };
                        }
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage(msgStr, "提示");
                        return;
                    }
                }
                // With several seats, a combine request joins every seat id. For example, seats a
                // and b send "seats=a,b&cashier_id=<MasterId>&staff_id=0". A failure only shows a
                // message, and the order view still opens.
                if (list.Count > 1)
                {
                    string collData = string.Format("seats={0}&cashier_id={1}&staff_id=0", string.Join(",", list.Select(s => s.SeatId)), SystemValue.MasterId);
                    JObject seatStatus = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCombineClick, collData);
                    if (!(bool)seatStatus["result"])
                    {
                        HttpBaseHelper.Instance.ShowMessage(seatStatus["msg"].ToString(), "预订并台");
                    }
                }

                ShowCommandWindowViewModel.IsShowWaiting = false;
                ShowCommandWindowViewModel.IsShowWaitted = false;
                // Opens the order view for the seat named by Item2, or for the first reserved seat
                // when it is not in the list.
                var listIndex = list.FirstOrDefault(s => s.SeatId == ids.Item2) ?? list[0];
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowOrderViewMessage")
                    {
                        MessageData = 
                        { 
                            SeatModel = new SeatModel(){Id=listIndex.SeatId,No=listIndex.SeatNo,CurrentNumber=listIndex.Maximum},
                            Name = listIndex.SeatNo + "预订开单",
                            ReservationId = listIndex.ReservationId
                        }
                    });
            });

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("ShowRelateWaiterMessage", (a) =>
             {
                 // A fresh window model is built on every message. Its relation model becomes the
                 // global CurOrderWaiterRelation, so edits made in the window are seen through
                 // SystemValue.
                 RelateWaiterViewModel = new RelateWaiterViewModel(_eventAggregator);
                 if (RelateWaiterViewModel.OrderWaiterRelationModel == null)
                 {
                     RelateWaiterViewModel.OrderWaiterRelationModel = new DataTransportObject.GoodsModel.OrderWaiterRelation();
                 }
                 SystemValue.CurOrderWaiterRelation = RelateWaiterViewModel.OrderWaiterRelationModel;
                 RelateWaiterViewModel.OrderWaiterRelationModel.WorkerNum = "";
                 // Uses OrdId when present, and otherwise falls back to the order id on the passed
                 // SeatModel.
                 RelateWaiterViewModel.OrderWaiterRelationModel.OrderId = string.IsNullOrEmpty((string)a.MessageData.OrdId) ? a.MessageData.SeatModel.OrderId : a.MessageData.OrdId;

                 RelateWaiterViewModel.OrderWaiterRelationModel.OperType = a.MessageData.OperType ;
                 RelateWaiterViewModel.RefreshWndName();
                 RelateWaiterViewModel.OrderWaiterRelationModel.SeatName = a.MessageData.Name;
                 RelateWaiterViewModel.SeatDTOViewModel = a.MessageData.SeatModel;
                 RelateWaiterViewModel.EatingName = a.MessageData.Name;
                 // Any exception while reading or assigning IsAudit leaves IsAuditSig false, so
                 // the window still opens.
                 try
                 {
                     RelateWaiterViewModel.IsAuditSig = a.MessageData.IsAudit;
                 }
                 catch
                 {
                     RelateWaiterViewModel.IsAuditSig = false;
                 }
                 RelateWaiterViewModel.IsShowRelateWaiterWindow = true;
             }, true);


            #region 各种提示事件订阅
            //餐位刷新事件
            _eventAggregator.GetEvent<TimerRefreshSeatEvent>().Subscribe((b) =>
            {
                // Refreshing is allowed only while the hall main view is current. A tick is
                // skipped when the hall is not shown or a refresh is still running.
                _isAllowRefreshSeats = LorveZo.Tool.Config.SystemValue.CurrentView == CurrentView.HallMainView;
                if (!_isAllowRefreshSeats || _isRefreshHall) return;
                // The guard is set before the background work. Observable.Start runs the action on
                // the default scheduler and emits once it completes, which clears the guard.
                // Exceptions are logged inside the action, so the emission still happens and the
                // guard does not stay set.
                _isRefreshHall = true;//防止发生刷新冲突
                Observable.Start(() =>
                {
                    try
                    {
                        GetRoomData();
                        HallService.UpdataOrderTotalPrice();
                        // Room data is loaded and order totals are updated before the seats are
                        // refreshed.
                        RefreshSeats();
                    }
                    catch (Exception ex)
                    {
                        SysLogsManager.Instance.AddLogs(string.Format("TimerRefreshSeatEvent ERROR:Message:{0},StackTrace:{1},Source:{2}",
                           ex.Message, ex.StackTrace, ex.Source));
                    }
                }).Subscribe(prop => { _isRefreshHall = false; });
            }, true);


            //允许刷新餐厅事件
            _eventAggregator.GetEvent<AllowRefreshSeatEvent>().Subscribe((b) =>
            {
                // Snack users ignore this event entirely, including the notice to other machines.
                if (LorveZo.Tool.Config.SystemValue.IsSnackUser) return;
                _isAllowRefreshSeats = LorveZo.Tool.Config.SystemValue.CurrentView == CurrentView.HallMainView;
                if (_isAllowRefreshSeats)
                {
                    // Rooms are loaded on demand. If none exist, the handler returns, which also
                    // skips the notice below even when b is true.
                    if (RoomList == null || CurrentRoom == null)
                    {
                        GetRoomData();
                        if (RoomList == null || !RoomList.Any()) return;
                    }
                    AsyncRefreshSeats();
                }

                // When b is true, other machines are notified whatever the current view is.
                if (b)
                {
                    NoticeOtherMachineRresh();
                }
            }, true);

            _eventAggregator.GetEvent<RefreshSeatEvent>().Subscribe((isRefresh) =>
            {
                if (LorveZo.Tool.Config.SystemValue.IsSnackUser) return;
                // The payload is ignored. Other machines are always notified, and the local
                // refresh runs only when it is already allowed.
                NoticeOtherMachineRresh();//刷新餐桌的时候，通知其他POS机和Pad，不管他们当前是什么界面。
                if (_isAllowRefreshSeats)
                {
                    AsyncRefreshSeats();
                }
            }, true);

            ///通过SOCKET客户端推送刷新餐桌信息
            _eventAggregator.GetEvent<SocketRefreshSeatEvent>().Subscribe((isRefresh) =>
            {
                // Socket-pushed refreshes update only this machine and do not notify others. In
                // debug mode each one is logged.
                if (_isAllowRefreshSeats && !LorveZo.Tool.Config.SystemValue.IsSnackUser)
                {
                    if (ConfigManager.Instance.Config.IsDebugMode)
                    {
                        SysLogsManager.Instance.AddLogs("【Socket】通知刷新桌位");
                    }
                    AsyncRefreshSeats();
                }
            }, true);

            #endregion
        }
        #endregion
    }
}
