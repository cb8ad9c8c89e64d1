/*
 * Drives the customer-facing second screen of a checkout client: downloaded images or a video, the
 * current order lines with totals, checkout amounts, and payment guides or QR codes. Work arrives
 * through event aggregator subscriptions made during construction, and each handler rewrites bound
 * properties that raise change notifications for the view. LoadPic fetches the image list once,
 * then a 3-second timer cycles Pic01 through lstImg using intIndex; only those two methods touch
 * that state. InitGoodsInfo calls ClearData before rebuilding, so each goods message replaces the
 * displayed order instead of adding to it.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.CommonModel;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using ClientService = LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Printer;


namespace WpfClient.Modules.CommonWindow.ViewModel
{
    public class SecondScreenWinViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Index of the next slideshow image in lstImg. LoadPic shows entry 0 and sets this to 1,
        /// and timer_Tick wraps it back to 0 once it reaches the list count.
        /// </summary>
        private int intIndex = 0;
        public CheckoutInitModel _checkoutInitModel;
        public string _FinalPrice ;
        private DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel _RespondGetHistoryGoodDTOViewModel;
        /// <summary>
        /// Sum of the parsed Number values of all lines. Weights are not included, so a weighed
        /// line with Number 1 adds 1 whatever it weighs.
        /// </summary>
        private double _dubAllNum = 0;
        private string support;
        private string _discount;
        private string _collection_amount;
        private string change;
        private ImageSource pic01;
        private int _imgWidth;
        private int _imgHeight;
        private ImageSource pic02;
        private ImageSource pic03;
        private Visibility _showScreenImg;
        private Visibility _showMediaPlayer;
        private Visibility _showQrcode;
        private ImageSource _qrcodeSource;
        private string _beScannedNoteInfo;
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
        public CheckoutInitModel CheckoutInitModel
        {
            get => _checkoutInitModel;
            set
            {
                if (_checkoutInitModel == value)
                {
                    return;
                }
                _checkoutInitModel = value;
                this.RaisePropertyChangedEvent("CheckoutInitModel");
            }
        }
        public string FinalPrice {
            get => _FinalPrice;
            set 
            {
                if(_FinalPrice != value)
                {
                    _FinalPrice = value;
                    this.RaisePropertyChangedEvent("FinalPrice");
                }
            } 
        }

        public Visibility IsCheckOutVisibility
        {
            get => _isCheckOutVisibility;
            set
            {
                if (_isCheckOutVisibility == value) return;
                _isCheckOutVisibility = value;
                RaisePropertyChangedEvent("IsCheckOutVisibility");
            }
        }

        public Visibility IsOrderVisibility
        {
            get => _isOrderVisibility;
            set
            {
                if (_isOrderVisibility == value) return;
                _isOrderVisibility = value;
                RaisePropertyChangedEvent("IsOrderVisibility");
            }
        }

        /// <summary>
        /// Decoded slideshow images in the order of the server's Part1 list. Downloads that failed
        /// are left out, so the count can be lower than the list.
        /// </summary>
        private List<ImageSource> lstImg = new List<ImageSource>();
        private Visibility _isCheckOutVisibility = Visibility.Collapsed;
        private Visibility _isOrderVisibility = Visibility.Collapsed;

        /// <summary>
        /// The goods view model is created before subscribing because the handlers read and clear
        /// its Goods list. LoadPic only queues its work, so the constructor returns before any
        /// image is fetched.
        /// </summary>
        public SecondScreenWinViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            RespondGetHistoryGoodDTOViewModel = new DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel();
            InitEventAggregator();
            LoadPic();
            // Support shows the product name taken from the current system configuration.
            Support = BackStageProcess.BackStageService.SystemConfig.CurrentConfig.ProductName;
        }

        private void LoadPic()
        {
            // The work is queued on the dispatcher at Background priority, so the synchronous HTTP
            // call and every image download run later on the dispatcher's thread, not inside the
            // constructor.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                try
                {
                    // The response's "data" node is deserialized into ImagesModel, whose Part1,
                    // Part2 and Part3 lists hold image paths relative to the server base path.
                    var screenImgs = ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenImg);
                    var screenImgsModel = Newtonsoft.Json.JsonConvert.DeserializeObject<ImagesModel>(screenImgs["data"].ToString());
                    // A trailing slash is trimmed from the base, and each path has backslashes
                    // turned into slashes before it is appended. For example, \img\a.jpg becomes
                    // /img/a.jpg and is joined directly to the base.
                    var strPath = UrlPathInfo.Instance.UrlBasePath.TrimEnd('/');
                    // Only the first entry of Part2 and of Part3 is used. An empty list throws
                    // here, and the catch below logs it, so nothing after this line runs.
                    Pic02 = new BitmapImage(new Uri(strPath + screenImgsModel.Part2[0].Replace("\\", "/"), UriKind.RelativeOrAbsolute));
                    Pic03 = new BitmapImage(new Uri(strPath + screenImgsModel.Part3[0].Replace("\\", "/"), UriKind.RelativeOrAbsolute));
                    // When a video name is configured, the player is shown instead of the
                    // slideshow. Pic02 and Pic03 are still set, but Part1 is not downloaded and no
                    // timer starts.
                    if (!string.IsNullOrEmpty(SystemValue.HwbVideoName)) return;
                    //查到多少张图读取多少张
                    foreach (string imgPath in screenImgsModel.Part1)
                    {
                        BitmapSource bitmap = ImageFromWeb(strPath + imgPath.Replace("\\", "/"));
                        if (bitmap != null)
                        {
                            lstImg.Add(bitmap);
                        }
                    }
                    // If no Part1 image downloaded, indexing the empty list throws. The catch then
                    // logs it, Pic01 stays null and the timer is never started.
                    Pic01 = lstImg[intIndex];
                    ++intIndex;
                    // A System.Timers.Timer raises Elapsed on a thread-pool thread, and AutoReset
                    // defaults to true, so timer_Tick runs every 3 seconds off the UI thread.
                    System.Timers.Timer timer = new System.Timers.Timer();
                    timer.Elapsed += new ElapsedEventHandler(this.timer_Tick);
                    timer.Interval = 3000;
                    timer.Start();
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("LoadPic: Message:{0},Source:{1},StackTrace:{2}", ex.Message, ex.Source, ex.StackTrace));
                }
            }));
        }

        /// <summary>
        /// Downloads one image and returns it decoded and frozen, or returns null after logging any
        /// failure such as a timeout, a bad address or undecodable data.
        /// </summary>
        private BitmapSource ImageFromWeb(string url)
        {
            try
            {
                BitmapImage img = new BitmapImage();
                //定义缓冲流大小
                var buffer = 100;
                // UriKind.Absolute means the joined base path and image path must form a full
                // address, otherwise Uri throws and the image is skipped.
                WebRequest request = WebRequest.Create(new Uri(url, UriKind.Absolute));
                // The request gives up after 3 seconds, as the logo download at login does, so a
                // server that never answers does not hold the UI thread; that image is then skipped.
                request.Timeout = 3000;
                WebResponse response = request.GetResponse();
                Stream s = response.GetResponseStream();
                BinaryReader r = new BinaryReader(s);
                // The whole body is copied into memory first, so the decoder gets a seekable
                // stream that stays open after the response stream is left behind.
                MemoryStream cache = new MemoryStream();
                byte[] info = new byte[buffer];
                // The response is read in 100-byte chunks until Read returns 0, which marks the
                // end of the body.
                int size = r.Read(info, 0, buffer);
                while (size > 0)
                {
                    cache.Write(info, 0, size);
                    size = r.Read(info, 0, buffer);
                }
                img.BeginInit();
                // Writing left the position at the end of the stream. Rewinding is needed, or the
                // decoder would find no bytes to read.
                cache.Seek(0, SeekOrigin.Begin);
                img.StreamSource = cache;
                img.EndInit();
                // Freezing makes the image read-only, which lets timer_Tick assign it to Pic01
                // from its thread-pool thread.
                img.Freeze();
                return img;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Advances the slideshow by one image on each timer tick. For example, with 3 images the
        /// screen shows 0 at load, then 1, then 2; at the next tick intIndex is 3, is reset to 0,
        /// and entry 0 is shown again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (intIndex >= lstImg.Count)
                {
                    intIndex = 0;
                }
                Pic01 = lstImg[intIndex];
                ++intIndex;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Passing true to Prism's Subscribe keeps a strong reference to each handler, so the
        /// handlers stay registered for as long as the aggregator exists.
        /// </summary>
        private void InitEventAggregator()
        {

            // An order flush switches the screen to the checkout panel. With no payload, it
            // instead resets everything to the idle, full-screen state.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("FlushOrderList", arg =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    IsFullScreenShow = false;
                    IsCheckOutVisibility = Visibility.Visible;
                    IsOrderVisibility = Visibility.Collapsed;
                    if (arg.MessageData != null)
                    {
                        // The payload is cast without a check, so anything other than a
                        // string-keyed dictionary throws inside the queued action.
                        IDictionary<string, object> data = (IDictionary<string, object>)arg.MessageData;
                        // Only a two-value payload is used: the first value becomes FinalPrice,
                        // and the second becomes the checkout model, or null if it is another
                        // type. Other counts leave both unchanged.
                        if (data.Values.Count == 2)
                        {
                            FinalPrice = data.Values.ToList()[0].ToString();
                            CheckoutInitModel = data.Values.ToList()[1] as CheckoutInitModel;
                        }
                    }
                    else
                    {
                        // The reset path puts back the idle values: price "0.00", no checkout
                        // model, empty lines and totals, and the full-screen display with both
                        // panels hidden.
                        FinalPrice = "0.00";
                        CheckoutInitModel = null;
                        ClearData();
                        IsFullScreenShow = true;
                        IsCheckOutVisibility = Visibility.Collapsed;
                        IsOrderVisibility = Visibility.Collapsed;
                    }                   
                }));
            }, true);
            
           
            // Unlike the other message handlers, Calculation and CheckOutMoney set properties
            // directly, without queuing through the dispatcher.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("FlushMoney", Calculation, true);
            //订下该类型的事件监听直接刷新副屏
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("FlushGoodsOrderList", InitGoodsInfo, true);
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SecondScreenCheckoutInfo", CheckOutMoney, true);

            // Shows or hides the camera payment guide. Strings other than the two handled leave
            // every property as it was.
            _eventAggregator.GetEvent<ShowWxPayImgEvent>().Subscribe(s =>
            {
                switch (s)
                {
                    // Shows the scan guide image and its note and hides the slideshow, the video
                    // and any QR code, so only the payment prompt remains.
                    case "showWx":
                        ShowWePayOrAliImg = Visibility.Visible;
                        ShowWeXinPayImg = Visibility.Visible; //展示支付控件
                        ShowImgSource = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/IMAGES/CHECKOUT/WePayGuide.png";
                        ShowNoteMsg = "请将微信(或支付宝)付款码展示在摄像头区域";
                        ShowScreenImg = Visibility.Collapsed;
                        ShowMediaPlayer = Visibility.Collapsed;
                        ShowQrcode = Visibility.Collapsed;
                        QrcodeSource = null;
                        BeScannedNoteInfo = "";
                        break;
                    case "hideImg":
                        ShowWePayOrAliImg = Visibility.Collapsed;
                        ShowWeXinPayImg = Visibility.Collapsed;
                        ShowAliPayImg = Visibility.Collapsed;
                        // Restores the same choice LoadPic makes: the video player when a video
                        // name is configured, otherwise the image slideshow.
                        if (!string.IsNullOrEmpty(SystemValue.HwbVideoName))
                        {
                            ShowScreenImg = Visibility.Collapsed;
                            ShowMediaPlayer = Visibility.Visible;
                        }
                        else
                        {
                            ShowScreenImg = Visibility.Visible;
                            ShowMediaPlayer = Visibility.Collapsed;
                        }
                        ShowQrcode = Visibility.Collapsed;
                        QrcodeSource = null;
                        BeScannedNoteInfo = "";
                        break;
                }
            }, true);
            // Each QR event hides every other visual and renders the received text as a 270 by 270
            // QR code, with a note naming the app to scan it with.
            _eventAggregator.GetEvent<ShowWxQrcodeEvent>().Subscribe(url =>
            {
                ShowWePayOrAliImg = Visibility.Collapsed;
                ShowWeXinPayImg = Visibility.Collapsed;
                ShowAliPayImg = Visibility.Collapsed;
                ShowScreenImg = Visibility.Collapsed;
                ShowMediaPlayer = Visibility.Collapsed;
                ShowQrcode = Visibility.Visible;
                QrcodeSource = new QRHandler().CreateQRCode(url,270,270);
                BeScannedNoteInfo = "请打开微信扫描以上二维码付款";
            }, true);
            _eventAggregator.GetEvent<ShowAliQrcodeEvent>().Subscribe(url =>
            {
                ShowWePayOrAliImg = Visibility.Collapsed;
                ShowWeXinPayImg = Visibility.Collapsed;
                ShowAliPayImg = Visibility.Collapsed;
                ShowScreenImg = Visibility.Collapsed;
                ShowMediaPlayer = Visibility.Collapsed;
                ShowQrcode = Visibility.Visible;
                QrcodeSource = new QRHandler().CreateQRCode(url, 270, 270);
                BeScannedNoteInfo = "请打开支付宝扫描以上二维码付款";
            }, true);

        }
        /// <summary>
        /// Fills the checkout summary. The empty catch swallows any failure, such as a missing
        /// payload, and leaves the fields set before the failure in place.
        /// </summary>
        private void CheckOutMoney(WpfClientMessageEventArg arg)
        {
            try
            {
                ShowCheckoutInfo = Visibility.Visible;       
                // Change and Collection_amount get the currency suffix only when present. For
                // example, "3.50" becomes "3.50 元", and an empty or null value becomes "".
                Change = !string.IsNullOrEmpty(arg.MessageData.Change) ? arg.MessageData.Change + " 元" : "";          
                Discount = arg.MessageData.Discount;               
                Collection_amount = !string.IsNullOrEmpty(arg.MessageData.Collection_amount) ? arg.MessageData.Collection_amount  + " 元" : "";
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only a checkout response payload is handled. Any other payload leaves the totals
        /// untouched.
        /// </summary>
        private void Calculation(WpfClientMessageEventArg arg)
        {
            if (!(arg.MessageData.data is DtoMapDtoModel.RespondCheckOutDTOViewModel respondCheckOutDTOViewModel))
                return;
            // Both amounts are parsed with double.Parse and re-formatted to two decimals, for
            // example "12.5" becomes "12.50". Text that is not a number throws, and this method
            // does not catch it.
            Payable = double.Parse(respondCheckOutDTOViewModel.Discount.FinalPrice).ToString("F2");
            Consumption_amount = double.Parse(respondCheckOutDTOViewModel.Discount.TotalPrice).ToString("F2");
        }

        /// <summary>
        /// Puts the order list and every amount back to the empty state. FinalPrice, the checkout
        /// model and the visibility flags are left for the caller to set.
        /// </summary>
        private void ClearData()
        {
            RespondGetHistoryGoodDTOViewModel.Goods.Clear();
            Change = "";
            Payable = "0.00";
            Collection_amount = "";
            Consumption_amount = "0.00";
            Discount = "";
            dubAllNum = 0;
        }
        /// <summary>
        /// 显示商品
        /// </summary>
        /// <param name="arg"></param>
        private void InitGoodsInfo(WpfClientMessageEventArg arg)
        {
            // The screen is cleared first. A payload that is not a goods collection therefore
            // leaves an empty order, with the visibility flags unchanged.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                ShowCheckoutInfo = Visibility.Collapsed;
                ClearData();
                if (!(arg.MessageData.data is SortableObservableCollection<DtoMapDtoModel.HistoryGoodDTOViewModel> data))
                    return;
                // Lines are renumbered from 1 in arrival order. Each one is copied into a new row,
                // so the incoming collection is never modified.
                var lineNo = 0;
                var dubAllPrice = 0.0;
                var givePrice = 0.0;
                data.ToList().ForEach(s =>
                {
                    lineNo++;
                    // Price is copied as received and is not re-formatted. A gift line's name gets
                    // the gift prefix.
                    DtoMapDtoModel.HistoryGoodDTOViewModel viewModel = new DtoMapDtoModel.HistoryGoodDTOViewModel()
                    {
                        Sn = lineNo.ToString(),
                        Weight = s.Weight,
                        Goods_type = s.Goods_type,
                        Name = s.IsGive ? "(赠)" + s.Name : s.Name,
                        GoodId = s.GoodId,
                        Price = s.Price,
                        Number = s.Number
                    };
                    if (s.IsGive)
                    {
                        // The value of a gift line is Price × Number × weight (weight 1 for
                        // unweighed goods), with Number parsed as an int, so gift counts must be
                        // whole. Example: Price "5", Number "2" adds 10 to givePrice, and that
                        // amount is later taken off Payable.
                        givePrice += (double.Parse(s.Price) * int.Parse(s.Number) * (s.Goods_type == "is_weight" ? (double.TryParse(s.Weight, out var giveWeight) ? giveWeight : 0) : 1));
                    }
                    double weight = 1;
                    // Number is parsed as a double here, so a non-numeric count throws and stops
                    // the rebuild partway, leaving only the earlier lines shown.
                    var count = double.Parse(viewModel.Number);
                    dubAllNum += count;
                    if (viewModel.Goods_type == "is_weight")
                    {
                        // If Weight does not parse, TryParse sets weight to 0, so the line total
                        // becomes 0. It does not keep the default of 1.
                        double.TryParse(viewModel.Weight, out weight);
                        // A weighed line shows its weight after the count, for example Number "1"
                        // with Weight "0.5" is shown as 1(0.5).
                        viewModel.Number = viewModel.Number + "(" + viewModel.Weight + ")";
                    }
                    // Line total = count × weight × price, shown in Mark with two decimals. For
                    // example, 2 × 1 × 10 gives 20.00, and 1 × 0.5 × 8 gives 4.00.
                    var dubPrice = count * weight * double.Parse(viewModel.Price);
                    dubAllPrice += dubPrice;
                    viewModel.Mark = dubPrice.ToString("F2");
                    RespondGetHistoryGoodDTOViewModel.Goods.Add(viewModel);
                });
                // Gift lines count toward the consumption total but are subtracted from what is
                // payable. For example, lines of 20 and 4 plus a 10 gift give Consumption_amount
                // 34.00 and Payable 24.00.
                Payable = (dubAllPrice - givePrice).ToString("F2");
                Consumption_amount = dubAllPrice.ToString("F2");              
                // The order panel replaces the checkout panel. Full-screen display is turned off
                // only if at least one line was added.
                SetFullScreenShowImg();
                IsCheckOutVisibility = Visibility.Collapsed;
                IsOrderVisibility = Visibility.Visible;
            }));            
        }
        /// <summary>
        /// 显示订单信息
        /// </summary>
        private void InitOrderInfo(string strOrderId, string strSeatId)
        {
            RespondGetHistoryGoodDTOViewModel.Goods.Clear();
            dubAllNum = 0;
            var respondGetHistoryGood = new LorveZo.DataTransportObject.Hall.RespondGetHistoryGoodDTO();
            if (strSeatId != "")
            {
                var requestGetHistoryGood = new LorveZo.DataTransportObject.Hall.RequestGetHistoryGoodDTO
                {
                    OrderId = strOrderId
                };
                RespondGetHistoryGoodDTOViewModel =
                    ClientService.ExcuteExtenssion.Excute<LorveZo.DataTransportObject.Hall.RequestGetHistoryGoodDTO,
                        LorveZo.DataTransportObject.Hall.RespondGetHistoryGoodDTO,
                        DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel>(requestGetHistoryGood, requestGetHistoryGood,
                            respondGetHistoryGood,
                            UrlPathInfo.Instance.ScreenOrdergetHistoryGood, out var isSuccess, out _);
                if (!isSuccess)
                    return;
            }
            else
            {
                var takeAwayGetGoods = new LorveZo.DataTransportObject.Hall.TakeAway.RequestGetTakeAwayHistoryGoodDTO
                {
                    OrderId = strOrderId
                };
                var strError = "";
                RespondGetHistoryGoodDTOViewModel =
                    ClientService
                        .ExcuteExtenssion.Excute<LorveZo.DataTransportObject.Hall.TakeAway.
                            RequestGetTakeAwayHistoryGoodDTO,
                            LorveZo.DataTransportObject.Hall.RespondGetHistoryGoodDTO,
                            DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel>(takeAwayGetGoods, takeAwayGetGoods,
                            respondGetHistoryGood, UrlPathInfo.Instance.ScreenTakeawayGetHistoryGood, out var isTakeAwaySuccess,
                            out strError);
                if (!isTakeAwaySuccess)
                    return;
            }
            var lineNo = 0;
            var dubAllPrice = 0.0;
            var givePrice = 0.0;
            RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(s =>
            {
                lineNo++;
                s.Sn = lineNo.ToString();
                var count = double.Parse(s.Number);
                dubAllNum += count;
                double weight = 1;
                if (s.Goods_type == "is_weight")
                {
                    weight = double.Parse(s.Weight);
                    s.Number = s.Number + "(" + s.Weight + ")";
                }
                var unitPrice = double.Parse(s.Price);
                s.Price = unitPrice.ToString("F2");
                var lineTotal = count * weight * unitPrice;
                dubAllPrice += lineTotal;
                s.Mark = lineTotal.ToString("F2");
                s.Name = s.IsGive ? "(赠)" + s.Name : s.Name;
                if (!s.IsGive) return;            
                    givePrice += (double.Parse(s.Price) * count * weight);               
            });
            Payable = (dubAllPrice - givePrice).ToString("F2");
            Consumption_amount = dubAllPrice.ToString("F2"); 
        }

        private void SetFullScreenShowImg()
        {
            // Full-screen display is on exactly when the order has no lines.
            IsFullScreenShow = !RespondGetHistoryGoodDTOViewModel.Goods.Any();
        }
        /// <summary>
        /// Unlike CheckoutInitModel and FinalPrice, these setters raise a change notification on
        /// every assignment, even when the value is the same.
        /// </summary>
        public DtoMapDtoModel.RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel
        {
            get => _RespondGetHistoryGoodDTOViewModel;
            set
            {
                _RespondGetHistoryGoodDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetHistoryGoodDTOViewModel");
            }
        }
        public double dubAllNum
        {
            get => _dubAllNum;
            set
            {
                _dubAllNum = value;
                RaisePropertyChangedEvent("dubAllNum");
            }
        }

        public string Support
        {
            get => support;
            set
            {
                support = value;
                RaisePropertyChangedEvent("Support");
            }
        }

        public String Consumption_amount
        {
            get => _consumption_amount;
            set
            {
                _consumption_amount = value;
                RaisePropertyChangedEvent("Consumption_amount");
            }
        }
        /// <summary>
        /// Starts as "0.00", the same text that ClearData restores, so the idle screen shows zero
        /// totals.
        /// </summary>
        private String _consumption_amount = "0.00";
        public String Discount
        {
            get => _discount;
            set
            {
                _discount = value;
                RaisePropertyChangedEvent("Discount");
            }
        }
        /// <summary>
        /// Amount still due after gifts, as a two-decimal string set by InitGoodsInfo or
        /// Calculation.
        /// </summary>
        public String Payable
        {
            get => _payable;
            set
            {
                _payable = value;
                RaisePropertyChangedEvent("Payable");
            }
        }
        private String _payable = "0.00";
        public String Collection_amount
        {
            get => _collection_amount;
            set
            {
                _collection_amount = value;
                RaisePropertyChangedEvent("Collection_amount");
            }
        }
        public String Change
        {
            get => change;
            set
            {
                change = value;
                RaisePropertyChangedEvent("Change");
            }
        }

        /// <summary>
        /// The current slideshow image. It is assigned from the timer thread, which works because
        /// the images in lstImg are frozen.
        /// </summary>
        public ImageSource Pic01
        {
            get => pic01;
            set
            {
                pic01 = value;
                RaisePropertyChangedEvent("Pic01");
            }
        }

        public int ImgWidth
        {
            get => _imgWidth;
            set
            {
                _imgWidth = value;
                RaisePropertyChangedEvent("ImgWidth");
            }
        }

        public int ImgHeight
        {
            get => _imgHeight;
            set
            {
                _imgHeight = value;
                RaisePropertyChangedEvent("ImgHeight");
            }
        }

        public ImageSource Pic02
        {
            get => pic02;
            set
            {
                pic02 = value;
                RaisePropertyChangedEvent("Pic02");
            }
        }
        public ImageSource Pic03
        {
            get => pic03;
            set
            {
                pic03 = value;
                RaisePropertyChangedEvent("Pic03");
            }
        }
        /// <summary>
        /// The three payment-image flags start collapsed and are changed only by the payment
        /// events.
        /// </summary>
        private Visibility _showWeXinPayImg = Visibility.Collapsed;
        public Visibility ShowWeXinPayImg
        {
            get => _showWeXinPayImg;
            set
            {
                _showWeXinPayImg = value;
                RaisePropertyChangedEvent("ShowWeXinPayImg");
            }
        }

        private Visibility _showAliPayImg = Visibility.Collapsed;
        public Visibility ShowAliPayImg
        {
            get => _showAliPayImg;
            set
            {
                _showAliPayImg = value;
                RaisePropertyChangedEvent("ShowAliPayImg");
            }
        }

        private Visibility _showWepayOrAli = Visibility.Collapsed;
        public Visibility ShowWePayOrAliImg
        {
            get => _showWepayOrAli;
            set
            {
                _showWepayOrAli = value; 
                RaisePropertyChangedEvent("ShowWePayOrAliImg");
            }
        }

        /// <summary>
        /// Starts true, so the screen opens in full-screen idle display until goods arrive.
        /// </summary>
        public bool IsFullScreenShow
        {
            get => _isFullScreenShow;
            set
            {
                _isFullScreenShow = value;
                RaisePropertyChangedEvent("IsFullScreenShow");
            }
        }

        /// <summary>
        /// ShowScreenImg and ShowMediaPlayer are switched as a pair, so the slideshow and the video
        /// are not shown at the same time.
        /// </summary>
        public Visibility ShowScreenImg
        {
            get => _showScreenImg;
            set
            {
                _showScreenImg = value;
                RaisePropertyChangedEvent("ShowScreenImg");
            }
        }
        public Visibility ShowMediaPlayer
        {
            get => _showMediaPlayer;
            set
            {
                _showMediaPlayer = value;
                RaisePropertyChangedEvent("ShowMediaPlayer");
            }
        }
        public Visibility ShowQrcode
        {
            get => _showQrcode;
            set
            {
                _showQrcode = value;
                RaisePropertyChangedEvent("ShowQrcode");
            }
        }

        public ImageSource QrcodeSource
        {
            get => _qrcodeSource;
            set
            {
                _qrcodeSource = value;
                RaisePropertyChangedEvent("QrcodeSource");
            }
        }
    

        public string BeScannedNoteInfo
        {
            get => _beScannedNoteInfo;
            set
            {
                _beScannedNoteInfo = value;
                RaisePropertyChangedEvent("BeScannedNoteInfo");
            }
        }

        /// <summary>
        /// Starts collapsed. CheckOutMoney shows the checkout summary, and InitGoodsInfo hides it
        /// again.
        /// </summary>
        private Visibility _showCheckoutInfo = Visibility.Collapsed;

        public Visibility ShowCheckoutInfo
        {
            get => _showCheckoutInfo;
            set
            {
                _showCheckoutInfo = value;
                RaisePropertyChangedEvent("ShowCheckoutInfo");
            }
        }
        /// <summary>
        /// A pack URI of a guide image held in the resources assembly, set by the "showWx" event.
        /// </summary>
        private string _showImgSource = "";
        public string ShowImgSource
        {
            get => _showImgSource;
            set
            {
                _showImgSource = value;
                RaisePropertyChangedEvent("ShowImgSource");
            }
        }
        private string _showNoteMsg = "";
        public string ShowNoteMsg
        {
            get => _showNoteMsg;
            set
            {
                _showNoteMsg = value;
                RaisePropertyChangedEvent("ShowNoteMsg");
            }
        }
        private bool _isFullScreenShow = true;
    }
}
