/*
 * Scans QR codes from a live camera feed and routes each new code into the kitchen workflow. A
 * click on the control toggles capture: it picks the first video input, starts playback and starts
 * a 300 ms timer. Each tick renders the video element into a bitmap on the UI thread, decodes it
 * with ZXing, and hands any new code to a worker thread. The worker either asks the server what a
 * print-task code means and opens a news or order window, or sets a dish's state to 1 both locally
 * and on the server. UIDate.QRCodeListWin holds the keys being handled, and the opened windows
 * release their key when they close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Timers;
using System.Drawing;
using System.Windows.Interop;
using ZXing;
using static Kitchen.View.UI.Datas;
using System.Threading;
using Kitchen.Win.Wins;
using Kitchen.Win.UIHande;
using System.Drawing.Imaging;
using ZXing.Common;
namespace Kitchen.Win.UserControls
{
    /// <summary>
    /// Camera.xaml 的交互逻辑
    /// </summary>
    public partial class Camera : UserControl
    {
        /// <summary>
        /// Last decoded text. It is static, so every Camera instance shares it. A frame with the
        /// same text as the previous one is ignored, and a frame with no code resets it to "" so
        /// the same code can be scanned again after it leaves the view.
        /// </summary>
        private static string _CodeKey = null;
        private string _fileName = "";
        /// <summary>
        /// Owning window, looked up lazily the first time the no-camera prompt is needed.
        /// </summary>
        Wins.HomeMainWin homeWin;
        /// <summary>
        /// True while the camera plays and the timer runs; each click flips it.
        /// </summary>
        public bool _TimeOpen = false;
        private System.Timers.Timer _timer = null;
        /// <summary>
        /// Timer interval in milliseconds, so about three frames a second are decoded.
        /// </summary>
        int scanTime = 300;
        public Camera()
        {
            InitializeComponent();

            if (_timer != null && _timer.Enabled)
            {
                _timer.Stop();
                _timer.Dispose();
            }

            _timer = new System.Timers.Timer(scanTime);
            // Elapsed fires on a thread-pool thread, which is why the handler moves its work onto
            // the dispatcher.
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);

            this.Loaded += (s1, e1) =>
            {
               
            };
        }

        //定时截取图片  并缩小到适合出理的大小  开启解码程序
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Rendering and reading a WPF element must happen on the UI thread; BeginInvoke queues
            // the work without blocking the timer thread.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                //得到画布中的  截图（IBritmapSource）
                RenderTargetBitmap oImage = new RenderTargetBitmap(1000, 1000, 96, 96, System.Windows.Media.PixelFormats.Default);
                System.Windows.Size imageSize = new System.Windows.Size(1000, 1000);
                // Measure and Arrange lay the element out at the 1000 x 1000 capture size before
                // Render, so it is drawn at the same size as the target bitmap.
                videoCapElement.Measure(imageSize);
                videoCapElement.Arrange(new Rect(imageSize));
                oImage.Render(videoCapElement);

                // 将获得的 IBritmapSource  转换为System.Drawing.bitmap 
                System.Drawing.Bitmap btp = WpfBitmapSourceToBitmap(oImage);

                string data = string.Empty;
                // The using block disposes the GDI+ bitmap after decoding. Decode exceptions are
                // swallowed and leave data empty.
                using (System.Drawing.Bitmap Image = btp)
                {
                    try
                    {
                        data = RQDecode(Image);
                    }
                    catch (Exception)
                    {

                    }
                }

                if (!string.IsNullOrEmpty(data))
                {
                    // Consecutive frames of the same code give the same text, so only a change
                    // starts new work.
                    if (_CodeKey != data)
                    {
                        _CodeKey = data;
                        // ThreadMethod checks the set again, using the key with its wrapper
                        // stripped.
                        if (UIDate.QRCodeListWin.ContainsKey(_CodeKey) == false && _CodeKey != "")
                        {
                            // Server and database calls run on a separate thread so the UI thread
                            // keeps rendering; the worker receives the raw decoded text as its
                            // argument.
                            ParameterizedThreadStart pts = new ParameterizedThreadStart(ThreadMethod);
                            Thread th = new Thread(pts);
                            th.Start(_CodeKey);
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // Invoke runs the prompt directly, because this code is already on
                                // the UI thread.
                                Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt("正在处理二维码");
                            }));
                        }
                    }
                }
                else
                {
                    _CodeKey = "";
                }
            }));
        }

        /// <summary>
        /// 进程解析二维码对应的服务器上的内容
        /// </summary>
        /// <param name="obj"></param>
        private void ThreadMethod(Object obj)
        {
            try
            {
                string _key = obj.ToString();
                // Text containing the print-task marker goes to the server lookup; any other text
                // is treated as a wrapped dish id.
                if (_key.IndexOf("<printtask:id>") > -1)
                {
                    _key = _key.Replace("<printtask:id>", "");
                    if (UIDate.QRCodeListWin.ContainsKey(_key))
                        return;
                    // Adding the key marks it as being handled. It stays in the set while the
                    // opened window shows it; that window removes it on close, and the failure
                    // paths below remove it here.
                    UIDate.QRCodeListWin.Add(_key, _key);
                    Root<QRCodeReturn> r;
                    try
                    {
                        // Remote lookup of the key. Any exception removes the key and is rethrown
                        // to the outer catch.
                        r = UIDate.IS.GetQRCodeReturn(UIDate.Address, "searchQrInfo", _key);
                    }
                    catch
                    {
                        UIDate.QRCodeListWin.Remove(_key);
                        throw;
                    }
                    if (r == null)
                    {
                        UIDate.QRCodeListWin.Remove(_key);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt("无任何数据！", "#CCFF0000");
                        }));
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // The server's action picks the window. "add" shows the listed ids in
                            // the news window with the message as a bold, underlined, size-16
                            // title. "order" opens the first data entry as an order id. Any other
                            // action releases the key and shows an error box.
                            switch (r.data.action)
                            {
                                case "add":
                                    OpenNewsWind.Open(Window.GetWindow(this), r.data.data, string.Format("[u][b][size=16]{0}[/size][/b][/u]", r.msg), _key); ;
                                    break;
                                case "order":
                                    OrderDishesWin.Open(r.data.data[0], Window.GetWindow(this), _key);
                                    break;
                                default:
                                    UIDate.QRCodeListWin.Remove(_key);
                                    MessageBox.Show("二维码动作命令错误！");
                                    break;
                            }

                        }));

                    }
                }
                else
                {
                    // Strips the kitid wrapper from a quoted id. For example,
                    // <kitid:>["12"]</kitid> becomes 12; text without the wrapper passes through
                    // unchanged.
                    _key = _key.Replace("<kitid:>[\"", "");
                    _key = _key.Replace("\"]</kitid>", "");
                    if (UIDate.QRCodeListWin.ContainsKey(_key))
                        return;

                    // Local lookup of the dish. Null means no record was found; on success,
                    // element 0 appears in the confirmation prompt.
                    List<string> ds = UIDate.PutDishesData.GetDishesState(_key);
                    if (ds == null)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt("未检测到数据！", "#CCFF0000");
                        }));
                        return;
                    }

                    // Result codes: 1 or more means rows were updated, -2 is the already-sent case
                    // handled below, and anything else is a failure.
                    int i = UIDate.PutDishesData.UpdateDishesState(_key, 1);
                    if (i >= 1)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {

                            // After the local change, refreshes the cooking count and the three
                            // command lists and clears the cached recommended and take-order dish
                            // lists.
                            UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);
                            Kitchen.Win.Command.Com.NotGroupingBackgroundCom.Recom.GetList();
                            Kitchen.Win.Command.Com.NotGroupingBackgroundCom.ISCooking.GetList();
                            Kitchen.Win.Command.Com.NotGroupingBackgroundCom.Take.GetList();
                            UIDate.RecomDishes = null;
                            UIDate.TakeOrderDishes = null;
                            Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt(string.Format("已传菜 {0}", ds[0]));
                        }));

                        // The server update runs only after the local update succeeds. A return of
                        // 0 throws, which skips the key removal below and lands in the outer
                        // catch.
                        if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus", _key, "1", "id", "", "") == 0)
                        {
                            throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                        }
                    }
                    else if (i == -2)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt("该菜品已经传菜，请勿重新传菜", "#CCFF0000");
                        }));
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            Kitchen.Win.Wins.HomeMainWin.homeMainWin.OpenPrompt("菜品状态变更失败！", "#CCFF0000");
                        }));
                    }
                    UIDate.QRCodeListWin.Remove(_key);
                }
            }
            catch (Exception ex)
            {
                // Worker exceptions are rethrown inside a delegate that runs on the UI thread, not
                // on this thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    throw ex;
                }));
            }
        }
        /// <summary>
        /// 转换WpfBitmapSource 成System.Drawing.Bitmap
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public System.Drawing.Bitmap WpfBitmapSourceToBitmap(System.Windows.Media.Imaging.BitmapSource s)
        {
            // Example: a 1000 x 1000 source gives a 32-bit bitmap with a 4000-byte stride, and
            // CopyPixels fills 1000 * 4000 = 4,000,000 bytes; Int32Rect.Empty selects the whole
            // source. The caller owns the result and must dispose it.
            Bitmap bmp = new Bitmap(s.PixelWidth, s.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            s.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            bmp.UnlockBits(data);
            return bmp;
        }
        /// <summary>
        /// 二维码解码
        /// </summary>
        /// <param name="img">图片</param>
        /// <returns>解码后的字符串</returns>
        private string RQDecode(System.Drawing.Bitmap img)
        {
            // Returns empty text for a null image, a decoder exception or a frame with no code, so
            // the caller only has to check for empty.
            string Contents = string.Empty;
            Result rt = null;
            
            if (img != null)
            {
                try
                {
                    // A new ZXing reader is built for each frame.
                    rt = new ZXing.BarcodeReader().Decode(img);
                    
                }
                catch
                {
                    
                    return Contents;
                
                }
                if (rt != null)
                {
                    return rt.Text;
                }
                else
                {
                    return Contents;
                }
            }
            else
            {
               return Contents;
            }
        }
            
        //点击启动摄像头
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            // The start path needs at least one DirectShow video input. Without one it shows a
            // prompt on the owning window and stays off.
            if (!_TimeOpen)
            {
                if (WPFMediaKit.DirectShow.Controls.MultimediaUtil.VideoInputNames.Length > 0)
                {
                    // Selects the first device in the capture device list.
                    videoCapDevices.SelectedIndex = 0;
                }
                else
                {
                    if (homeWin == null)
                        homeWin = Window.GetWindow(this) as Wins.HomeMainWin;
                    homeWin.OpenPrompt("未检测到可用摄像头","#CCFF0000");
                    _TimeOpen = false;
                    return;
                }
                videoCapElement.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Play;
                _timer.Start();
                // Hides the overlay border while scanning; the stop path shows it again.
                TimeOpen_bor.Visibility = System.Windows.Visibility.Hidden;
                _TimeOpen = true;
            }
            else
            {
                // The stop path halts the timer, shows the overlay and clears the device
                // selection.
                _timer.Stop();
                TimeOpen_bor.Visibility = System.Windows.Visibility.Visible;
                _TimeOpen = false;
                videoCapDevices.SelectedIndex = -1;
            }
        }

    }
}
