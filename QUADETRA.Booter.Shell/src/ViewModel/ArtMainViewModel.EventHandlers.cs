/*
 * Event-aggregator callbacks for the main shell view model, plus one helper for the return action.
 * Each handler takes a message and then updates bound properties, opens or closes modal windows
 * resolved through serviceLocator, swaps region views, or publishes further messages. Each
 * show/close pair shares a window field: the show handler stores the window before calling
 * ShowDialog, and the close handler acts only once that field is set. Network, server and printer
 * signals become display strings. The switch handlers check a toolbar item, load its view and then
 * clear the current order data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Threading;
using LorveZo.WpfClient.Booter.Shell.View;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using MiviDor.Client;
using MiviDor.Speech;
namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public partial class ArtMainViewModel : ScViewModelBase
    {
        #region 预订相关事件

        void _eventAggregator_ShowReservationList(WpfClientMessageEventArg A)
        {
            // The list is created if missing, or has its first entry dropped if present, before
            // being replaced below with the reservations for the seat.
            if (PreArrayDTOList == null)
            {
                PreArrayDTOList = new List<ReservationRecordModel>();
            }
            else
            {
                if (_preArrayDTOList.Any())
                {
                    _preArrayDTOList.RemoveAt(0);
                }
            }
            // The cached selection is cleared so that the new list starts with nothing selected.
            _tmpSelectViewModel = null;
            PreArrayDTOList = ArtmainService.GetReservationList(A.MessageData.SeatId);

            ReservationList w = serviceLocator.GetInstance<LorveZo.WpfClient.Booter.Shell.View.ReservationList>();
            // ShowDialog blocks this handler until the reservation window is closed.
            w.ShowDialog();
        }

        #endregion 预订相关事件

        #region 下单相关事件

        /// <summary>
        /// The hall order view is loaded into its region before the modal window opens, so that it
        /// is the view behind the dialog.
        /// </summary>
        void _eventAggregator_ShowGiveCancelWin(WpfClientMessageEventArg A)
        {
            LoadRegionView("HallOrderView");
            giveCancelWin = serviceLocator.GetInstance<LorveZo.WpfClient.Booter.Shell.View.FoodGiveCancelWin>();
            // The incoming message data is passed to the window's view model before it is shown.
            giveCancelWin.DataSource.MessageObject = A.MessageData;
            giveCancelWin.ShowDialog();
        }

        void _eventAggregator_CloseGiveCancelWin(WpfClientMessageEventArg A)
        {
            // The null check covers a close message that arrives before the show handler ever ran.
            if (giveCancelWin!=null)
            {
                giveCancelWin.Close();
            }
        }
        /// <summary>
        /// This window follows the same show/close pattern as the give-cancel window, but it loads
        /// no region view first.
        /// </summary>
        void _evenAggregator_ShowEarnestChooseWin(WpfClientMessageEventArg A)
        {
            earnestChooseWin = serviceLocator.GetInstance<LorveZo.WpfClient.Booter.Shell.View.EarnestChooseWin>();
            earnestChooseWin.DataSource.MessageObject = A.MessageData;
            earnestChooseWin.ShowDialog();
        }
        void _evenAggregator_CloseEarnestChooseWin(WpfClientMessageEventArg A)
        {
            if (earnestChooseWin != null)
            {
                earnestChooseWin.Close();
            }
        }
         void _eventAggregator_ShowShowOrderInfoWin(WpfClientMessageEventArg A)
        {
            showOrderInfoWin = serviceLocator.GetInstance<LorveZo.WpfClient.Booter.Shell.View.ShowOrderInfoWin>();
            showOrderInfoWin.DataSource.MessageObject = A.MessageData;
            showOrderInfoWin.ShowDialog(); 
        }
        void _eventAggregator_CloseShowOrderInfoWin(WpfClientMessageEventArg A)
        {
            if (showOrderInfoWin != null)
            {
                showOrderInfoWin.Close();
            }
        }
        #endregion

        /// <summary>
        /// 在导航至首页完成后，触发该事件再开始进入订阅阶段
        /// </summary>
        /// <param name="a"></param>
        void _eventAggregator_NavigateToHomeCompleted(string a)
        {
            // Module windows are shown only once home navigation has finished, which starts the
            // subscription stage.
            ShowModuleWindow();
   
        }
        /// <summary>
        /// 显示桌台选择界面
        /// </summary>
        /// <param name="a"></param>
        void _eventAggregator_ShowChooseDeskListHandle(WpfClientMessageEventArg a)
        {
            DeskName = a.MessageData.DeskName;
            // Each message flips the desk chooser between Visible and Collapsed, so two messages
            // in a row return it to its starting state.
            IsShowChooseDesk = IsShowChooseDesk == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 网络状态更改响应
        /// </summary>
        /// <param name="status"></param>
        void _eventAggregator_NetStatus(bool status)
        {
            // The time of the last status report is recorded on every call, whether the status is
            // online or offline.
            _lastCheckNetTime = DateTime.Now;
            if (!status)
            {
                // An offline report triggers a reconnect attempt, and the label then reflects that
                // attempt's result instead of the original report.
                status = WorkerManClient.Instance.ConnectToWorkMan();
            }
            NetStatus = status ? "在线" : "离线";
        }

        /// <summary>
        /// 接收服务端状态
        /// </summary>
        /// <param name="status"></param>
        void _eventAggregator_ServerStatus(bool status)
        {
            // A healthy server shows an empty string, so the warning text appears only when the
            // status is false.
            ServerStatus = status ? "" : "消息异常，请重启电脑";
        }

        void _eventAggregator_PrinterStatus(string status)
        {
            PrinterStatus = status;
            //通知点单的端打印机的状态
            if (SystemValue.IsMainHost)
            {
                // Only the main host forwards the printer status to the connected order clients,
                // under the "notice_status" key.
                SocketServer.Instance.NoticeClientMsg("notice_status",status);
            }
            //打印机异常，播报
            if (status.Equals("异常")&&SystemValue.IsMainHost)
            {
                // The spoken alert fires only on the main host, and only when the status string
                // exactly equals the error value.
                SpeechHandle.Speek("后厨打印机异常");
            }
        }
        #region  链接切换

        /// <summary>
        /// 切换到大厅
        /// </summary>
        /// <param name="x"></param>
        void _eventAggregator_SwitchHall(WpfClientMessageEventArg x)
        {
            IsShowOrder = false;
            // The hall entry is identified by Index 1. If no item has that index, the handler
            // returns after hiding the order panel and leaves the view and the order data
            // untouched.
            RibbonToolbarItemModel item = RibbonToolbarItemList.FirstOrDefault(y => y.Index.Equals(1));
            if (item == null) return;
            item.IsChecked = true;
            LoadRegionView(item.LoadName);
            HandClearData();
        }

        /// <summary>
        /// 切换至外卖
        /// </summary>
        /// <param name="x"></param>
        void _eventAggregator_SwitchTakeAway(WpfClientMessageEventArg x)
        {
            IsShowOrder = false;
            // The take-away entry is found by its display name rather than by index.
            RibbonToolbarItemModel item = RibbonToolbarItemList.FirstOrDefault(y => y.Name.Equals("外卖"));
            if (item == null) return;
            item.IsChecked = true;
            LoadRegionView(item.LoadName);
            // ShowMainView is published before the take-away message, and that message carries
            // order id "0".
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMainView"));
            
            var msgInfo = new WpfClientMessageEventArg("TakeAwayMessages");
            msgInfo.MessageData.OrderId = "0";
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(msgInfo);
            // Order data is cleared last, after the new view and the messages are in place.
            HandClearData();
        }
        #endregion
        /// <summary>
        /// 功能按钮事件
        /// </summary>
        /// <param name="a"></param>
        void _eventAggregator_RibbonToolBaronClick(WpfClientMessageEventArg a)
        {
            AutoSendRedBag();
        }

        /// <summary>
        /// 后台执行打印查询
        /// </summary>
        /// <param name="s"></param>
        void _eventAggregator_QueryPrintEvent(bool s)
        {
            // Observable.Start runs QueryPrint on the default scheduler, so this handler returns
            // at once; the bool argument is ignored.
            Observable.Start(QueryPrint);
        }

        /// <summary>
        /// 显示底部弹出层
        /// </summary>
        /// <param name="arg"></param>
        void _eventAggregator_ShowPopup(WpfClientMessageEventArg arg)
        {
            IsShowPopup = true;
        }
        /// <summary>
        /// 控制WB的流失
        /// </summary>
        /// <param name="arg"></param>
        void _eventAggregator_WebFocus(WpfClientMessageEventArg arg)
        {
            WBFocus();
        }
        /// <summary>
        /// 隐藏屏幕键盘
        /// </summary>
        /// <param name="a"></param>
        void _eventAggregator_HideKeyboard(WpfClientMessageEventArg a)
        {
            // The keyboard is hidden by default and is shown again only when the message carries
            // IsShow set to true.
            IsShowKeyboard = Visibility.Collapsed;
            if (a.MessageData != null)
            {
                if (a.MessageData.IsShow != null)
                {
                    if (a.MessageData.IsShow)
                    {
                        IsShowKeyboard = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// 通知菜谱会更新
        /// </summary>
        /// <param name="msgArgs"></param>
        void _eventAggregator_NotifyMenuFlush(WpfClientMessageEventArg msgArgs)
        {
            // The member list view is removed and reloaded so that the region rebuilds it, and a
            // refresh notice is then published for the list.
            RegionManage.RemoveRegionView("MemberListView", "MemberContentRegion");
            RegionManage.LoadRegionView("MemberListView", "MemberContentRegion");
            _eventAggregator.GetEvent<NotifyMemberListRefresh>().Publish("刷新会员列表");
        }

		/// <summary>
		/// 触发返回事件
		/// </summary>
		private void EventFire()
		{
			// The return button is always hidden. The member view is rebuilt the same way as in
			// the menu-flush handler, but only when the member tab is the current selection.
			IsReturnBackVisible = Visibility.Collapsed;
			if (_curentSelTabName == "会员")
			{
                RegionManage.RemoveRegionView("MemberListView", "MemberContentRegion");
                RegionManage.LoadRegionView("MemberListView", "MemberContentRegion");
                _eventAggregator.GetEvent<NotifyMemberListRefresh>().Publish("刷新会员列表");
			}
		}
    }
}
