/*
 * Keeps the hall's seat view current and tells other machines to refresh theirs. AsyncRefreshSeats
 * is the guarded entry point: it runs RefreshSeats on a background scheduler. RefreshSeats fetches
 * one page of seats for the current room, optionally clears seats in the background, and updates
 * the overlay, flags and counts. Booleans held on the view model stop overlapping refreshes and
 * notices. DeskStatus, InitUI, RefreshPreOrderCreateDesk and GetCombineInitData set up or change
 * the hall state, and GetCombineInitData ends by starting a refresh.
 */
using System.Runtime.CompilerServices;
namespace WpfClient.Modules.HallModule.ViewModel
{
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;

    using Newtonsoft.Json.Linq;
    using LorveZo.DataTransportObject;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.Hall.Order;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool;
    using LorveZo.Tool.Common;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Transport.ClientService;

    using MiviDor.Client;

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Linq;
    using System.ComponentModel.Composition;
    using System.Reactive.Linq;

    using WpfClient.Modules.HallModule.DataService;
    using WpfClient.Modules.HallModule.Model;

    public partial class HallViewModel : ScViewModelBase
    {
        /// <summary>
        /// 刷新通知其它机子刷新状态
        /// </summary>
        private void NoticeOtherMachineRresh()
        {
            // The flag is cleared only after the notice attempt has finished, so calls made while a
            // notice is in flight are dropped rather than queued.
            if (_isSocketRresh)
                return;

            // The flag is set on the calling thread before the background work is queued, so a
            // second call made right after this one already sees it and returns.
            _isSocketRresh = true;
            Observable.Start(() =>
            {
                try
                {
                    // The main host broadcasts to its sub machines, and a sub machine tells the
                    // server, so a refresh started on either side reaches the other.
                    if (SystemValue.IsMainHost)
                        SocketServer.Instance.NoticeClientMsg("refresh_sub_seat", "主机");
                    else
                        SubMachineSocket.Instance.NoticeServe("refresh_main_seat");
                }
                finally
                {
                    _isSocketRresh = false;
                }
            });
        }

        /// <summary>
        /// 多线程刷新当前场景的所有桌台状态
        /// </summary>
        private void AsyncRefreshSeats()
        {
            // Two separate gates apply: _isAllowRefreshSeats can turn refreshing off outright, and
            // _isRefreshHall drops calls while a refresh is already running.
            if (!_isAllowRefreshSeats)
                return;

            if (SystemValue.IsSnackUser || _isRefreshHall)
                return;

            _isRefreshHall = true;
            // RefreshSeats catches its own exceptions, so the observable still gives its single
            // value after a failed refresh and the flag is cleared.
            Observable.ToAsync(RefreshSeats).Invoke().Subscribe(prop =>
            {
                _isRefreshHall = false;
            });
        }

        ///<summary>
        /// 刷新当前场景的所有桌台状态
        /// </summary>
        private void RefreshSeats()
        {            
            try
            {
                //当房间为空时重新获取房间数据 临时解决方案
                if (RoomList == null || RoomList.Any() == false || CurrentRoom == null)
                {
                    // With no room data, this refresh only reloads the rooms and loads no seats.
                    GetRoomData();
                    return;
                }

                HallPageSize = ConfigManager.Instance.Config.DeskSize.PageSize;
                // The page index is treated as 1-based: page 3 with a page size of 20 skips 40
                // seats and takes 20. DeskStatus is sent along as the status filter.
                CurrentRoomSeats = _hallService
                    .GetAllSeats(CurrentRoom.Id, (_pageIndex - 1) * HallPageSize, HallPageSize, DeskStatus);

                //自动清台 pc端
                if (ConfigManager.Instance.Config.IsAutoCleanDesk.Value
                    && CurrentRoomSeats.Exists(t => t.Active == "3"))
                {
                    // The seat clearing runs on another thread while the rest of RefreshSeats goes
                    // on, so the overlay and counts below do not wait for it.
                    Observable.Start(() =>
                    {
                        foreach (SeatModel item in CurrentRoomSeats.Where(t => t.Active == "3"))
                        {
                            try
                            {
                                var param = new RequestSeatIdDTO()
                                {
                                    SeatId = item.Id
                                };
                                string message;
                                // Excute reports success through its return value, with the
                                // server's message in the out parameter.
                                bool blog = param.Excute(param, out message, UrlPathInfo.Instance.ScreenMainOnClearSeatClick);

                                if (blog)
                                {
                                    #region 更新状态
                                    // A refresh event is published for each seat that is cleared,
                                    // so one pass can ask for several refreshes.
                                    _eventAggregator.GetEvent<RefreshSeatEvent>().Publish(true);
              
                                    var log = new OperationlogModel();
                                    log.OperatorId = OperationLogService.GetLoginStuffId();
                                    // An empty OrderId is logged as 0. Any other value is parsed,
                                    // and a non-numeric value throws into the catch below.
                                    log.OrderId = String.IsNullOrEmpty(item.OrderId) ? 0 : int.Parse(item.OrderId);
                                    log.Type = "qt";
                                    log.Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                                    log.ComeFrom = "pc";
                                    Tuple<string, string> roomSeatTuple =
                                        SeatService.GetRoomAndSeat(param.SeatId);

                                    log.Content = string.Format("{0}{1} 清台", roomSeatTuple.Item1, roomSeatTuple.Item2);
                                    log.AuthorizerId = 0;
                                    OperationLogService.Add(log);
                                    #endregion
                                }
                            }
                            catch (Exception ex)
                            {
                                SysLogsManager.Instance.AddLogs("自动清台异常：" + ex.Message);
                                // The return leaves the whole loop, so after one failure the rest
                                // of the seats are not tried in this pass.
                                return;
                            }
                        }
                    });
                }

                // 如果没有桌台 则退出
                if (CurrentRoomSeats == null || (CurrentRoomSeats.Any() == false))
                {
                    // The overlay stays visible while the room has no seats. Its message is
                    // different on the main host and on a sub machine.
                    BlackOpacityVisible = Visibility.Visible;
                    Message = SystemValue.IsMainHost ? "正在加载桌位信息..." : "获取桌位失败,请检查主机是否正常？";
                    return;
                }

                // The 3-day filter applies only while seats are being combined. It runs before the
                // flags and counts, so those never include the removed seats.
                if (_isCombiningSeats)
                {
                    //3天未清台筛选 去掉
                    CurrentRoomSeats.RemoveAll(t => t.IsCreatedExceeds3Days);
                }

                BlackOpacityVisible = Visibility.Collapsed;

                SetDeskFlag();
                UpdateSeatsStatusQty();

            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the exception message.
                SysLogsManager.Instance.AddLogs("【刷新座位报错】：" + ex.StackTrace);
            }
        }


