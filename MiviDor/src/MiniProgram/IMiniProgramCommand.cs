/*
 * Declares the calls the service makes for WeChat server messages. Each order or checkout call
 * takes a WXMsgModel and returns a string.
 */
using LorveZo.DataTransportObject.WXSocketModel;
using LorveZo.SqlServiceHelper.Model;

namespace MiviDor.MiniProgram
{
    /// <summary>
    /// 微信服务器交互接口
    /// </summary>
    public interface IMiniProgramCommand
    {
        /// <summary>
        /// Like the other message handlers here, it returns its answer as a string instead of a
        /// typed result.
        /// </summary>
        string AddSeatOrder(WXMsgModel data);

        string GetOrderInfo(WXMsgModel data);

        string Checkout(WXMsgModel data);

        string AddSnackOrder(WXMsgModel data);

        /// <summary>
        /// Init is configured by an IndustryType, not by a message, and returns nothing.
        /// </summary>
        void Init(IndustryType type);

        /// <summary>
        /// 预约时验证只开单信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        string SeatOrderCheck(WXMsgModel data);

        /// <summary>
        /// 预约时只保存订单信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        string SeatOrderWithEarnest(WXMsgModel data);
    }
}
