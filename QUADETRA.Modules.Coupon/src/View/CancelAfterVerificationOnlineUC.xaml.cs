/*
 * Camera-driven code check view. After MEF injects the view model, loading shows the camera panel.
 * StartCameras connects the shared ScanCodeHandler to the VideoSourcePlayer with
 * DecodeScanResultHandler as the decode callback. Each decoded string is written to tb_No on the
 * UI thread, and a non-empty one triggers the view model's CancelVerification. Closing the window
 * runs StopCameras, which releases the handler and stops the player.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;
using MiviDor.BarCode;

namespace WpfClient.Modules.Coupon.View
{
    [Export]
    [Export("CancelAfterVerificationOnlineUC", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CancelAfterVerificationOnlineUC : UserControl
    {
        public CancelAfterVerificationOnlineUC()
        {
            InitializeComponent();
            // This runs at Loaded rather than in the constructor because MEF sets property imports
            // after construction, so DataSource is null inside the constructor.
            Loaded += (sender, args) => { DataSource.ShowCameraPanel(true); };
        }

        [Import]
        public CancelAfterVerificationOnlineViewModel DataSource
        {
            get { return this.DataContext as CancelAfterVerificationOnlineViewModel; }
            set
            {
                this.DataContext = value;
            }
        }

        #region 扫描条码

        /// <summary>
        /// 开启监控
        /// </summary>
        private void StartCameras()
        {
            try
            {
                // With no camera present it returns before touching the player, so VideoSource
                // stays null and StopCameras later skips the player shutdown.
                bool IsExist = ScanCodeHandler.Instance.IsCameraExist();
                if (!IsExist)
                {
                    return;
                }
                // StartCapture receives the decode callback and returns the source the player
                // renders. Any exception in this setup is caught here and does not reach the
                // caller.
                VideoSourcePlayer.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                VideoSourcePlayer.Start();

            }
            catch (Exception ex)
            {
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            StartCameras();
        }

        /// <summary>
        /// 关闭摄像头
        /// </summary>
        private void StopCameras()
        {
            // The shared handler is disposed first. The player is then stopped only if a source
            // was assigned.
            ScanCodeHandler.Instance.Dispose();
            if (VideoSourcePlayer != null && VideoSourcePlayer.VideoSource != null)
            {
                VideoSourcePlayer.SignalToStop();
                // WaitForStop blocks until capture has ended, so VideoSource is cleared only after
                // frames stop arriving.
                VideoSourcePlayer.WaitForStop();
                VideoSourcePlayer.VideoSource = null;
            }
        }

        private void DecodeScanResultHandler(string retStr)
        {
            // Invoke runs the update on the UI thread and blocks the calling thread until it
            // finishes. An empty result still clears tb_No but does not call CancelVerification.
            Dispatcher.Invoke(new Action(() =>
            {
                tb_No.Text = retStr;
                if (!string.IsNullOrEmpty(retStr))
                {
                    DataSource.CancelVerification();
                }
            }));
        }
        #endregion
        private void MemberWin_Closing(object sender, RoutedEventArgs e)
        {
            StopCameras();
        }
    }
}
