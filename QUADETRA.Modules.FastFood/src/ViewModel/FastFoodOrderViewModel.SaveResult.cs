/*
 * Handles the server's reply after a fast-food order is saved, under the _obj lock. An empty
 * reply, a save with no checkout type, or a held order (EnumSave.挂单) clears the screen and returns
 * early; the no-checkout case first sends any returned ticket to the kitchen printer. Otherwise it
 * reloads history for card or QR payments that added goods, prints the kitchen ticket for
 * Checkout, refreshes adjusted goods and publishes the checkout event. It then uses
 * Observable.Start, which runs on a background thread, to maybe request a seat-order print before
 * clearing the UI.
 */
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.UrlPath;
using Microsoft.Practices.Prism.Commands;
using MiviDor.PrintHelper;
using System.Windows.Controls;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using MiviDor;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        private void OnSuccess(RespondCommonDTO obj)
        {
            lock (_obj)
            {
                // Cleared first so that every path, including the early returns, leaves the
                // completion flag reset.
                _bolComplete = false;
                // A reply with neither Data nor Data2 carries nothing to act on, so only the order
                // number and screen are reset.
                if (obj != null && obj.Data == null && obj.Data2 == null)
                {
                    SNum = string.Empty;
                    ClearUIData();
                    return;
                }

                if (_checkOutType == CheckoutTypeEnum.None)
                {
                    if (obj != null && obj.PrintOrder != null)//完成下单打印厨房
                    {
                        PrintManager.Instance.OrderKitchenPrint((LorveZo.DataTransportObject.Print.Order)obj.PrintOrder);
                    }

                    SNum = string.Empty;
                    ClearUIData();
                    return;
                }
                else if (obj.Data2 == EnumSave.挂单)
                {
                    // A held order clears the screen only when the server reports "success";
                    // otherwise the goods stay on screen.
                    if (obj.Data == "success")
                    {
                        CheckoutTipText = "挂单成功";
                        IsShowCheckoutTip = Visibility.Visible;

                        SNum = string.Empty;
                        ClearUIData();
                    }
                    return;
                }

                // Goods not yet in the order history count as new; isChangeGood also requires
                // JoinStore on such an item.
                var hasNewGoods = CurrentGoods.Any(s => s.IsNotHistory);
                var isChangeGood = CurrentGoods.Any(p => p.IsNotHistory && p.JoinStore);


                //如果是餐饮消费
                if (obj.Data2 == EnumSave.订单)
                {
                    if ((_checkOutType == CheckoutTypeEnum.Card || _checkOutType == CheckoutTypeEnum.ScanQR) && hasNewGoods)
                    {
                        LoadHistoryOrderInfo();
                    }
                }

                if (_checkOutType == CheckoutTypeEnum.Checkout)
                {
                    if (obj.PrintOrder != null)//完成下单打印厨房
                    PrintManager.Instance.OrderKitchenPrint((LorveZo.DataTransportObject.Print.Order)obj.PrintOrder);
                }

                if (_checkOutType == CheckoutTypeEnum.Card || _checkOutType == CheckoutTypeEnum.ScanQR)
                {
                    // Clearing both flags makes the background print condition false, so card and
                    // QR payments never request a seat-order print.
                    hasNewGoods = false;
                    obj.isPrint = false;
                }

                //菜品调整商品相同后去掉不同的最后一个商品 刷新UI
                if (isChangeGood)
                {
                    RefreshGoodListStatus();
                }
                _isChangeFee = false;
                // Copied into a local so the background closure uses the order id as it was at
                // this point.
                string orderId = _orderId;
                PublishCheckoutEvent();
                Observable
                    .Start(() =>
                    {
                        #region 打印小票
                        //pos端下单
                        if ((orderId != "0" && obj.isPrint) || hasNewGoods)
                        {
                            if (_checkOutType != CheckoutTypeEnum.ScanQR && _checkOutType != CheckoutTypeEnum.Card && _checkOutType != CheckoutTypeEnum.Checkout)
                            {
                                // The synchronous HTTP print request here runs off the UI thread
                                // because it sits inside Observable.Start.
                                string requestUri = string.Format("action=seat_order&order_id={0}", orderId);
                                JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.CPrintersManagerCallPrint, requestUri, 0);

                                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);//点单项消失

                                // Printed items are marked as history so a later save does not
                                // count them as new again.
                                CurrentGoods.Where(p => p.IsNotHistory).ToList().ForEach(p => p.IsNotHistory = false);//点单状态隐藏
                            }

                        }

                        if (obj.Data == "success")
                        {
                            SNum = string.Empty;
                        }
                        #endregion
                        // Runs after the print request, so the screen clears only once printing
                        // has finished or been skipped.
                        ClearUIData();
                    });
            }

        }



    }
}
