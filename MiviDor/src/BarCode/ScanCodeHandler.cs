/*
 * Reads frames from the first video input device through AForge and decodes barcodes from them
 * with ZXing on a background thread. StartCapture stores the result callback, hooks the device's
 * NewFrame event and starts the decode thread. It returns the device without starting it, so
 * frames flow only once the caller starts it. Frames reach the decoder through one bitmap slot
 * that the frame handler fills only while it is empty and the decode loop empties after each
 * attempt. The loop runs while the static canScan flag is set and no cancellation is requested;
 * Dispose clears the flag and requests cancellation.
 */
using System;
using System.Drawing;
using System.Threading;
using AForge.Video;
using AForge.Video.DirectShow;
using LorveZo.Tool.TraceManager;
using MiviDor.Printer;
using ZXing;



namespace MiviDor.BarCode
{
    /// <summary>
    /// 二维码的扫码，调用摄像头
    /// </summary>
    public class ScanCodeHandler : IDisposable
    {
        public static readonly object obj_lock = new object();
        public delegate void ScanResultHandler(string scanResult);
        private Thread QRDecodeThread;
        /// <summary>
        /// Handoff slot between the capture thread and the decode thread; null means it is empty
        /// and ready for the next frame.
        /// </summary>
        private Bitmap currentBitmapForDecoding;
        private bool _disposed;
        /// <summary>
        /// Made anew by each StartCapture call; Dispose cancels it only once a decode thread
        /// exists.
        /// </summary>
        private CancellationTokenSource _cts; //声明申请Token，用于判断线程是否需要中断
        private static ScanCodeHandler instance;
        public event ScanResultHandler scanResultHandler;
        #region 获取单例 Instance

       /// <summary>
       /// 获取扫码对象
       /// </summary>
        public static ScanCodeHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (obj_lock)
                    {
                        // Checked again under the lock, so two threads that pass the first check
                        // together still create only one object.
                        if (instance == null)
                        {
                            instance = new ScanCodeHandler();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion
        /// <summary>
        /// 是否有摄像头
        /// </summary>
        /// <returns></returns>
        public bool IsCameraExist()
        {
            var VideoCaptureDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            return VideoCaptureDevices.Count == 0 ? false : true;
        }

        public IVideoSource StartCapture(ScanResultHandler scanResultHandler)
        {
            canScan = true;               //是否扫描的条件值
            _cts = new CancellationTokenSource(); //扫描线程取消申请Token
            // Assigning the event field from inside the class replaces any handlers added earlier
            // rather than adding to them.
            this.scanResultHandler = scanResultHandler; //具体的扫描回调
            var VideoCaptureDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice); //查找可用摄像头
            // With no device the index throws, so IsCameraExist can be called first.
            var Capture = new VideoCaptureDevice(VideoCaptureDevices[0].MonikerString); //打开第一个摄像头
            Capture.NewFrame += Current_NewFrame; //摄像头采集画面的事件
            QRDecodeThread = new Thread(QRDecodeThreadFun); //开扫码线程

            QRDecodeThread.IsBackground = true;
            QRDecodeThread.Start();

            return Capture;
        }

        private void Current_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {

            try
            {
                //为了对摄像头的实时帧进行解码，实比较耗时，所以另开线程对其实时帧进行解码
                if (currentBitmapForDecoding == null)
                {
                    // A clone is kept because the source's frame bitmap is only valid during this
                    // event; frames arriving while the slot is full are dropped.
                    currentBitmapForDecoding = (Bitmap)eventArgs.Frame.Clone();
                }
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void QRDecodeThreadFun(object obj)
        {
            try
            {
                var reader = new BarcodeReader();
                while (canScan)
                {
                    //如果从UI线程收到了资源释放信号，则退出扫码解码线程
                    //从Token属性判断是否有中断申请，如有，则中断循环。
                    if (_cts.Token.IsCancellationRequested)
                    {
                        break;
                    }
                    if (currentBitmapForDecoding != null)
                    {
                        var result = reader.Decode(currentBitmapForDecoding);
                        //建议通过返回的是否为空值判断是否解码成功,而不是通过是否引发异常来判断
                        //换言之,当result为空时表示当前图片中未找到条码
                        if (result != null)
                        {
                            //发出解码出声音
                           new QRHandler().successBeep();
                            if (scanResultHandler != null)
                            {
                                // The callback runs on the decode thread, not on the thread that
                                // called StartCapture.
                                scanResultHandler(result.Text);
                            }

                            // With the 500 ms pause below, successive results are at least 1.5 s
                            // apart.
                            Thread.Sleep(1000);
                        }

                        if (currentBitmapForDecoding != null)
                        {
                            // Disposing and clearing the slot lets the frame handler store a newer
                            // frame.
                            currentBitmapForDecoding.Dispose();
                            currentBitmapForDecoding = null;
                        }
                    }
                        
                    Thread.Sleep(500);
                               
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "QRDecodeThreadFun");
                // Any exception ends scanning: it is logged and the handler disposed, which clears
                // canScan.
                Dispose();
            }
        }
        public void Dispose()
        {
            canScan = false;
            if (QRDecodeThread != null)
            {
                _cts.Cancel();
            }
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~ScanCodeHandler()
        {
            Dispose(false);
        }



        //用于对非托管资源的释放
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing more here, though Dispose() still clears canScan and
            // cancels each time.
            if (_disposed) return;
            if (disposing)
            {
                if (currentBitmapForDecoding != null)
                {
                    currentBitmapForDecoding.Dispose();
                    currentBitmapForDecoding = null;
                }
            }

            _disposed = true;

        }

        #region 是否扫描条件值属性(canScan)
        /// <summary>
        /// Static, so it is shared by every instance and one Dispose stops any running loop.
        /// </summary>
        private static bool canScan;
        #endregion
    }

}
