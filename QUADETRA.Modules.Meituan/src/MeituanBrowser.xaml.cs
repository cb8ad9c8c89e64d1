/*
 * A shared, MEF-exported control that starts CEF, hosts a WinForms browser on the home page and
 * exposes three .NET objects to page script. On each frame load it injects a script chosen by URL.
 * Pages report back through those objects, and a change in the reminder's count is logged, may
 * re-hook the accept-order page, and is published on the event aggregator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using System.IO;
using LorveZo.Tool.TraceManager;
using CefSharp.WinForms;
using CefSharp;
using WpfClient.Modules.Meituan.NativeCode;
using WpfClient.Modules.Meituan.CEF;
using WpfClient.Modules.Meituan.Business;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace WpfClient.Modules.Meituan
{
    /// <summary>
    /// MeituanBrowser.xaml 的交互逻辑
    /// </summary>
    [Export("MeituanView",typeof(object)), Export(typeof(IDisposable)), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class MeituanBrowser : UserControl, IDisposable
    {
        /// <summary>
        /// The JS objects are registered and the handlers attached before Load, so the first page
        /// loaded can already reach them.
        /// </summary>
        [ImportingConstructor]
        public MeituanBrowser(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;
            _reminder.PropertyChanged += _reminder_PropertyChanged;
            CefHelper.Init(MeituanBusiness.CreateCefSetting());
            _wb = new ChromiumWebBrowser(string.Empty)
            {
                MenuHandler = new EmptyMenuHandler()
            };

            _wb.RegisterJsObject("loginWatcher", _loginWatcher);
            _wb.RegisterJsObject("reminder", _reminder);
            _wb.RegisterJsObject("printer", _meituanPrinter);
            _wb.FrameLoadEnd += _wb_FrameLoadEnd;
            _wb.AddressChanged += _wb_AddressChanged;
            _wb.Load(MeituanBusiness.Homepage);
            host.Child = _wb;

            InitDevTools();
        }

        /// <summary>
        /// 开发模式下按F12打开开发者工具
        /// </summary>
        [Conditional("DEBUG")]
        private void InitDevTools()
        {

            // InitDevTools is marked Conditional("DEBUG"), so release builds drop the
            // constructor's call and set no keyboard handler.
            KeyboardHandler handler = new KeyboardHandler();
            handler.KeyArrived += delegate (IWebBrowser b, KeyType t, int code, CefEventFlags m, bool i)
            {
                // Matching only RawKeyDown opens DevTools once per F12 press, not again on the
                // key-up or char events.
                if (t == KeyType.RawKeyDown && code == (int)System.Windows.Forms.Keys.F12)
                {
                   //F12
                   _wb.ShowDevTools();
                }
            };
            _wb.KeyboardHandler = handler;
        }

        /// <summary>
        /// 每当页面转到接单页面的时候执行
        /// </summary>
        private void HookAcceptOrders()
        {
            _wb.ExecuteScriptAsync(MeituanBusiness.AttachAcceptOrderPrintJs);
        }

        /// <summary>
        /// True for the exact home page or any URL starting with the login-success prefix; a null
        /// URL gives false.
        /// </summary>
        private bool IsHomePage(string url)
        {
            return url == MeituanBusiness.Homepage  || (url != null && url.StartsWith(MeituanBusiness.LoginSuccessUrlPrefix));
        }

        /// <summary>
        /// Exact matches only, against either of two login page URLs.
        /// </summary>
        private bool IsLoginPage(string url)
        {
            return url == MeituanBusiness.ClientLoginPage || url == MeituanBusiness.LoginPage;
        }

        private bool IsAcceptOrderPage(string url)
        {
            return url != null && url.EndsWith(MeituanBusiness.AcceptOrderPostfix);
        }

        private readonly ChromiumWebBrowser _wb;
        private readonly MeituanLoginWatcher _loginWatcher = new MeituanLoginWatcher();
        private readonly MeituanNewOrderReminder _reminder = new MeituanNewOrderReminder();
        private readonly MeituanPrinter _meituanPrinter = new MeituanPrinter();
        private readonly IEventAggregator _eventAggregator;

        #region Event Handlers

        /// <summary>
        /// A positive count is logged and re-injects the print hook when the browser is on the
        /// accept-order page. Every count, zero included, is then published on the aggregator.
        /// </summary>
        private void OnMeituanNewOrderCame(int meituanNewOrder)
        {
            if (meituanNewOrder > 0)
            {
                SysLogsManager.Instance.AddLogs(string.Format("未处理美团订单个数{0}", meituanNewOrder));
                //从第三方到美团来的 接单 通知，自动刷新接单页面
                if (IsAcceptOrderPage(_wb.Address))
                {
                    HookAcceptOrders();
                }
            }
            if (_eventAggregator != null)
            {
                _eventAggregator.GetEvent<LorveZo.Tool.MefTool.WpfClientMessageEvent>()
                    .Publish(new LorveZo.Tool.MefTool.EventDefine.WpfClientMessageEventArg("MeituanNewOrderCount")
                    { MessageData = meituanNewOrder });
            }
        }

        private void _wb_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            // Injected on every address change, whatever the URL.
            CefHelper.ExecJsInMainFrame(_wb, MeituanBusiness.SimulateMeituanPCClientJS);

            if (IsHomePage(e.Address))
            {
                // When a home page is reached, an empty marker file is created in the application
                // base directory if it is absent.
                string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeituanConfig");
                if (!File.Exists(filepath))
                {
                    File.Create(filepath);
                }
            }
        }

        /// <summary>
        /// Branches are tried in order and the first URL match wins. FrameLoadEnd fires for each
        /// frame, so a subframe's URL can select a script too.
        /// </summary>
        private void _wb_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (IsHomePage(e.Url))
            {
                CefHelper.ExecJsInMainFrame(_wb, MeituanBusiness.AttachHandleNewOrderCountJS);//检测新订单
            }
            else if (IsLoginPage(e.Url))
            {
                _wb.ExecuteScriptAsync(MeituanBusiness.AttachHandleLoginErrorJS);
            }
            else if (e.Url == MeituanBusiness.OrderHistoryPage)
            {
                _wb.ExecuteScriptAsync(MeituanBusiness.AttachHistoryPrintJs);
            }
            else if (IsAcceptOrderPage(e.Url))
            {
                HookAcceptOrders();
            }
        }

        /// <summary>
        /// The reminder raises PropertyChanged only when the value changes, so a page reporting the
        /// same count twice publishes once.
        /// </summary>
        private void _reminder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnMeituanNewOrderCame(_reminder.NewOrderCount);
        }
        #endregion

        public ChromiumWebBrowser Browser => _wb;

        /// <summary>
        /// Disposes only the browser; CEF is not shut down here.
        /// </summary>
        public void Dispose()
        {
            _wb.Dispose();
        }
    }
}
