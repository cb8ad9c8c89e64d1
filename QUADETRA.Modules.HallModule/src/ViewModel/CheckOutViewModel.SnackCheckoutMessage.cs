/*
 * Handles a snack card or QR-code checkout message by resetting the checkout state, loading the
 * order and checkout source from the message, then initialising the page and starting a weight
 * check, all in an asynchronous step.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Threading;
using LorveZo.Tool.DataTool;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.Config;
using LorveZo.SqlServiceHelper.Model;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;

namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 结账VM。
    /// </summary>
    public sealed partial class CheckOutViewModel : ScViewModelBase, IDisposable
    {
        /// <summary>
        /// 快餐会员卡结账和扫码结账。
        /// </summary>
        /// <param name="arg"></param>
        private void OnSnackCheckoutMessage(SnackCheckoutMessageEventArg arg)
        {
            // Set on the calling thread, before the asynchronous step begins.
            SomeButtonsEnable = true;
            // The body runs when subscribed, and the empty error handler discards any exception it
            // throws.
            Observable.ToAsync(() =>
                {
                    // Both modes are cleared first, so when Type matches neither, both stay false
                    // and CanSnackCheckout is left unchanged.
                    isSnackCardCheckout = false;
                    isSnackScanQRCodeCheckout = false;
                    View.OrderViewWindow.RechargeWindow.IsRechargeAutoCheckout = false;
                    if (arg.MessageData != null && arg.MessageData.Type != null && arg.MessageData.Type == "ScanQRCodeCheckout")
                    {
                        isSnackScanQRCodeCheckout = true;
                        CanSnackCheckout = false;
                    }
                    if (arg.MessageData != null && arg.MessageData.Type != null && arg.MessageData.Type == "CardCheckout")
                    {
                        isSnackCardCheckout = true;
                        CanSnackCheckout = false;
                    }

                    // Index 0 holds the order id and index 1 a CheckoutEnum name; an unknown name
                    // makes Enum.Parse throw, which stops the remaining steps.
                    string[] param = (string[])arg.MessageData.Data;

                    strUserVoice = "F";
                    strUseCoupon = "F";

                    _orderid = param[0];

                    _seatId = string.Empty;

                    //快餐结账
                    SystemValue.CheckoutSource = (CheckoutEnum)Enum.Parse(typeof(CheckoutEnum), param[1]);

                    _industryType = IndustryType.Snack;
                    EatingName = string.Empty; //快餐结账方式已定，不需要此属性

                    // Called only after the order id, seat and industry type above are assigned.
                    InitPageData();

                    //调用底层称重服务
                    CheckWeight();

                })().Subscribe(prop => { }, ex => { });
        }
    }
}
