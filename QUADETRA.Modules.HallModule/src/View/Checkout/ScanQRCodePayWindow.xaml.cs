/*
 * Payment-code window that takes a code from a camera scan or from typing in TxtWxCode. Based on
 * the code's first two digits, it passes the code to CheckOutViewModel as a WeiXinPay or AliPay
 * call. On load it focuses the text box, starts camera capture if a camera exists, and sets itself
 * as the view model's WePayView. Closing hides the view model's overlay and stops the camera. Both
 * input paths disable the text box and end in WePay, which clears the text and closes the window
 * unless the view model reports that checkout is not allowed.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region

    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using WpfClient.Modules.CommonWindow.View;
    using WpfClient.Modules.HallModule.ViewModel;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Transport.ClientService;
    using MiviDor.BarCode;

    #endregion

    /// <summary>
    ///     微信支付界面
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ScanQRCodePayWindow : Window, IWePayWindow, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        public ScanQRCodePayWindow()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            Closed += OnClosed;
        }

        [Import]
        public CheckOutViewModel DataSource
        {
            get { return this.DataContext as CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        #region  IWxWindow

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            this.TxtWxCode.Focus();
            StartCameras();
            DataSource.WePayView = this;
        }

        private void OnClosed(object sender, EventArgs eventArgs)
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
            StopCameras();
        }

        private void StartCameras()
        {
            try
            {
                // Without a camera the window still works through typed input. Any exception while
                // starting capture is logged and swallowed, so the window stays open.
                bool isExist = ScanCodeHandler.Instance.IsCameraExist();
                if (!isExist)
                    return;
                VideoSourcePlayer.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                VideoSourcePlayer.Start();
                SecondScreenWin.Instance.ShareCamera(VideoSourcePlayer.VideoSource);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message);
            }
        }

        private void StopCameras()
        {
            ScanCodeHandler.Instance.Dispose();
            if (VideoSourcePlayer != null)
            {
                VideoSourcePlayer.SignalToStop();
                // WaitForStop blocks the UI thread until capture has stopped; only after that is
                // the video source cleared.
                VideoSourcePlayer.WaitForStop();
                VideoSourcePlayer.VideoSource = null;
            }
        }

        /// <summary>
        /// Receives decode results from the capture callback and queues the payment onto the
        /// dispatcher; empty results are ignored. KeyDown is detached while WePay runs, so a key
        /// press cannot start a second payment in that time, and is attached again afterwards.
        /// </summary>
        private void DecodeScanResultHandler(string retStr)
        {
            if (string.IsNullOrEmpty(retStr))
                return;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                this.TxtWxCode.KeyDown -= TxtWxCode_OnKeyDown;
                this.TxtWxCode.IsEnabled = false;
                this.WePay(retStr);
                this.TxtWxCode.KeyDown += TxtWxCode_OnKeyDown;
            }));
        }

        private void TxtWxCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            // The length is measured on the text before the pressed key is applied, with asterisks
            // removed. For example, with 17 digits typed one more digit still passes the "< 18"
            // test, and Return then needs exactly 18.
            var authCode = this.TxtWxCode.Text.Trim().Replace("*", string.Empty);
            if (e.Key == Key.Return)
            {
                if (authCode.Length == 18)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        this.TxtWxCode.IsEnabled = false;
                        WePay(authCode);
                    }));
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage("请扫描或输入18位数字支付码","提示");
                }
            }
            else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) &&
                     authCode.Length < 18)
            {
            }
            else
            {
                e.Handled = true; // 只允许输入数字
            }
        }

        private void WePay(string authCode)
        {
            if (string.IsNullOrEmpty(authCode))
                return;
            // If the view model does not allow checkout, nothing is cleared and the window stays
            // open.
            if (!DataSource.CanSnackCheckout)
                return;
            authCode = authCode.Replace("*", string.Empty);
            // Only codes of 16 to 24 characters are routed. Other lengths, and codes whose first
            // two characters are not an integer, make no payment call but still clear the text and
            // close the window.
            if (!string.IsNullOrEmpty(authCode) && authCode.Length > 15 && authCode.Length < 25)
            {
                var start = authCode.Substring(0, 2);
                int retNum = 0;
                bool canParse = int.TryParse(start, out retNum);
                if (canParse)
                {
                    // Worked cases: an 18-character code starting with 13 goes to WeiXinPay, and
                    // one starting with 28 goes to AliPay at any routed length. A 20-character
                    // code starting with 12 falls to the last branch, which still calls WeiXinPay
                    // and logs the code.
                    if (authCode.Length == 18 && (retNum == 13 || (retNum >= 10 && retNum <= 15)))
                    {
                        DataSource.WeiXinPay(authCode);
                    }
                    else if (retNum >= 25 && retNum <= 30)
                    {
                        DataSource.AliPay(authCode);
                    }
                    else
                    {
                        DataSource.WeiXinPay(authCode);
                        SysLogsManager.Instance.AddLogs(string.Format(@"!!!带有未知开头字符的扫码结果：{0}", authCode));
                    }
                }
            }
            this.TxtWxCode.Text = string.Empty;
            Close();
        }

        /// <summary>
        /// Closing goes through the dispatcher, so this can be called from a thread other than the
        /// UI thread. Dispose here only suppresses finalization.
        /// </summary>
        public void CloseWindow()
        {
            Dispose();
            Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(Close));
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Enables or disables the code box from any thread; enabling it also gives it focus, so
        /// the next input lands there.
        /// </summary>
        public void SetPageStatus(bool isEnable)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal,
                      new System.Action(() =>
                      {
                          this.TxtWxCode.IsEnabled = isEnable;
                          if (isEnable)
                          {
                              this.TxtWxCode.Focus();
                          }
                      }));
        }

        #endregion  IWxWindow

        #region PropertyChanged 属性变更通知

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied first, so a subscriber removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion PropertyChanged 属性变更通知

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
