using System;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using System.Windows;

using LorveZo.WpfClient.Booter.Shell.View;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.DataTransportObject.Hall.Order;
using System.Reflection;
using System.Windows.Threading;
using LorveZo.Tool.MefTool;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.Member;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public partial class ArtMainViewModel : ScViewModelBase
    {

        /// <summary>
        /// 跳转第三方应用
        /// </summary>
        private void JumpLink(WpfClientMessageEventArg t)
        {

            IsShowOrder = false;
            var webItem = RibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("后台管理"));
            // The flag stays true only while this jump is in progress and is cleared after the
            // ShowMemberUrl message is published.
            _bolLinkGoTo = true;
            if (webItem != null)
            {
                WebShow = Visibility.Visible;
                NavShow = Visibility.Collapsed;
                IsReturnBackVisible = Visibility.Collapsed;
                LoadRegionView(webItem.LoadName);
            }

            // "系统设置" is checked first as the default; the branches below check a more specific tab
            // for platform or app-centre links.
            var item = WebRibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("系统设置"));
            //赋初值
            if (item != null)
            {
                item.IsChecked = true;
            }
            // The "meituan", "ele" and "baidu" links land on the "云餐厅" tab and "thirdpart_buy" on
            // "应用中心"; any other Param keeps the default.
            if (t.MessageData.Param == "meituan" || t.MessageData.Param == "ele" || t.MessageData.Param == "baidu")
            {
                var yunItem = WebRibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("云餐厅"));
                if (yunItem != null)
                {
                    yunItem.IsChecked = true;
                }
            }
            else if (t.MessageData.Param == "thirdpart_buy")
            {
                var yingItem = WebRibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("应用中心"));
                if (yingItem != null)
                {
                    yingItem.IsChecked = true;
                }
            }

            var eventx = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            WpfClientMessageEventArg msg = new WpfClientMessageEventArg("ShowMemberUrl");
            // Param is used directly as a key into _dictTips, so a value with no entry throws
            // before the message is published and _bolLinkGoTo is never reset to false.
            msg.MessageData.Url = _dictTips[t.MessageData.Param];
            msg.MessageData.NetStates = NetStatus;
            eventx.Publish(msg);
            _bolLinkGoTo = false;
        }


        private void CreateOrder()
        {
            var tag = new Tuple<string, string>(_tmpSelectViewModel.ReservationId, _tmpSelectViewModel.SeatId);

            _eventAggregator.GetEvent<ReservationCreateOrderEvent>().Publish(tag);

            // The selection is cleared after publishing, so CanCreateOrderExecute returns false
            // until another reservation is selected.
            _tmpSelectViewModel = null;
        }


        private bool CanCreateOrderExecute()
        {

            return _tmpSelectViewModel != null;
        }

        /// <summary>
        /// 上一页数据
        /// </summary>
        private void BackRollBackOrder()
        {
            // The page index is changed before the request is built, since AsyncInitRollBackData
            // is given only the seat and the index is not passed to it.
            _rollBackPageIndex--;
            var asyncResult = AsyncInitRollBackData(new RequestCommonDTO() { Data = _seatId });

            this.ExecuteRequest(asyncResult, AM =>
            {
                RespondRollBackDTOViewModel = (DtoMapDtoModel.RespondRollBackDTOViewModel)AM.Data;
            });
        }

        /// <summary>
        /// 下一页数据
        /// </summary>
        private void NextRollBackOrder()
        {
            // There is no upper bound here, so paging past the last page depends on what the
            // request returns.
            _rollBackPageIndex++;
            var asyncResult = AsyncInitRollBackData(new RequestCommonDTO() { Data = _seatId });
            this.ExecuteRequest(asyncResult, AM =>
            {
                RespondRollBackDTOViewModel = (DtoMapDtoModel.RespondRollBackDTOViewModel)AM.Data;
            });
        }


        /// <summary>
        /// 关闭
        /// </summary>
        private void ProcessCommandExecute()
        {
            CloseSystem("shutdown");
        }

        private void UpdateMsg(bool s)
        {
            RefreshMsgNum();
        }
    }
}