        /// <summary>
        /// 当前筛选的桌位状态
        /// </summary>
        public string DeskStatus
        {
            get { return _deskStatus; }
            set
            {
                // Setting the value does not reload seats by itself. The next RefreshSeats uses it
                // as the filter for GetAllSeats.
                _deskStatus = value;
                RaisePropertyChangedEvent("DeskStatus");
                var evt = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var ent = new WpfClientMessageEventArg("RefreshSeatStatus");
                ent.MessageData.Status = _deskStatus;
                // Other modules learn the new filter through a "RefreshSeatStatus" message that
                // carries the status.
                evt.Publish(ent);
            }
        }

        /// <summary>
        /// 初始化UI控件
        /// </summary>
        private void InitUI()
        {
            // When tip popups are on, the room and desk type panels are shown and other modules
            // are asked to show the popup settings.
            if (SystemValue.IsShowTipPopup)
            {
                ShowRoomType = Visibility.Visible;
                ShowDeskType = Visibility.Visible;
                
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowPopupSet"));
            }

            // Fresh empty objects are made each time InitUI runs, so seat lists, selections and
            // combine data from before are dropped.
            RespondHallSeatDTOViewModel = new RespondHallSeatDTO();
            ListCombined = new List<DeskCombined>();
            SelectedModels = new List<SeatDTOViewModel>();
            CurrentRoomSeats = new List<SeatModel>();
            SeatNumberModel = new SeatNumberModel();
            ShowCommandWindowViewModel = new ShowCommandWindowViewModel(_eventAggregator);
            
        }


        /// <summary>
        /// 刷新预订单开台或者关联桌位
        /// </summary>
        private void RefreshPreOrderCreateDesk()
        {
            // The call is synchronous and blocks the calling thread until the server answers. It
            // sends the parameters kept in _strCreateDeskParam.
            var json = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainOnCreateOrderClick,
                    _strCreateDeskParam, 0);
            // If the reply has no "result" key, this cast throws. When the result is false,
            // nothing else happens.
            bool result = (bool)json["result"];
            if (result)
            {
                //预定单开台
                if (_optype == SelSeatEnum.Queue)
                {
                    if (!string.IsNullOrEmpty(_queueId))
                    {
                        // The queue entry is removed only for a queue operation that has a queue
                        // id. Any other operation just opens the seat.
                        var strDeleteQueueParam = string.Format("item_id={0}", _queueId);

                        HttpBaseHelper.Instance.GetRequestJObjectSync(
                            UrlPathInfo.Instance.ScreenQueueOrder, strDeleteQueueParam, 0);
                    }
                }
                ExecuOperate(false);
                // The change-seat model is reset only after success, so a failed request keeps it
                // for another try.
                _changeSeatDTOViewModel = new SeatModel();
            }
        }

        /// <summary>
        /// 获取合台数据
        /// </summary>
        /// <param name="seatId"></param>
        private void GetCombineInitData(string seatId)
        {
            var tuple = SeatService.GetRoomAndSeat(seatId);
            // Each call adds one more desk to _listDeskInfo, which builds the list of desks to
            // combine.
            _listDeskInfo.Add(new DeskInfo() { SeatId = seatId, RoomName = tuple.Item1, SeatNo = tuple.Item2 });
            IsShowChangDesk = true;

            var evt = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var ent = new WpfClientMessageEventArg("ShowBK");
            ent.MessageData.DeskName = DeskName;
            evt.Publish(ent);

            // This refresh still passes through the AsyncRefreshSeats guards, so it is dropped if
            // a refresh is already running.
            AsyncRefreshSeats();
        }
    }
}
