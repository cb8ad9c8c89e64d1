/*
 * Modal payment window that takes a payment code from a camera scan or from typing into TxtWxCode
 * and hands it to the view model. WePay picks WeiXinPay or AliPay from the code's first two
 * digits. Loading focuses the box, starts the camera and subscribes to QrPayOverEvent, whose
 * result becomes the DialogResult. Closing stops the camera. DataSource.PayingCode is shared with
 * the view model and stops the same code from being sent twice in a row. SetPageStatus and
 * CloseWindow run their work through the dispatcher, so they can be called from any thread.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using AForge.Controls;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using WpfClient.Modules.CommonWindow.View;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// Interaction logic for EarnestQRCodePayWin.xaml
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EarnestQRCodePayWin : Window, IDisposable, INotifyPropertyChanged
    {
        public EarnestQRCodePayWin()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Closed += OnClosed;
        }

        void DataSource_QrPayOverEvent(bool paySuccess)
        {
            // BeginInvoke queues the assignment on the window's dispatcher, so it runs on the UI
            // thread whatever thread raises the event. In WPF, setting DialogResult closes a
            // window that was opened with ShowDialog.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                this.DialogResult = paySuccess;
            }));
        }

        /// <summary>
        /// MEF injects the view model, and the property keeps it only as the DataContext, so the
        /// XAML bindings and this code share one instance.
        /// </summary>
        [Import]
        public EarnestQRCodePayWinViewModel DataSource
        {
            get { return DataContext as EarnestQRCodePayWinViewModel; }
            set { DataContext = value; }
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            TxtWxCode.Focus();
            // The camera starts before the pay event is subscribed, so a very fast scan is
            // processed before a result handler exists.
            StartCameras();
            DataSource.QrPayOverEvent += DataSource_QrPayOverEvent;
        }

        private void OnClosed(object sender, EventArgs eventArgs)
        {
            StopCameras();
        }

        /// <summary>
        /// 启动摄像头
        /// </summary>
        private void StartCameras()
        {
            try
            {
                //摄像头检测
                var isExit = MiviDor.BarCode.ScanCodeHandler.Instance.IsCameraExist();
                // Without a camera the method returns quietly, and only keyboard entry stays
                // available.
                if (!isExit) return;

                VideoSourcePlayer.VideoSource = MiviDor.BarCode.ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                VideoSourcePlayer.Start();
                // The second screen is given the same video source, so both displays show the one
                // capture.
                SecondScreenWin.Instance.ShareCamera(this.VideoSourcePlayer.VideoSource);
            }
            catch (Exception ex)
            {
                // Camera failures are only logged, and the window stays open for typed codes.
                SysLogsManager.Instance.AddLogs(ex.Message);
            }
        }


        /// <summary>
        /// 停止摄像头
        /// </summary>
        private void StopCameras()
        {
            // The shared scan handler is disposed first, then the player is stopped. WaitForStop
            // blocks until its capture thread ends.
            MiviDor.BarCode.ScanCodeHandler.Instance.Dispose();

            if (VideoSourcePlayer != null)
            {
                this.VideoSourcePlayer.SignalToStop();
                this.VideoSourcePlayer.WaitForStop();
                this.VideoSourcePlayer.VideoSource = null;
            }
        }

        #region 摄像头包含解析空间
        /// <summary>
        /// 解析扫描出来的二维码
        /// </summary>
        /// <param name="retStr"></param>
        private void DecodeScanResultHandler(string retStr)
        {
            // Empty scan results are dropped before any dispatching.
            if (string.IsNullOrEmpty(retStr)) return;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    // KeyDown is detached and the box disabled while WePay runs, so typed input
                    // cannot start a second payment. The box stays disabled afterwards;
                    // SetPageStatus(true) is the shown way to enable it again.
                    this.TxtWxCode.KeyDown -= TxtWxCode_OnKeyDown;
                    this.TxtWxCode.IsEnabled = false;
                    WePay(retStr);
                    this.TxtWxCode.KeyDown += TxtWxCode_OnKeyDown;
                }));
        }
        #endregion
        private void TxtWxCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Surrounding spaces and every '*' are removed before the length is checked, so
            // "12**34" counts as 4 characters.
            var authCode = TxtWxCode.Text.Trim().Replace("*", string.Empty);
            if (e.Key == Key.Return)
            {
                // Return submits only when exactly 18 characters remain; any other length shows
                // the prompt instead.
                if (authCode.Length == 18) //微信
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.TxtWxCode.IsEnabled = false;
                        WePay(authCode);
                    }));
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage("请扫描或输入18位数字支付码", "提示");
                }
            }
            else if (!((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || // 数字小键盘
                      (e.Key >= Key.D0 && e.Key <= Key.D9)) //字母键数字
                     || authCode.Length >= 18)
            {
                // Any key that is neither a keyboard-row digit nor a keypad digit is swallowed. So
                // is every further digit once 18 characters are in the box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 微信支付
        /// </summary>
        /// <param name="authCode"></param>
        private void WePay(string authCode)
        {
            // A code equal to the last one attempted is ignored. PayingCode is updated before the
            // empty check, so an empty code also resets it.
            if (authCode == DataSource.PayingCode) return;
            DataSource.PayingCode = authCode;
            if (string.IsNullOrEmpty(authCode)) return;
            authCode = authCode.Replace("*", string.Empty);
            if (!string.IsNullOrEmpty(authCode))
            {
                // Only codes 16 to 24 characters long are routed. Others, and codes whose first
                // two characters are not numeric, fall through, and the box is simply cleared.
                if (authCode.Length > 15 && authCode.Length < 25)
                {
                    var typeHead = authCode.Substring(0, 2);
                    int type = 0;
                    if (int.TryParse(typeHead, out type))
                    {
                        // Example: "134567890123456789" has 18 characters and prefix 13, so it
                        // goes to WeiXinPay. A 20-character code starting with "28" goes to
                        // AliPay.
                        if (authCode.Length == 18 && (type == 13 || (type >= 10 && type <= 15)))// 微信
                        {
                            DataSource.WeiXinPay(authCode, false);
                        }
                        else if (type >= 25 && type <= 30) // 支付宝
                        {
                            DataSource.AliPay(authCode, false);
                        }
                        else
                        {
                            // An unrecognised prefix, such as an 18-character code starting with
                            // "16", is still sent as a WeChat payment and also logged.
                            DataSource.WeiXinPay(authCode, false);
                            SysLogsManager.Instance.AddLogs(string.Format("!!!带有未知开头字符的扫码结果：{0}", authCode));
                        }
                    }
                }
            }
            //清掉之前的二维码
            this.TxtWxCode.Text = string.Empty;
        }

        public void CloseWindow()
        {
            Dispose();
            // Dispose runs first, on the calling thread; Close is then run synchronously on the UI
            // thread.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(Close));
        }
        public void Dispose()
        {
            // Dispose only suppresses finalization. The camera is stopped by the Closed handler,
            // not here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Lets the view model enable or disable entry from any thread. Enabling also returns focus
        /// to the code box for the next scan.
        /// </summary>
        public void SetPageStatus(bool isEnable)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.TxtWxCode.IsEnabled = isEnable;
                if (isEnable)
                {
                    this.TxtWxCode.Focus();
                }
            }));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            // Copying the handler first keeps an unsubscribe on another thread from causing a null
            // call between the check and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which stops the camera.
            Close();
        }
    }
}
