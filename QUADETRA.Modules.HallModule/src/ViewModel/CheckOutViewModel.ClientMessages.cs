/*
 * Handles three client messages for the checkout view: a WangPos payment notice, a refresh request
 * that resets checkout state and may enter card or QR-code checkout, and an auto-checkout success
 * notice. The WangPos and auto-checkout handlers queue their work on the dispatcher at background
 * priority, so it runs after pending UI work. The auto-checkout handler keeps the notice's code
 * and platform details in fields, then leaves the checkout view only when the pay-window flag is
 * clear and IsOrderAutoCheckedOut returns true.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using DtoMapDtoModel;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using WpfClient.Modules.HallModule.View.Checkout;
using WpfClient.Modules.HallModule.View.OrderViewWindow;
using MiviDor.XMPP;
using LorveZo.SqlServiceHelper;
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MiviDor;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public sealed partial class CheckOutViewModel : ScViewModelBase, System.IDisposable
    {
        private void WangPosProcess(WpfClientMessageEventArg a)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background,
                (System.Action)(() =>
                {
                    // An empty page URL triggers InitInterface first, so WangPosCheckout runs only
                    // after the interface is set up.
                    if (string.IsNullOrEmpty(_pageInitUrl))
                    {
                        InitInterface();
                    }

                    // The as-cast yields null for any other payload type, and that null is passed
                    // on unchecked.
                    var data = a.MessageData as MiviDor.WangPosData;

                    WangPosCheckout(data);
                }));
        }

        private void ReFreshCheckoutView(WpfClientMessageEventArg a)
        {
            // Every refresh first resets to plain checkout defaults; null data or an unmatched
            // Type leaves just these defaults.
            SomeButtonsEnable = true;
            isSnackCardCheckout = false;
            RechargeWindow.IsRechargeAutoCheckout = false;
            ShowMoneyVisible = System.Windows.Visibility.Collapsed;
            if (a.MessageData != null && a.MessageData.Type != null && a.MessageData.Type == "CardCheckout")
            {
                isSnackCardCheckout = true;
                ShowMoneyVisible = System.Windows.Visibility.Visible;
                // Card checkout starts with no member: the member view model is replaced by an
                // empty one before the member command runs with an empty argument.
                MemberInfo = "未使用";
                RespondSearchMemberDTOViewModel = new RespondSearchMemberDTOViewModel();
                MemberClickCommand.Execute("");
                // After the switch, a SetSearchBoxFocus message is published under the
                // SnackCardCheckoutSucess name.
                _eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
                    {
                        MessageData = new ScanPayModel() {Action = "SetSearchBoxFocus"}
                    });
            }

            if (a.MessageData != null && a.MessageData.Type != null && a.MessageData.Type == "ScanQRCodeCheckout")
            {
                var scanPayWindow = serviceLocator.GetInstance<ScanQRCodePayWindow>();
                // ShowDialog blocks until the window closes, so the focus message below is
                // published only afterwards.
                scanPayWindow.ShowDialog();
                _eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
                    {
                        MessageData = new ScanPayModel() {Action = "SetSearchBoxFocus"}
                    });
            }
        }

        private void AutoCheckoutNotify(WpfClientMessageEventArg a)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background,
                (System.Action)(() =>
                {
                    // Payloads that are not AutoCheckoutSuccModel are ignored.
                    var data = a.MessageData as AutoCheckoutSuccModel;
                    if (data != null)
                    {
                        // These fields are overwritten even when the check below fails.
                        _tmpCheckoutVcode = data.VCode;
                        _tmpPlatform = data.Platform;
                        _tmpPlatformId = data.PlatformId;
                        if (!IsWeixinAliPayWindowOpen &&
                            IsOrderAutoCheckedOut(_wxPayFlag,_orderid))
                        {
                            _eventAggregator.GetEvent<WpfClientMessageEvent>()
                                .Publish(new WpfClientMessageEventArg("SnackCardCheckoutSucess")
                                {
                                    MessageData =
                                        new ScanPayModel { Action = "SnackCheckoutSucess" }
                                });
                           
                            // The log entry is written before ReturnMainViewEvent is published.
                            SysLogsManager.Instance.AddLogs("DealCheckout");
                            _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                        }
                    }
                }));
        }
    
    }
}
