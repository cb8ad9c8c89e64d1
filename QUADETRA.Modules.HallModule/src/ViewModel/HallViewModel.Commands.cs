/*
 * Builds every command of the hall view model: hiding the room and desk type panels, navigating by
 * message, selecting seats, committing a desk operation, switching rooms, filtering by status,
 * paging and searching seats. The selection commands fill the shared fields _listDeskInfo and
 * _changeSeatDTOViewModel according to DeskSelectedMode and _optype. ChangeDeskCommand then reads
 * those fields and branches on _optype to copy dishes, change desk or transfer food, open an order
 * from a reservation or queue, or combine desks. When the server reports missing permission,
 * control passes to a UserLoginViewModel whose Evt_Refresh event is wired to a matching handler.
 * Room, status and page commands reset paging and reload seats through AsyncRefreshSeats or
 * SearchSeats.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.Model;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Client;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    ///     厅面viewmodel处理
    /// </summary>
    public partial class HallViewModel : ScViewModelBase
    {
        #region 命令操作

        /// <summary>
        ///     初始化命令
        /// </summary>
        private void InitCommand()
        {
            // The parameter's text picks the panel: "room" collapses the room type panel, "desk"
            // collapses the desk type panel, and any other value changes nothing; a null parameter
            // throws because ToString is called on it.
            CloseRoomTypeCommand = new RelayCommand((x) =>
            {
                if (x.ToString() == "room")
                {
                    ShowRoomType = Visibility.Collapsed;
                }
                else if (x.ToString() == "desk")
                {
                    ShowDeskType = Visibility.Collapsed;
                }
            });
            // Navigation is delegated: a "GoToTipSite" message carrying the parameter as text is
            // published on WpfClientMessageEvent, and whichever subscriber handles that message
            // acts on it.
            LinkToRoomCommand = new RelayCommand(x =>
            {
                var evt = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var param = new WpfClientMessageEventArg("GoToTipSite");
                param.MessageData.Param = x.ToString();
                evt.Publish(param);
            });
            // Seat clicks work in two ways: in "None" mode they open a detail window for the seat;
            // in any other mode they build the selection that ChangeDeskCommand later commits,
            // following the rules of the current _optype.
            SelectedDeskCommand = new RelayCommand(x =>
            {
                // Parameters that are not a SeatModel are ignored, so a click outside a seat
                // changes no selection state.
                var checkedSeat = x as SeatModel;
                if (checkedSeat == null)
                {
                    return;
                }
                // The window is chosen by the seat's Active code: "0" opens the waiting window,
                // "1" the Waitted one, "2" the eating one and "3" the Eatted one; any other code
                // opens nothing.
                if (DeskSelectedMode == "None")
                {
                    // Every detail window receives the same tuple, with an empty first item and
                    // the clicked seat.
                    var param = new Tuple<string, SeatModel>("", checkedSeat);

                    switch (checkedSeat.Active)
                    {
                        case "0":
                            ShowCommandWindowViewModel.ShowWaitingSelectedWindowCommand.Execute(param);
                            break;
                        case "2":
                            ShowCommandWindowViewModel.ShowEatingSelectedWindowCommand.Execute(param);
                            break;
                        case "1":
                            ShowCommandWindowViewModel.ShowWaittedSelectedWindowCommand.Execute(param);
                            break;
                        case "3":
                            ShowCommandWindowViewModel.ShowEattedSelectedWindowCommand.Execute(param);
                            break;
                    }
                }
                else
                {
                    // These operations pick a single target seat, so every seat in the room is
                    // unchecked first and _listDeskInfo is rebuilt with just this one entry.
                    if (_optype == SelSeatEnum.WeiXinPre || _optype == SelSeatEnum.Change || _optype == SelSeatEnum.Food || _optype == SelSeatEnum.Queue)
                    {
                        //将所有座位checked为false
                        CurrentRoomSeats.ForEach(s => s.IsDeskChecked = false);

                        // If the clicked seat belongs to CurrentRoomSeats, the reset above has
                        // already set it to false, so this toggle leaves it checked.
                        checkedSeat.IsDeskChecked = !checkedSeat.IsDeskChecked;
                        if (!checkedSeat.IsDeskChecked)
                        {
                            // An empty SeatModel means "no target"; ChangeDeskCommand tests its Id
                            // and IsDeskChecked to decide whether a new seat was picked.
                            _changeSeatDTOViewModel = new SeatModel();
                        }
                        else
                        {
                            _changeSeatDTOViewModel = checkedSeat;
                            // The target label joins room name and seat number without a
                            // separator, e.g. room "A" and seat "08" give "A08"; it appears after
                            // the arrow in the confirmation text.
                            _changeRoomName = CurrentRoom.Name + _changeSeatDTOViewModel.No;
                        }
                        // The list keeps exactly one entry in these modes, which is why
                        // ChangeDeskCommand can read _listDeskInfo[0] directly.
                        _listDeskInfo.Clear();
                        _listDeskInfo.Add(new DeskInfo
                        {
                            RoomName = CurrentRoom.Name,
                            SeatId = checkedSeat.Id,
                            SeatNo = checkedSeat.No,
                            CombineId = checkedSeat.CombineId
                        });
                    }
                    else if (_optype == SelSeatEnum.Combine || _optype == SelSeatEnum.Pre || _optype == SelSeatEnum.CopyFoods)//并台或拷菜
                    {
                        // Multi-select mode flips the seat's check and its membership in the list
                        // together, keyed by SeatId: a first click adds the seat, a second click
                        // removes it.
                        checkedSeat.IsDeskChecked = !checkedSeat.IsDeskChecked;
                        var deskItem = _listDeskInfo.FirstOrDefault(k => k.SeatId == checkedSeat.Id);
                        if (deskItem != null)
                        {
                            _listDeskInfo.Remove(deskItem);
                        }
                        else
                        {
                            // OrderId is stored only in multi-select mode, so the entries passed
                            // on for copying dishes or combining also carry the seat's order.
                            _listDeskInfo.Add(new DeskInfo
                            {
                                RoomName = CurrentRoom.Name,
                                SeatId = checkedSeat.Id,
                                SeatNo = checkedSeat.No,
                                CombineId = checkedSeat.CombineId,
                                OrderId = checkedSeat.OrderId
                            });
                        }
                    }
                }
            });
            // Commits the selection built by SelectedDeskCommand; the action taken depends on
            // _optype, and several branches queue their work on the UI dispatcher.
            ChangeDeskCommand = new RelayCommand(() =>
            {
                // Stops when nothing is selected, or when the first entry's SeatId is empty or
                // "0", and shows a message that no seat has been chosen yet.
                if (!_listDeskInfo.Any() || string.IsNullOrEmpty(_listDeskInfo[0].SeatId) || _listDeskInfo[0].SeatId.Equals("0"))
                {
                    var esd = HttpBaseHelper.Instance;

                    esd.ShowMessage("亲，还未选择桌位!", "提示");
                    return;
                }

                // Copying dishes needs no server call here: the selected seats and _goodIds are
                // published as a "MultiSeatsAddGoodsEvent" message, and then ExecuOperate(true)
                // runs.
                if (_optype == SelSeatEnum.CopyFoods)
                {
                    var evt = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var param = new WpfClientMessageEventArg("MultiSeatsAddGoodsEvent");
                    param.MessageData.Seats = _listDeskInfo;
                    param.MessageData.GoodsJson = _goodIds;
                    evt.Publish(param);
                    ExecuOperate(true);
                }
                else if (_optype == SelSeatEnum.Change || _optype == SelSeatEnum.Food)
                {
                    // A target seat with an Id was picked, so the change request is sent from
                    // _seatModel, the current seat, to that target.
                    if (_changeSeatDTOViewModel != null && _changeSeatDTOViewModel.Id != null)
                    {
                        // The action is queued on the UI dispatcher at Send priority, so the
                        // dialog and request run after this handler returns, not inline.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                        {
                            var message = _optype == SelSeatEnum.Change ? "确认换桌？" : "确认将菜品转到此台？";
                            // Changing desk skips the prompt; only a food transfer asks. The text
                            // joins the message, the first space-separated word of DeskName, "—>"
                            // and _changeRoomName, e.g. DeskName "A01 x" and target "B08" give
                            // "...A01—>B08".
                            if (!message.Contains("确认换桌"))
                            {
                                if (messageBoxService.Show(message + DeskName.Split(' ')[0] + "—>" + _changeRoomName, "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                                {
                                    return;
                                }
                            }
                            var request = AsyncSendChangeData(new RequestChangeDeskDTO
                            {
                                FromSeatId = _seatModel.Id,
                                ToSeatId = _changeSeatDTOViewModel.Id,
                                StaffId = SystemValue.LoginStaffId
                            });
                            this.ExecuteRequest(request, s =>
                            {
                                // Non-empty Data2 and Data3 in the result mean the server wants
                                // authorization: a login dialog opens with Data3 as alias, and
                                // Evt_RefreshChangeDesk is subscribed to its Evt_Refresh event.
                                if (!string.IsNullOrEmpty(s.Data2) && !string.IsNullOrEmpty(s.Data3))
                                {
                                    var userLoginViewModel = new UserLoginViewModel
                                    {
                                        EatingName = "换桌验证权限",
                                        Alias = s.Data3
                                    };
                                    UserLoginViewModel = userLoginViewModel;
                                    UserLoginViewModel.Evt_Refresh += Evt_RefreshChangeDesk;
                                    UserLoginViewModel.IsShowCreatOrderWindow = true;
                                    return;
                                }
                                // On success, the normal desk view returns, the target is reset to
                                // an empty SeatModel, and InvokePrintEvent is published with true.
                                ShowNormalDesksCommand.Execute(null);
                                _changeSeatDTOViewModel = new SeatModel();
                                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                            }
                            );
                        }));
                    }
                    else if (_changeSeatDTOViewModel != null && (_changeSeatDTOViewModel.Id == null || !_changeSeatDTOViewModel.IsDeskChecked))
                    {
                        // Reached when the target exists but has no Id or is no longer checked;
                        // nothing is sent to the server.
                        HttpBaseHelper.Instance.ShowMessage("亲，请选择新座位！", "提示");
                    }
                    else
                    {
                        // This branch always asks for confirmation before sending the change
                        // request, whatever _optype holds.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                        {
                            var message = _optype == SelSeatEnum.Change ? "确认换桌？" : "确认将菜品转到此台？";
                            if (messageBoxService.Show(message + DeskName.Split(' ')[0] + "—>" + _changeRoomName, "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                var request = AsyncSendChangeData(new RequestChangeDeskDTO
                                {
                                    FromSeatId = _seatModel.Id,
                                    ToSeatId = _changeSeatDTOViewModel.Id,
                                    StaffId = SystemValue.LoginStaffId
                                });
                                this.ExecuteRequest(request, s =>
                                {
                                    ShowNormalDesksCommand.Execute(null);
                                    _changeSeatDTOViewModel = new SeatModel();
                                });
                            }
                        }));
                        // These two lines run right away, before the queued dialog is shown or
                        // answered, so the select button hides and the print event fires even if
                        // the user declines.
                        ShowSelectButton = Visibility.Collapsed;
                        _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                    }
                }
                else if (_optype == SelSeatEnum.Pre || _optype == SelSeatEnum.WeiXinPre || _optype == SelSeatEnum.Queue)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                    {
                        // Labels and ids keep list order, e.g. entries ("A","01",id 12) and
                        // ("B","02",id 15) give DeskName "A01,B02" and ids "12,15"; _seatModel
                        // then carries the joined ids.
                        DeskName = string.Join(",", _listDeskInfo.Select(s => $"{s.RoomName}{s.SeatNo}"));
                        var ids = string.Join(",", _listDeskInfo.Select(s => s.SeatId));
                        _seatModel = new SeatModel {Id = ids};
                        // A pending reservation order id means the desk is opened for that
                        // reservation, which allows only one desk.
                        if (!string.IsNullOrEmpty(_strPreOrderId))
                        {
                            if (_listDeskInfo.Count > 1)
                            {
                                var ssd = HttpBaseHelper.Instance;
                                ssd.ShowMessage("只能选择一桌！","提示");
                                return;
                            }

                            // An operation count of 0 is sent as a default of "4" guests; any
                            // other count is sent as its decimal text.
                            var param = new RequestCreateOrderDTO
                            {
                                Number = _intOperationNum == 0 ? "4" : _intOperationNum.ToString(),
                                SeatId = ids,
                                Reservation_id = _strPreOrderId
                            };
                            _strCreateDeskParam = SingleJsonConvertHelper.Instance.ConvertToString(param);
                            // The call is synchronous on the UI thread; the response is read for
                            // "msg", "result" and, on a permission failure, "data".
                            var res = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCreateOrderClick, _strCreateDeskParam);
                            string msg = res["msg"].ToString();
                            bool isSuccess = (bool)res["result"];
                            // Only a failure whose msg contains the no-permission text opens the
                            // login dialog, with the "alias" value taken from the data dictionary.
                            // Any other failure falls through and is treated like a success.
                            if (!(isSuccess) && msg.Contains("没有权限"))
                            {
                                var dataDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res["data"].ToString());
                                if (dataDict == null)
                                {
                                    var e = HttpBaseHelper.Instance;
                                    e.ShowMessage("权限数据有误", "提示");
                                    return;
                                }
                                string alias = dataDict["alias"];
                                UserLoginViewModel = new UserLoginViewModel
                                {
                                    EatingName = "开台验证权限",
                                    Alias = alias
                                };
                                UserLoginViewModel.Evt_Refresh += RefreshPreOrderCreateDesk;
                                UserLoginViewModel.IsShowCreatOrderWindow = true;
                                return;
                            }
                            // After the reservation desk opens, the mode switches to Food before
                            // ExecuOperate(false) runs.
                            _optype = SelSeatEnum.Food;
                            ExecuOperate(false);
                        }
                        else if (_optype == SelSeatEnum.Queue)
                        {
                            // A queue entry is seated at one desk only: the first id is used, e.g.
                            // "12,15" gives "12". Unlike the reservation path, Number is sent
                            // as-is, even when it is 0.
                            string ss = ids.Split(',')[0];
                            var param = new RequestCreateOrderDTO
                            {
                                Number = _intOperationNum.ToString(),
                                SeatId = ss,
                                Reservation_id = "",
                                Queue_item_id = _queueId
                            };
                            _strCreateDeskParam = SingleJsonConvertHelper.Instance.ConvertToString(param);
                            var res = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCreateOrderClick, _strCreateDeskParam);
                            string msg = res["msg"].ToString();
                            bool isSuccess = (bool)res["result"];
                            if (!(isSuccess) && msg.Contains("没有权限"))
                            {
                                var dataDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res["data"].ToString());
                                if (dataDict == null)
                                {
                                    var e = HttpBaseHelper.Instance;
                                    e.ShowMessage("权限数据有误", "提示");
                                    return;
                                }
                                string alias = dataDict["alias"];
                                UserLoginViewModel = new UserLoginViewModel
                                {
                                    EatingName = "开台验证权限",
                                    Alias = alias
                                };
                                UserLoginViewModel.Evt_Refresh += RefreshPreOrderCreateDesk;
                                UserLoginViewModel.IsShowCreatOrderWindow = true;
                                return;
                            }
                            // When a queue item id is present, ScreenQueueOrder is called with
                            // "item_id=<id>" before the operation finishes; the response itself is
                            // not read.
                            if (_queueId != null)
                            {
                                string uri = string.Format("item_id={0}", _queueId);
                                var jObj = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenQueueOrder, uri);
                                ExecuOperate(false);
                            }
                            // The main host tells its own subscribers about the queue change
                            // through QueueChangedEvent; any other machine sends "queue_change" to
                            // the server socket instead.
                            if (SystemValue.IsMainHost)
                            {
                                _eventAggregator.GetEvent<QueueChangedEvent>().Publish(true);
                            }
                            else
                            {
                                SubMachineSocket.Instance.NoticeServe("queue_change");
                            }

                        }
                        else
                        {
                            // A reservation without an order id only hands the seat ids and labels
                            // to the reservation window through ReservationWinEvent.
                            _eventAggregator.GetEvent<ReservationWinEvent>().Publish(new Tuple<string, string>(ids, DeskName));
                            ExecuOperate(false);
                        }
                        // Clears the target seat at the end of every path of this action that has
                        // not returned early.
                        _changeSeatDTOViewModel = new SeatModel();
                    }));
                }
                else if (_optype == SelSeatEnum.Combine)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                    {
                        // Combining needs at least two selected desks; with fewer, only a message
                        // is shown.
                        if (_listDeskInfo.Count < 2)
                        {
                            messageBoxService.Show("请至少选择2个桌子并台", "提示");
                        }
                        else
                        {
                            var ss = string.Join(",", _listDeskInfo.Select(s => s.SeatId));
                            // An empty id list asks whether to cancel all combining, and on Yes
                            // sends an empty Seats value.
                            if (ss == "")
                            {
                                if (messageBoxService.Show("确认取消所有并台或者不并台 ？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                                {
                                    return;
                                }
                                var request = AsyncSendCombineData(new RequestCombineDeskDTO
                                {
                                    Seats = ss
                                });
                                this.ExecuteRequest(request, a =>
                                {
                                    if (!string.IsNullOrEmpty(a.Data2) && !string.IsNullOrEmpty(a.Data3))
                                    {
                                        var userLoginViewModel = new UserLoginViewModel
                                        {
                                            EatingName = "并台验证权限",
                                            Alias = a.Data3
                                        };
                                        UserLoginViewModel = userLoginViewModel;
                                        UserLoginViewModel.Evt_Refresh += Evt_RefreshCombineDesk;
                                        UserLoginViewModel.IsShowCreatOrderWindow = true;
                                        return;
                                    }
                                    ShowNormalDesksCommand.Execute(null);
                                });
                            }
                            else
                            {
                                // _isCombining is set before the request is sent, so a further
                                // commit while it is set only shows a wait message instead of
                                // sending a second combine.
                                if (_isCombining)
                                {
                                    messageBoxService.Show("当前并台操作正在执行，请等待……", "提示");
                                }
                                else
                                {
                                    _isCombining = true;
                                    var request = AsyncSendCombineData(new RequestCombineDeskDTO
                                    {
                                        Seats = ss
                                    });
                                    this.ExecuteRequest(request, s =>
                                    {
                                        // The same authorization rule as for desk changes applies:
                                        // Data2 and Data3 open a login dialog, with
                                        // Evt_RefreshCombineDesk as the follow-up handler.
                                        if (!string.IsNullOrEmpty(s.Data2) && !string.IsNullOrEmpty(s.Data3))
                                        {
                                            var userLoginViewModel = new UserLoginViewModel
                                            {
                                                EatingName = "并台验证权限",
                                                Alias = s.Data3
                                            };
                                            UserLoginViewModel = userLoginViewModel;
                                            UserLoginViewModel.Evt_Refresh += Evt_RefreshCombineDesk;
                                            UserLoginViewModel.IsShowCreatOrderWindow = true;
                                            return;
                                        }
                                        ShowNormalDesksCommand.Execute(null);
                                    });
                                }
                            }
                        }
                    }));
                }
            });
            RoomChangedCommand = new RelayCommand(s =>
            {
                // The room switch runs under SyncObj, so the check flags, CurrentRoom and the page
                // reset change together.
                lock (SyncObj)
                {
                    var room = s as RoomModel;
                    if (room == null)
                    {
                        return;
                    }
                    if (CurrentRoom == null)
                    {
                        return;
                    }
                    // Clicking the room that is already current and checked does nothing, which
                    // avoids a needless reload.
                    if (room.Id == CurrentRoom.Id && room.IsChecked)
                    {
                        return;
                    }
                    // Exactly the matching room ends up checked, since every other entry is set to
                    // false.
                    foreach (var r in RoomList)
                    {
                        r.IsChecked = r.Id == room.Id;
                    }
                    CurrentRoom = room;
                    // Paging restarts at page 1 and _isRefreshHall is cleared before
                    // AsyncRefreshSeats loads the new room's seats.
                    _pageIndex = 1;
                    _isRefreshHall = false;
                    AsyncRefreshSeats();
                }
            });
            // The status code sets the page total from the matching count in SeatNumberModel; an
            // unknown code keeps the previous total. The search always restarts at page 1, and the
            // command can execute only once a room is selected.
            StatusChangedCommand = new RelayCommand(s =>
            {
                DeskStatus = s.ToString();
                switch (DeskStatus)
                {
                    case "0":
                        PageTotalCount = SeatNumberModel.TotalWaiting;
                        break;
                    case "1":
                        PageTotalCount = SeatNumberModel.TotalWaitted;
                        break;
                    case "2":
                        PageTotalCount = SeatNumberModel.TotalEating;
                        break;
                    case "3":
                        PageTotalCount = SeatNumberModel.TotalEatted;
                        break;
                }
                SearchSeats(1);
            }, o => CurrentRoom != null);
            PageChangedCommand = new RelayCommand(s =>
            {
                // Convert.ToInt32 turns a null parameter into 0 and throws on text that is not a
                // number; the value read is also kept as _pageIndex.
                _pageIndex = Convert.ToInt32(s);
                SearchSeats(_pageIndex);
            });
            // A blank code is ignored; a search acts only when exactly one seat matches. It then
            // switches to that seat's room and replays a seat click, so the selection rules of
            // SelectedDeskCommand apply; zero or several matches do nothing.
            SearchSeatCommand = new RelayCommand(x =>
            {
                if (string.IsNullOrEmpty(x.ToString()))
                {
                    return;
                }
                var list = _hallService.GetSeatByCode(x.ToString());
                if (list.Count == 1)
                {
                    GetRoomBySeatInfo(list.FirstOrDefault());
                    SelectedDeskCommand.Execute(list[0]);
                }
            });
        }
        #endregion
    }
}
