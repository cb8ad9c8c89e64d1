/*
 * Hosts a Chromium browser inside a WPF control, loads the order-accepting page and exposes .NET
 * helper objects to page scripts. After each frame load it injects scripts, choosing them by
 * whether the URL is the login page. On each address change it injects the print replacement
 * script. Changes on the reminder pass through _reminder_PropertyChanged into OnBaiduNewOrderCame,
 * which logs positive counts and publishes every count on the event aggregator.
 */
using CefSharp;
using CefSharp.WinForms;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using WpfClient.Modules.Baidu.Business;
using WpfClient.Modules.Baidu.CEF;
using WpfClient.Modules.Baidu.NativeCode;
using WpfClient.Modules.CommonWindow.TouchScreen;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using YNWmTouchDevice;
using IWebBrowser = CefSharp.IWebBrowser;

namespace WpfClient.Modules.Baidu
{
    [Export("BaiduView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IDisposable))]
    public partial class BaiduBrowser : UserControl, IDisposable
    {
        private readonly ChromiumWebBrowser _wb;
        public ChromiumWebBrowser Browser { get { return _wb; } }

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// These helpers live as long as the control and are handed to page scripts in the
        /// constructor.
        /// </summary>
        private readonly BaiduLoginWatcher _loginWatcher = new BaiduLoginWatcher();
        private readonly BaiduNewOrderReminder _reminder = new BaiduNewOrderReminder();
        private readonly BaiduPrinter _baiduPrinter = new BaiduPrinter();
        private readonly BaiduSoundPlayer _player = new BaiduSoundPlayer();

        [ImportingConstructor]
        public BaiduBrowser(IEventAggregator eventAggregator)
        {
            InitializeComponent();

            _eventAggregator = eventAggregator;
            // Any property change on the reminder, whatever its name, republishes NewOrderCount.
            _reminder.PropertyChanged += _reminder_PropertyChanged;

            // Cef must be initialized before the ChromiumWebBrowser below is created;
            // CefHelper.Init skips initialization when the settings are null.
            CefHelper.Init(BaiduBusiness.CreateCefSetting());

            // Starts with an empty address; the real page is loaded only after the JS objects and
            // event handlers are attached.
            _wb = new ChromiumWebBrowser("")
            {
                MenuHandler = new EmptyMenuHandler(),
                RequestHandler = new RequestHandler(),
            };

            // Page scripts reach these .NET objects by the names given here.
            _wb.RegisterJsObject("loginWatcher", _loginWatcher);
            _wb.RegisterJsObject("reminder", _reminder);
            _wb.RegisterJsObject("printer", _baiduPrinter);
            _wb.RegisterJsObject("player", _player);
            _wb.RegisterJsObject("osk", new OskWrapper(this));
            _wb.FrameLoadEnd += _wb_FrameLoadEnd;
            _wb.AddressChanged += _wb_AddressChanged;
            _wb.Load(BaiduBusiness.AcceptOrderPage);
            // Assigning the WinForms browser to host puts it on screen inside WPF.
            host.Child = _wb;

            // InitDevTools is marked Conditional("DEBUG"), so builds without the DEBUG symbol drop
            // this call and set no keyboard handler.
            InitDevTools();
        }

        [Conditional("DEBUG")]
        private void InitDevTools()
        {
            var keyboardHandler = new KeyboardHandler();
            keyboardHandler.KeyArrived += (b, t, c, m, i) => {
                // Only a raw key-down with code 0x7B opens the developer tools.
                if (t == KeyType.RawKeyDown && c == 0x7B)
                {
                    _wb.ShowDevTools();
                }
            };

            _wb.KeyboardHandler = keyboardHandler;
        }

        private bool IsLoginPage(string url)
        {
            // A null url throws here, and StartsWith(string) compares culture-sensitively.
            return url.StartsWith(BaiduBusiness.LoginPrefix);
        }

        private void OnBaiduNewOrderCame(int baiduNewOrder)
        {
            // Example: a count of 3 logs and publishes 3; a count of 0 skips the log but is still
            // published.
            if (baiduNewOrder > 0)
            {
                SysLogsManager.Instance.AddLogs(string.Format("未处理百度订单个数{0}",  baiduNewOrder));
            }

            if (_eventAggregator != null)
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("BaiduNewOrderCount") { MessageData = baiduNewOrder });
        }

        private void _wb_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            // Exact string match, so the same page with an extra query or trailing slash does not
            // create the file.
            if (e.Address == BaiduBusiness.AcceptOrderPage)
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BaiduConfig");
                if (!File.Exists(file))
                {
                    // Disposing the stream returned by File.Create at once leaves an empty file
                    // with no open handle.
                    File.Create(file).Dispose();
                }
            }

            // Runs on every address change, for any address.
            _wb.ExecuteScriptAsync(BaiduBusiness.ReplacePrintJS);
        }

        private void _wb_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // FrameLoadEnd is raised off the UI thread, so focusing and the simulated click are
            // queued to the Dispatcher.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _wb.Focus();
                MessageTouchDevice.MoNiMouseClick(this._wb.Handle);
            }));

            // This fires for each frame that finishes loading, so these scripts can run more than
            // once per page.
            if (IsLoginPage(e.Url))
            {
                _wb.ExecuteScriptAsync(BaiduBusiness.AttachHandleLoginErrorJS);
            }
            else
            {
                _wb.ExecJsInMainFrame(BaiduBusiness.AttachHandleNewOrderCountJS);
                _wb.ExecuteScriptAsync(BaiduBusiness.ReplacePlaySoundJS);
            }
        }


        void _reminder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnBaiduNewOrderCame(_reminder.NewOrderCount);
        }

        public void Dispose()
        {
            // Only the browser is disposed; the helper objects and CEF itself are left as they
            // are.
            _wb.Dispose();
        }
    }
}
