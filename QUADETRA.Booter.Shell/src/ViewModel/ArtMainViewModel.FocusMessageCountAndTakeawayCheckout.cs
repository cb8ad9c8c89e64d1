using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public partial class ArtMainViewModel
    {
        /// <summary>
        /// 主内容区当前视图获得键盘焦点(网页视图输入、屏幕键盘使用)
        /// </summary>
        public void WBFocus()
        {
            var view = _region == null ? null : _region.ActiveViews.Cast<object>().FirstOrDefault() as UIElement;
            if (view == null)
            {
                return;
            }
            view.Focus();
            Keyboard.Focus(view);
        }

        /// <summary>
        /// 显示遮罩层
        /// </summary>
        private void ShowBK(WpfClientMessageEventArg arg)
        {
            BlackOpacityVisible = Visibility.Visible;
        }

        /// <summary>
        /// 显示返回按钮
        /// </summary>
        private void NotifyShowReturnBtnAction(string tabName)
        {
            IsReturnBackVisible = Visibility.Visible;
        }

        /// <summary>
        /// 刷新"消息"按钮上的未处理消息数量(微信消息、呼叫服务、来电、系统消息)
        /// </summary>
        private void RefreshMsgNum()
        {
            var modelMsg = RibbonToolbarItemList == null ? null : RibbonToolbarItemList.FirstOrDefault(x => x.Name.Equals("消息"));
            if (modelMsg == null)
            {
                return;
            }
            try
            {
                const string sql = @"SELECT (SELECT COUNT(1) FROM c_wchat_messages WHERE is_new=1)
+(SELECT COUNT(1) FROM c_seat_call_records WHERE is_done=0)
+(SELECT COUNT(1) FROM c_call_records WHERE is_answer=0)
+(SELECT COUNT(1) FROM c_system_msg WHERE is_reply=false);";
                modelMsg.MessageCount = Convert.ToInt32(MySqlHelper.ExecuteScalar(sql)).ToString();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("刷新消息数量异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 第三方外卖结账：把结账参数提交给本地服务的外卖结账接口
        /// </summary>
        private void TakeawayCheckout(RequestCheckOutSubmitDTO request)
        {
            string errorMsg;
            if (!request.Excute(request, out errorMsg, UrlPathInfo.Instance.ScreenTakeawayCheckoutOnCheckoutClick))
            {
                SysLogsManager.Instance.AddLogs(string.Format("第三方外卖自动结账失败：订单{0}，{1}", request.OrderId, errorMsg));
            }
        }

        /// <summary>
        /// 已送审的第三方外卖确认后：接收审核商品，按订单来源生成结账参数并结账
        /// </summary>
        private void LocalizeThirdOrderAndCheckout(string orderId)
        {
            OrderService.AcceptAuditGoods(orderId);
            var orderFrom = OrderService.GetTakeawayOrderInfo(int.Parse(orderId)).Item1;
            RequestCheckOutSubmitDTO request;
            TakeawayService.CheckoutParameters(orderId, orderFrom, out request);
            TakeawayCheckout(request);
        }
    }
}
