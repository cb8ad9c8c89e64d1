using System;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using AForge.Video;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using MiviDor.BarCode;
using MiviDor.Printer;
using MiviDor.XMPP;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using System.Windows.Threading;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.HallModule.View.Checkout
{
    /// <summary>
    /// WePayWindow.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WePayWindow : Window, IWePayWindow, IDisposable
    {
        public WePayWindow()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            Closed += OnClosed;
        }
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            TxtWxCode.Focus();
            StartCameras();//摄像头扫码支付

            DataSource.WePayView = this;
            DataSource.IsWeixinAliPayWindowOpen = true;
        }

        [Import]
        public ViewModel.CheckOutViewModel DataSource
        {
            get { return this.DataContext as ViewModel.CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        private SubscriptionToken dealCheckoutToken;

        private void OnClosed(object sender, EventArgs eventArgs)
        {
            DataSource.BlackOpacityVisible = Visibility.Collapsed;
            StopCameras();
            DataSource._eventAggregator.GetEvent<WpfClientMessageEvent>().Unsubscribe(dealCheckoutToken);
        }

        #region 条码扫描

        /// <summary>
        ///     启动摄像头扫描二维码
        /// </summary>
        private void StartCameras()
        {
            //开启摄像头扫描
            try
            {
                var hasCama = ScanCodeHandler.Instance.IsCameraExist();
                if (!hasCama)
                {
                    return;
                }

                // The decode callback is bound here, so each call to StartCameras starts a fresh
                // capture, for example when returning from the QR view.
                VideoSourcePlayer.VideoSource = ScanCodeHandler.Instance.StartCapture(DecodeScanResultHandler);
                VideoSourcePlayer.Start();

                // The same video source is mirrored on the second screen so the guest sees the
                // camera picture.
                WpfClient.Modules.CommonWindow.View.SecondScreenWin.Instance.ShareCamera(VideoSourcePlayer.VideoSource);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     停止摄像头扫描二维码
        /// </summary>
        private void StopCameras()
        {
            // The scanner singleton is disposed before the player is stopped; StartCameras
            // requests a new capture from the same instance.
            ScanCodeHandler.Instance.Dispose();
            if (VideoSourcePlayer != null)
            {
                VideoSourcePlayer.SignalToStop();
                VideoSourcePlayer.WaitForStop();
                VideoSourcePlayer.VideoSource = null;
            }
        }

        private void DecodeScanResultHandler(string retStr)
        {
            if (string.IsNullOrEmpty(retStr))
                return;

            // The camera callback is off the UI thread; the KeyDown handler is detached during
            // payment so a keyboard Enter cannot start a second payment for the same code.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // IsEnabled stays false after WePay returns; it is re-enabled only through
                // SetPageStatus.
                TxtWxCode.KeyDown -= TxtWxCode_OnKeyDown;
                TxtWxCode.IsEnabled = false;
                WePay(retStr);
                TxtWxCode.KeyDown += TxtWxCode_OnKeyDown;
            }));
        }

        private void TxtWxCode_OnKeyDown(object sender, KeyEventArgs e)
        {
            string authCode = TxtWxCode.Text.Trim().Replace("*", string.Empty);
            //处理键盘事件
            if (e.Key == Key.Return)
            {
                // Only an 18-digit code is submitted on Enter; any other length shows the prompt
                // and leaves the box enabled for correction.
                if (authCode.Length == 18)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        TxtWxCode.IsEnabled = false;
                        WePay(authCode);
                    }));
                }
                else
                {
                    HttpBaseHelper.Instance.ShowMessage("请扫描或输入18位数字支付码", "提示");
                    return;
                }
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) && authCode.Length < 18)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        private void WePay(string authCode)
        {
            if (string.IsNullOrEmpty(authCode))
                return;
            authCode = authCode.Replace("*", string.Empty);
            if (!string.IsNullOrEmpty(authCode) && authCode.Length > 15 && authCode.Length < 25)
            {
                string startStr = authCode.Substring(0, 2);
                int startCode = 0;
                bool isNumber = Int32.TryParse(startStr, out startCode);
                if (isNumber)
                {
                    //以10至15开头的18位付款码为微信扫码付款支付
                    //以25至30开头的付款码为支付宝扫码支付
                    if (authCode.Length == 18 && (startCode == 13 || (startCode >= 10 && startCode <= 15)))
                    {
                        DataSource.WeiXinPay(authCode, false);
                    }
                    else if (startCode >= 25 && startCode <= 30 )
                    {
                        DataSource.AliPay(authCode, false);
                    }
                    else
                    {
                        DataSource.WeiXinPay(authCode, false);
                        SysLogsManager.Instance.AddLogs(string.Format("!!!带有未知开头字符的扫码结果：{0}",authCode));
                    }
                }
                else
                {
                    SetPageStatus(true);
                }
            }
            else
            {
                SetPageStatus(true);
            }
            TxtWxCode.Text = string.Empty;
        }

        #endregion

        /// <summary>
        /// Dispose runs first so the open flag is already queued to clear before Close is
        /// dispatched.
        /// </summary>
        public void CloseWindow()
        {
            Dispose();
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(Close));
        }

        public void SetPageStatus(bool isEnable)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                TxtWxCode.IsEnabled = isEnable;
                if (isEnable)
                {
                    TxtWxCode.Focus();
                }
            }));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

            // The open flag is cleared asynchronously on the dispatcher, after Dispose returns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                DataSource.IsWeixinAliPayWindowOpen = false;

            }));
        }

        protected virtual void Dispose(bool disposing)
        {

        }

        #region 扫一扫二维码支付
        private void ImgPay_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (TxtWxCode != null)
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TxtWxCode.Focus();
                }));
        }

        private void btnUseWeixinQrcode_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(()=>{
                waitControl.IsShowWaiting = true;
            }));

            Observable.Start(() =>
            {
                try
                {
                    QrcodeBeScan();
                }
                catch (Exception ex)
                {
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        waitControl.IsShowWaiting = false;
                        btnBackToCamera_Click(null, null);
                    }));
                }

            });
        }

        private void btnUseAliQrcode_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                waitControl.IsShowWaiting = true;
            }));
            Observable.Start(() =>
            {
                try
                {
                    QrcodeBeScan(false);
                }
                catch (Exception ex)
                {
                    SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        waitControl.IsShowWaiting = false;
                        btnBackToCamera_Click(null, null);
                    }));
                }
            });
        }
        /// <summary>
        /// 主方法，二维码被扫描
        /// </summary>
        /// <param name="isWeixin">true表示微信，false表示阿里</param>
        private void QrcodeBeScan(bool isWeixin = true)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停止摄像头
                StopCameras();

                //数据库 保存状态
                string vcode = LorveZo.SqlServiceHelper.Services.OrderService.GenerateVcode();
                var model = new WeixinQrcodeRequestModel()
                {
                    c_order_sn = DataSource.CheckoutInitModel.CheckoutOrderModel[0].OrderCode,
                    device_sid = ConfigManager.Instance.Config.GUID,
                    device_sn = ConfigManager.Instance.Config.GUID,
                    goods_json = "",
                    platform = "client_scan_seat",
                    subject = "店内结账",
                    time_expire = "",
                    token = SystemValue.Token,
                    total_fee = DataSource.FinalPrice,
                    vcode = vcode
                };
                string qrucodeRequestJson = JsonConvert.SerializeObject(model);
                // A "waiting" payment record sharing the vcode is stored before the QR string is
                // requested, so the vcode links the record and the request.
                LorveZo.SqlServiceHelper.Services.CommonServices.AddPaymentRecord(new LorveZo.Service.Core.Dto.PaymentRecordDto()
                {
                    //修改人
                    Cashier_id = SystemValue.LoginAdminerId,
                    Device_sid = ConfigManager.Instance.Config.GUID,
                    Platform = "client_scan_seat",
                    Platform_id = int.Parse(ViewModel.CheckOutViewModel.OrderId),
                    Vcode = vcode,
                    Status = "waiting",
                    Total_fee = DataSource.FinalPrice.ToString("0.00"),
                    Created = 0,
                    Updated = 0,
                    Payment = isWeixin ? "yee_wx_micro" : "ali_pay_micro",
                    Request = qrucodeRequestJson,
                    Response = "",
                    Action = 0
                });
                string hostNameJson = SingleJsonConvertHelper.Instance.ConvertToString(model);
                string code = LorveZo.SqlServiceHelper.Services.PayService.GetWeixinAliPayQrcodeStr(hostNameJson,isWeixin);
                if (!string.IsNullOrEmpty(code))
                {
                    gridMaster.Visibility = Visibility.Collapsed;
                    gridQrcode.Visibility = Visibility.Visible;
                    tblkNoteInfo.Text = string.Format("请打开{0}扫描以上二维码付款", isWeixin ? "微信" : "支付宝");
                }
                else
                {
                    // An empty QR string hides the spinner and returns to camera scanning without
                    // showing an error.
                    waitControl.IsShowWaiting = false;

                    btnBackToCamera_Click(null, null);
                    return;
                }

                //根据返回字符串生成二维码图片
                imgQrcode.Source = new QRHandler().CreateQRCode(code, 380, 380);


                PayInfo info = new PayInfo()
                {
                    AuthCode = code,
                    DeviceId = ConfigManager.Instance.Config.GUID,
                    OrderId = ViewModel.CheckOutViewModel.OrderId,
                    Payment = isWeixin ? "yee_wx_micro" : "ali_pay_micro",
                    PayPrice = (decimal)DataSource.FinalPrice,
                    Platform = PlatformEnum.client_scan_seat,
                    VCode = vcode
                };

                //推送支付信息
                if (isWeixin)
                {
                    // The QR string is published so the guest-facing display can show the same
                    // code.
                    DataSource._eventAggregator.GetEvent<ShowWxQrcodeEvent>().Publish(code);
                }
                else
                {
                    DataSource._eventAggregator.GetEvent<ShowAliQrcodeEvent>().Publish(code);
                }


                //监视XMPP推送的结账信息
                // One subscription per window: an earlier QR request's is replaced, and OnClosed removes it.
                DataSource._eventAggregator.GetEvent<WpfClientMessageEvent>().Unsubscribe(dealCheckoutToken);
                dealCheckoutToken = DataSource._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("DealCheckout", (a) =>
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        AutoCheckoutSuccModel model2 = a.MessageData as AutoCheckoutSuccModel;
                        if (model2 != null && model2.PlatformId == ViewModel.CheckOutViewModel.OrderId)
                        {
                            this.Dispatcher.Invoke(new Action(()=>{
                                DataSource._eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("hideImg");
                            }));
                            this.CloseWindow();
                            DataSource._eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                        }
                    }));

                },true);

                waitControl.IsShowWaiting = false;
            }));
        }

        private void btnBackToCamera_Click(object sender, RoutedEventArgs e)
        {
            DataSource._eventAggregator.GetEvent<ShowWxPayImgEvent>().Publish("showWx");
            gridMaster.Visibility = Visibility.Visible;
            gridQrcode.Visibility = Visibility.Collapsed;

            StartCameras();
            DataSource.WePayView = this;
            DataSource.IsWeixinAliPayWindowOpen = true;
        }
        #endregion
    }
}
