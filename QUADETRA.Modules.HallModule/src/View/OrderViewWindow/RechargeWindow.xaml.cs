/*
 * Code-behind for a recharge window that takes an amount and a Weixin or Ali payment code, either
 * typed into a box or decoded from a camera feed. Amount input is filtered to digits and dots, at
 * most two decimals and a value of at most 1,000,000. A code that reaches 18 characters, or is
 * followed by Return, disables its box and goes to the view model's pay method; the view model
 * gets this window as RechargePayView and can call SetPageStatus and CloseWindow on it. Prism
 * events switch between the two camera players, and closing stops the cameras and publishes
 * RechargeReturnEvent.
 */
#region usings

using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using AForge.Controls;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;
using WpfClient.Modules.CommonWindow.View;
using System.Reflection;
using MiviDor.BarCode;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.Config;

#endregion

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// RechargeWindow.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RechargeWindow : Window,  INetPayWindow, IDisposable
    {
        /// <summary>
        /// MEF injects the view model and it is stored only as DataContext, so bindings and this
        /// property read the same object; the cast throws if DataContext holds another type.
        /// </summary>
        [Import]
        public RechargeViewModel DataSource
        {
            get { return (RechargeViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Static, like the three fields below, so each new window can unsubscribe the delegate a
        /// previous window registered before replacing it.
        /// </summary>
        static public Action<bool> startWxAction;

        static public Action<bool> startAliAction;

        static public StartWxCameraEvent startWxEvent;

        static public StartAliCameraEvent startAliEvent;

        [Import]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Static so the flag set by CloseWindow can still be read after this window has closed.
        /// </summary>
        static public bool IsRechargeAutoCheckout = false;

        public RechargeWindow()
        {
            InitializeComponent();
            // TextChanged is wired here so that any text change that brings the code to 18
            // characters starts payment without waiting for a key event.
            TxtWxCode.TextChanged += TxtWxCode_OnTextChanged;
            TxtAliCode.TextChanged += TxtAliCode_OnTextChanged;
        }

        #region 事件

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
             GC.SuppressFinalize(this);
             // Close raises Closed, so Window_Closed still stops the cameras and publishes
             // RechargeReturnEvent when the user cancels.
             Close();
        }

        /// <summary>
        /// A paste gets through only when it carries string data made of digits and dots; any other
        /// data, and empty text, is cancelled.
        /// </summary>
        private void tbxRechargeAmount_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string content = (string)e.DataObject.GetData(typeof(string));
                if (!isNumberic(content))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Returns true only for non-empty text whose characters are all digits or '.'; the number
        /// of dots is not checked, so "1.2.3" returns true.
        /// </summary>
        public static bool isNumberic(string _string)
        {
            if (string.IsNullOrEmpty(_string))
                return false;
            foreach (char c in _string)
            {
                if (!char.IsDigit(c) && c != '.')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Space is blocked at key level, and the text filter below handles the other characters.
        /// </summary>
        private void tbxRechargeAmount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        /// <summary>
        /// Builds the text as it would look after insertion at the caret and refuses the input if
        /// that result breaks a rule.
        /// </summary>
        private void tbxRechargeAmount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!isNumberic(e.Text))
            {
                e.Handled = true;
            }
            else
            {
                var tbx = e.Source as TextBox;
                string str = tbx.Text.Insert(tbx.CaretIndex, e.Text);
                if (str.Contains('.'))
                {
                    var numberindex = str.IndexOf('.');
                    // The substring starts at the dot and drops the last character, so its length
                    // passes 2 only on a third decimal: "12.345" gives ".34" (length 3) and is
                    // refused, while "12.34" gives ".3" and passes.
                    var leftvalue = str.Substring(numberindex, str.Length - 1 - numberindex);
                    if (!string.IsNullOrEmpty(leftvalue) && leftvalue.Length > 2)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // Only a value that parses and exceeds 1,000,000 is refused; 1000000 itself is
                // allowed, and text that does not parse is not refused by this check.
                var limitMaxCash = 1000000;
                double value;
                if (double.TryParse(str, out value) && value > limitMaxCash)
                {
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
        }

        /// <summary>
        /// Hides the view model's overlay and stops both cameras; passing true makes StopCameras
        /// publish RechargeReturnEvent.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            DataSource.BlackOpacityVisible2 = Visibility.Collapsed;
            StopCameras(true);
        }

        /// <summary>
        /// Payment starts on Return or once the code, trimmed and with '*' removed, is 18
        /// characters long; the box is disabled first so that it takes no more input while the view
        /// model handles the code.
        /// </summary>
        private void TxtWxCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            string authCode = TxtWxCode.Text.Trim().Replace("*", string.Empty);
            if (string.IsNullOrEmpty(authCode)) return;
            if (e.Key == Key.Return || authCode.Length == 18)
            {
                // Dispatcher.Invoke called on the UI thread runs the action at once, so the pay
                // call finishes before the handler returns.
                Dispatcher.Invoke(new Action(() =>
                {
                    TxtWxCode.IsEnabled = false;
                    WePay(authCode);
                }));
            }
        }

        private void TxtAliCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            string authCode = TxtAliCode.Text.Trim().Replace("*", string.Empty);
            if (string.IsNullOrEmpty(authCode)) return;
            if (e.Key == Key.Return || authCode.Length == 18)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    TxtAliCode.IsEnabled = false;
                    AliPay(authCode);
                }));
            }
        }

        /// <summary>
        /// Unlike the key handler, this needs exactly 18 characters and queues payment with
        /// BeginInvoke, so it runs only after the current text change has finished.
        /// </summary>
        private void TxtWxCode_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string authCode = TxtWxCode.Text.Trim().Replace("*", string.Empty);
            if (authCode.Length != 18) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TxtWxCode.IsEnabled = false;
                WePay(authCode);
            }));
        }

        private void TxtAliCode_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string authCode = TxtAliCode.Text.Trim().Replace("*", string.Empty);
            if (authCode.Length != 18) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                TxtAliCode.IsEnabled = false;
                AliPay(authCode);
            }));
        }

        #endregion
       
        #region method

        /// <summary>
        /// The box is cleared after the code is handed over; the TextChanged this raises sees
        /// length 0 and does not pay a second time.
        /// </summary>
        private void AliPay(string authCode)
        {
            if (string.IsNullOrEmpty(authCode)) return;
            authCode = authCode.Replace("*", string.Empty);
            if (!string.IsNullOrEmpty(authCode))
            {
                DataSource.AliPay(authCode);
            }
            TxtAliCode.Text = string.Empty;
        }

        /// <summary>
        /// Same steps as AliPay, with the Weixin box and the view model's WeiXinPay.
        /// </summary>
        private void WePay(string authCode)
        {
            if (string.IsNullOrEmpty(authCode)) return;
            authCode = authCode.Replace("*", string.Empty);
            if (!string.IsNullOrEmpty(authCode))
            {
                DataSource.WeiXinPay(authCode);
            }
            TxtWxCode.Text = string.Empty;
        }

        /// <summary>
        /// Returns without doing anything if there is no camera or the Weixin player is already
        /// running; otherwise it starts capture with the Weixin decode callback and shares the same
        /// source with SecondScreenWin. Errors are only written to the console.
        /// </summary>
        private void StartWeixinCameras()
        {
            try
            {
                bool isExist = ScanCodeHandler.Instance.IsCameraExist();
                if (!isExist)
                {
                    return;
                }
                if (VideoSourcePlayerWeixin.IsRunning) return;
                VideoSourcePlayerWeixin.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandlerWeixin);
                VideoSourcePlayerWeixin.Start();
                SecondScreenWin.Instance.ShareCamera(VideoSourcePlayerWeixin.VideoSource);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same as StartWeixinCameras but for the Ali player and without the already-running check,
        /// so a second call assigns a new capture source to the player.
        /// </summary>
        private void StartAliCameras()
        {
            try
            {
                bool isExist = ScanCodeHandler.Instance.IsCameraExist();
                if (!isExist)
                {
                    return;
                }
                VideoSourcePlayerAli.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandlerAli);
                VideoSourcePlayerAli.Start();
                SecondScreenWin.Instance.ShareCamera(VideoSourcePlayerAli.VideoSource);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Disposes the shared scan handler before stopping the players; each player is signalled,
        /// waited on until it stops, then given a null source. Errors are recorded through
        /// SystemValue and not rethrown.
        /// </summary>
        public void StopCameras(bool needRestart = true)
        {
            try
            {
                ScanCodeHandler.Instance.Dispose();
                if (null != VideoSourcePlayerWeixin)
                {
                    VideoSourcePlayerWeixin.SignalToStop();
                    // wait for
                    VideoSourcePlayerWeixin.WaitForStop();
                    // set videosource
                    VideoSourcePlayerWeixin.VideoSource = null;
                }
                if (null != VideoSourcePlayerAli)
                {
                    VideoSourcePlayerAli.SignalToStop();
                    // wait for
                    VideoSourcePlayerAli.WaitForStop();
                    // set videosource
                    VideoSourcePlayerAli.VideoSource = null;
                }
                // RechargeReturnEvent is skipped only when the caller passes false; Window_Closed
                // passes true.
                if (needRestart)
                {
                    EventAggregator.GetEvent<RechargeReturnEvent>().Publish(true);
                }
            }
            catch (Exception exception)
            {
                SystemValue.RecordAlertInfoLog(exception.StackTrace, exception.Message, false);
            }
        }

        /// <summary>
        /// Camera decode callback. KeyDown is detached while AliPay runs, so a key event during the
        /// pay call cannot start a second payment from the box, and it is attached again
        /// afterwards; Invoke blocks the callback's caller until this finishes.
        /// </summary>
        private void DecodeScanResultHandlerAli(string retStr)
        {
            if (string.IsNullOrEmpty(retStr)) return;

            Dispatcher.Invoke(new Action(() =>
            {
                TxtAliCode.KeyDown -= TxtAliCode_OnKeyDown;
                TxtAliCode.IsEnabled = false;
                AliPay(retStr);
                TxtAliCode.KeyDown += TxtAliCode_OnKeyDown;
            }));
        }

        /// <summary>
        /// Same as the Ali handler, for the Weixin box and WePay.
        /// </summary>
        private void DecodeScanResultHandlerWeixin(string retStr)
        {
            if (string.IsNullOrEmpty(retStr)) return;

            Dispatcher.Invoke(new Action(() =>
            {
                TxtWxCode.KeyDown -= TxtWxCode_OnKeyDown;
                TxtWxCode.IsEnabled = false;
                WePay(retStr);
                TxtWxCode.KeyDown += TxtWxCode_OnKeyDown;
            }));
        }
        #endregion

        /// <summary>
        /// Stops both players while custom pay is selected; unlike StopCameras, it does not dispose
        /// the scan handler or publish an event.
        /// </summary>
        private void btnCustomPay_Checked(object sender, RoutedEventArgs e)
        {
            if (null != VideoSourcePlayerWeixin)
            {
                VideoSourcePlayerWeixin.SignalToStop();
                // wait for
                VideoSourcePlayerWeixin.WaitForStop();
                // set videosource
                VideoSourcePlayerWeixin.VideoSource = null;
            }
            if (null != VideoSourcePlayerAli)
            {
                VideoSourcePlayerAli.SignalToStop();
                // wait for
                VideoSourcePlayerAli.WaitForStop();
                // set videosource
                VideoSourcePlayerAli.VideoSource = null;
            }
        }

        /// <summary>
        /// Focuses the member number box, subscribes the two camera-switch actions, and then gives
        /// the view model this window as RechargePayView.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TxtMemberNum.Focus();
            TxtMemberNum.BorderBrush = (SolidColorBrush)(new BrushConverter().ConvertFromString("#e6e6e6"));
            // The delegate a previous window stored is unsubscribed before the static field is
            // overwritten; if it were not, that delegate would stay subscribed and keep acting on
            // the earlier window's players.
            if (null != startWxEvent)
            {
                startWxEvent.Unsubscribe(startWxAction);
            }
            // Starting the Weixin camera first stops the Ali player, so only one player holds a
            // capture source at a time.
            startWxAction = a =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (null != VideoSourcePlayerAli)
                    {
                        VideoSourcePlayerAli.SignalToStop();
                        // wait for
                        VideoSourcePlayerAli.WaitForStop();
                        // set videosource
                        VideoSourcePlayerAli.VideoSource = null;
                    }
                    StartWeixinCameras();
                }));
            };
            startWxEvent = EventAggregator.GetEvent<StartWxCameraEvent>();
            startWxEvent.Subscribe(startWxAction);

            if (null != startAliEvent)
            {
                startAliEvent.Unsubscribe(startAliAction);
            }
            // Mirror of the Weixin action: it stops the Weixin player and then starts Ali capture.
            startAliAction = a =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (null != VideoSourcePlayerWeixin)
                    {
                        VideoSourcePlayerWeixin.SignalToStop();
                        // wait for
                        VideoSourcePlayerWeixin.WaitForStop();
                        // set videosource
                        VideoSourcePlayerWeixin.VideoSource = null;
                    }
                    StartAliCameras();
                }));
            };
            startAliEvent = EventAggregator.GetEvent<StartAliCameraEvent>();
            startAliEvent.Subscribe(startAliAction);
            DataSource.RechargePayView = this;
        }

        /// <summary>
        /// Stores the flag in the static field, removes the camera subscriptions through Dispose,
        /// and then closes, which runs Window_Closed.
        /// </summary>
        public void CloseWindow(bool rechargeAutoCheckout)
        {
            IsRechargeAutoCheckout = rechargeAutoCheckout;
            Dispose();
            Close();
        }

        /// <summary>
        /// Uses Dispatcher.Invoke so it can be called from any thread; isWeixin picks which code
        /// box is enabled or disabled, and enabling a box also focuses it for the next code.
        /// </summary>
        public void SetPageStatus(bool isEnable, bool isWeixin)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (isWeixin)
                {
                    TxtWxCode.IsEnabled = isEnable;
                    if (isEnable)
                    {
                        TxtWxCode.Focus();
                    }
                }
                else
                {
                    TxtAliCode.IsEnabled = isEnable;
                    if (isEnable)
                    {
                        TxtAliCode.Focus();
                    }
                }
            }));
        }

        /// <summary>
        /// Removes the static camera subscriptions; Dispose(bool) does no work beyond that.
        /// </summary>
        public void Dispose()
        {
            if (null != startWxEvent)
            {
                startWxEvent.Unsubscribe(startWxAction);
            }
            if (null != startAliEvent)
            {
                startAliEvent.Unsubscribe(startAliAction);
            }
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        /// <summary>
        /// Focus is queued at Render priority instead of being set at once, so it takes effect
        /// after the current Checked handling has completed; the Ali handler below does the same.
        /// </summary>
        private void btnWeixinPay_Checked(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => TxtWxCode.Focus()));
        }

        private void btnAliPay_Checked(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => TxtAliCode.Focus()));
        }
    }
}
