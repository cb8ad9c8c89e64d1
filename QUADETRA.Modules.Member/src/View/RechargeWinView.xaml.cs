/*
 * Code-behind for the recharge payment window, which collects a payment code and passes it to the
 * view model's NetPay. Codes come from a scanner typing into TxtWxCode or from a camera. Loading
 * the window starts capture through ScanCodeHandler, shows the feed in VideoSourcePlayer and
 * shares it with the second screen. Closing the window stops and releases the camera. A decoded
 * camera result, Enter, or text reaching 18 characters each leads to NetPay, and typed codes are
 * cleared from the box first.
 */
using AForge.Video;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfClient.Modules.CommonWindow.View;
using WpfClient.Modules.Member.ViewModel;
using LorveZo.Service.Core;
using MiviDor.BarCode;

namespace WpfClient.Modules.Member.View
{
    /// <summary>
    /// RechargeWinView.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RechargeWinView : Window
    {
        public static Action<bool> startWxAction;

        [Import]
        public RechargeWinViewModel DataSource
        {
            get { return (RechargeWinViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        public RechargeWinView()
        {
            this.InitializeComponent();
          
            // Focus goes to the code box at once, so input typed by a scanner lands there without
            // a click.
            TxtWxCode.Focus();
            TxtWxCode.TextChanged += TxtWxCode_OnTextChanged;
            this.Loaded += RechargeWinView_Loaded;
            this.Closed += RechargeWinView_Closed;
        }

        void RechargeWinView_Closed(object sender, EventArgs e)
        {
            this.StopCameras();
        }

        void RechargeWinView_Loaded(object sender, RoutedEventArgs e)
        {
           
            StartCameras();
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
         
            // Close raises Closed, which stops the cameras, before the view model's own Close is
            // called.
            this.Close();
            if (this.DataSource != null)
            {
                this.DataSource.Close();
            }
           
        }

        #region 摄像头相关
        /// <summary>
        /// Returns false only when an exception occurs. When no camera exists, or the player is
        /// already running, it returns true without starting anything.
        /// </summary>
        private bool StartCameras()
        {
            var sueccess = true;
            try
            {
                var isCameraExist = ScanCodeHandler.Instance.IsCameraExist();
                if (isCameraExist)
                {
                    if (!VideoSourcePlayer.IsRunning)
                    {
                        this.VideoSourcePlayer.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                        this.VideoSourcePlayer.Start();

                        //通知第二屏投放摄像头源
                        SecondScreenWin.Instance.ShareCamera(this.VideoSourcePlayer.VideoSource);
                    }
                }
               
            }
            catch (Exception ex)
            {
                sueccess = false;
                LogHelper.Instance.LogError("充值开微信摄像头异常", ex);
            }
            return sueccess;
        }
        public void StopCameras(bool needRestart = true)
        {
            try
            {
                // Disposes the shared scan handler first. Then the player is told to stop,
                // WaitForStop blocks until it has stopped, and the source is detached. Failures
                // are logged, not thrown.
                ScanCodeHandler.Instance.Dispose();
                if (this.VideoSourcePlayer != null)
                {
                    this.VideoSourcePlayer.SignalToStop();
                    this.VideoSourcePlayer.WaitForStop();
                    this.VideoSourcePlayer.VideoSource = null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("充值关摄像头异常", ex);
            }
           
        }
        #region 扫码枪扫到
        private void TxtWxCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Surrounding spaces and every asterisk are removed, so " *12* " becomes "12"; empty
            // input is ignored.
            var authCode = this.TxtWxCode.Text.Trim().Replace("*", string.Empty);
            if (string.IsNullOrEmpty(authCode)) return;
            // A code of exactly 18 characters is sent even without Enter, while shorter codes wait
            // for Enter. The box is cleared before NetPay, so the next scan starts empty.
            if (e.Key == Key.Return || authCode.Length == 18)
            {
                this.Dispatcher.Invoke((Action)(() =>
                {
                    this.TxtWxCode.Text = string.Empty;
                    var vm = this.DataContext as RechargeWinViewModel;
                    if (vm != null)
                    {
                        vm.NetPay(authCode);
                    }
                }), null);
            }
        }

        private void TxtWxCode_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var authCode = this.TxtWxCode.Text.Trim().Replace("*", string.Empty);
            // Covers scanners that send no Enter. Once the cleaned text is exactly 18 characters
            // long, it is cleared and paid later through BeginInvoke, outside the running
            // TextChanged event.
            if (authCode.Length != 18) return;
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.TxtWxCode.Text = string.Empty;
                var vm = this.DataContext as RechargeWinViewModel;
                if (vm != null)
                {
                    vm.NetPay(authCode);
                }
            }));
        }
        #endregion

        #region 解码器返回的结果
        /// <summary>
        /// 解码器返回的数据
        /// </summary>
        /// <param name="retStr"></param>
        private void DecodeScanResultHandler(string retStr)
        {
            // Empty decoder results are dropped. Others are handled on the UI thread through
            // Invoke.
            if (string.IsNullOrEmpty(retStr))
                return;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // KeyDown is detached and the box disabled while NetPay runs, so key input cannot
                // start another payment in the meantime. KeyDown is attached again afterwards.
                TxtWxCode.KeyDown -= TxtWxCode_OnKeyDown;
                this.TxtWxCode.IsEnabled = false;
                var vm = this.DataContext as RechargeWinViewModel;
                if (vm != null)
                {
                    vm.NetPay(retStr);
                }
                TxtWxCode.KeyDown += TxtWxCode_OnKeyDown;

            }), null);

        }

        #endregion
        #endregion

    }
}
