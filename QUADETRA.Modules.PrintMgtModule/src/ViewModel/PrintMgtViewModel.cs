/*
 * Drives the print management screen as a single shared view model. It pages through print logs
 * filtered by type, lists the server's printers with their status, and reprints kitchen tickets.
 * Log loads run on a pool thread and add rows through the dispatcher, and a version counter
 * discards results from superseded loads. Printer refreshes run through Observable.Start: they
 * replace PrinterList, check each printer and publish one aggregate status event. On the main
 * host, a "PrinterStatusTimer" message starts refreshes that repeat every 90 seconds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using WpfClient.Modules.PrintMgtModule.Model;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.PrintHelper;

namespace WpfClient.Modules.PrintMgtModule.ViewModel
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PrintMgtViewModel:ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly PrintedItemService _service = new PrintedItemService();

        private CheckPrinterStatus _checkPrinterStatus;
        /// <summary>
        /// Log type sent with every query. It starts as "err" and PrintedTypeCommand replaces it
        /// with a lower-cased value.
        /// </summary>
        private string _contentType = "err";
        private ObservableCollection<PrintedItem> _printedItems;
        /// <summary>
        /// Incremented on every page load. A callback whose captured version no longer matches
        /// drops its results, so only the latest request fills PrintedItems.
        /// </summary>
        private int _loadVersion;
        private int _pageIndex = 1;
        private PagingDTO _paging;
        private List<PrinterModel> _printerList; 


        [ImportingConstructor]
        public PrintMgtViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _printedItems=new ObservableCollection<PrintedItem>();
            _paging=new PagingDTO();
            PrinterList = new List<PrinterModel>();

            _checkPrinterStatus = new CheckPrinterStatus();

            LoadCommand();
        }

        /// 加载指令
        private void LoadCommand()
        {
            PageChangeCommand = new RelayCommand(GetPrintedItemsByPage);
            PrintedTypeCommand = new RelayCommand(GetPrintedItemsByType);
            ClosePrintMgtCommand = new RelayCommand(() =>  _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(
                                new WpfClientMessageEventArg("ShowMainView")));
            RePrintCommand = new RelayCommand(OnRePrintCommand);

            // 是否订阅了打印状态检查
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("PrinterStatusTimer",
                x =>
                {
                    // Only the main host runs printer checks; other hosts ignore the message.
                    if (!SystemValue.IsMainHost) return;
                    // Refreshes once right away, then the timer repeats the refresh every 90 000
                    // ms on a pool thread.
                    GetNetPrinter();
                    Timer timer = new Timer();
                    timer.Elapsed += (sender, args) => GetNetPrinter();
                    timer.Interval = 1000 * 90; // 90秒执行一次
                    timer.Start();
                }, true);
        }

        /// 打印日志集合
        public ObservableCollection<PrintedItem> PrintedItems
        {
            get { return _printedItems; }
            set
            {
                if (_printedItems == value) return;
                _printedItems = value;
                RaisePropertyChangedEvent("PrintedItems");
            }
        }

        /// 分页信息
        public PagingDTO Paging
        {
            get { return _paging; }
            set
            {
                if (_paging == value) return;
                _paging = value;
                RaisePropertyChangedEvent("Paging");
            }
        }

        /// 页面变化指令
        public ICommand PageChangeCommand
        {
            get;
            private set;
        }

        /// 打印记录类型指令
        public ICommand PrintedTypeCommand
        {
            get;
            private set;
        }

        /// 关闭日志窗口指令
        public ICommand ClosePrintMgtCommand
        {
            get;
            private set;
        }
        /// 重新打印指令
        public ICommand RePrintCommand { get; set; }
        

        /// 刷新Tab数据
        public void RefreshTabItemData(object tabIndex)
        {
            // Reloads printers in the background and restarts the log list at page 1 with the
            // current type filter.
            GetNetPrinter();
            GetPrintedItemsByPage("1");
        }

        /// 根据类型获取打印记录
        private void GetPrintedItemsByType(object param)
        {
            // Stores the lower-cased type and then reloads from page 1, so changing the filter
            // always resets paging.
            _contentType = param.ToString().ToLower();
            GetPrintedItemsByPage("1");
        }

        /// 根据页数加载打印记录
        private void GetPrintedItemsByPage(object param)
        {
            // "1" resets to the first page, "next" and "prev" step by one, and any other value
            // reloads the current page; for example, page 3 plus "prev" queries page 2.
            string tempParam = param.ToString().ToLower();
            if (tempParam == "1")
            {
                _pageIndex = 1;
            }
            else if (tempParam.Equals("next"))
            {
                _pageIndex++;
            }
            else if (tempParam.Equals("prev"))
            {
                _pageIndex--;
            }
            PrintedItems.Clear();
            // Captures this load's version; any later call bumps _loadVersion and makes this load
            // stale.
            var version = ++_loadVersion;

            // The lambda reads _pageIndex and _contentType when it runs on the pool thread, not
            // when it is created.
            Func<PrintedItemsModel> dealFunc = () => _service.GetPrintedData(_pageIndex,_contentType);
            dealFunc.BeginInvoke((ar) =>
            {
                var list = dealFunc.EndInvoke(ar);
                // A newer load has started, so this result is dropped without touching the list or
                // Paging.
                if (version != _loadVersion) return;
                if (list == null || list.Data == null || list.Data.List == null) return;

                if (!list.Result)
                {
                    HttpBaseHelper.Instance.ShowMessage("查询出错：" + list.Msg, "");
                    return;
                }
                foreach (var printedItem in list.Data.List)
                {
                    // Rows are added on the UI thread because the bound collection must change
                    // there. The version is checked again inside the dispatch because a newer load
                    // can clear the list between dispatches.
                    Application.Current.Dispatcher.Invoke(new Action<PrintedItem>((msg) => { if (version == _loadVersion) _printedItems.Add(msg); }),printedItem);
                }
                // Set from the pool thread after all rows are added; PropertyChanged is raised
                // only if the reference differs.
                Paging = list.Data.Paging;
            }, null);
        }

        /// 响应重打命令
        private void OnRePrintCommand(object printId)
        {
            // Null and non-positive ids are ignored; int.Parse throws if the parameter is not a
            // whole number.
            if (printId == null) return;
            int printTaskId = int.Parse(printId.ToString());
            if (printTaskId <= 0) return;

            if (new MessageBoxService().Show(string.Format("是否确认重打后厨单？"), "系统提示",MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Runs only after the user confirms. A task that is not found does nothing, and a
                // task with empty content reports failure.
                var task = DataServiceHelper.GetPrintTaskById(printTaskId);
                if (task != null)
                {
                    if (string.IsNullOrEmpty(task.Content))
                    {
                        HttpBaseHelper.Instance.ShowMessage("重打失败，找不到指定的打印机信息。","");
                        return;
                    }
                    string tempContent = task.Content;
                    // Removes the first <ac:...>...</ac> block. If it is not found, tempContent
                    // keeps the whole content and the kitid step runs on it.
                    var match = Regex.Match(task.Content, string.Format("<{0}:[^>]*?>([^<]*)</{0}>", "ac"), RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        tempContent = task.Content.Replace(match.Value, "");
                    }
                    // Strips the first <kitid:...>...</kitid> block from the already stripped
                    // content, so both markers are gone before reprinting.
                    var match1 = Regex.Match(tempContent, string.Format("<{0}:[^>]*?>([^<]*)</{0}>", "kitid"), RegexOptions.IgnoreCase);
                    if (match1.Success)
                    {
                        tempContent = tempContent.Replace(match1.Value, "");
                    }
                    // Prefixes a reprint heading in the print markup and overwrites task.Content
                    // on the task object before it is printed.
                    task.Content = string.Format("<s:8>重打后厨</s>\r\n{0}", tempContent);
                    PrintHandle.Instance.PrintContent(new List<PrintTask>{task},true,false);
                    RefreshTabItemData(1);

                    // Logs the reprint under a key built from the task id; for example, task 15
                    // gives repeat_print_kitchen_15.
                    OperationLogService.AddCLog(string.Format("repeat_print_kitchen_{0}", task.Id), task.ToString());
                }
            }
        }

        /// 打印机列表
        public List<PrinterModel> PrinterList
        {
            get { return _printerList; }
            set
            {
                if (_printerList == value) return;
                _printerList = value;
                RaisePropertyChangedEvent("PrinterList");
            }
        }

        /// 发布打印机状态
        private void PublishPrinterStatus()
        {
            if (!SystemValue.IsMainHost) return;
            const string errorMsg = "未知";
            // Network printers go to the address-based service with Name used as the address. All
            // others go to the WMI check, which can block up to 30 seconds each.
            foreach (var model in PrinterList)
            {
                if (model.Type == "网络打印")
                {
                    model.Active = _checkPrinterStatus.GetPrinterStaus(model.Name);
                }
                else
                {
                    model.Active = _checkPrinterStatus.CheckPrinterStaus(model.Name);
                }
            }
            // Priority is an empty list giving "无", then any "异常", then any "未知", then any "缺纸",
            // and otherwise "正常". For example, one "缺纸" printer and one "未知" printer publish "未知".
            string msg = "正常";
            if (!PrinterList.Any()) msg = "无";
            else if (PrinterList.Any(s => s.Active.Equals("异常"))) { msg = "异常"; }
            else if (PrinterList.Any(s => s.Active.Equals(errorMsg))) { msg = errorMsg; }
            else if (PrinterList.Any(s => s.Active.Equals("缺纸"))) { msg = "缺纸"; }
            _eventAggregator.GetEvent<PrinterStatusEvent>().Publish(msg);
        }

        /// 获取网络打印机
        private void GetNetPrinter()
        {
            // Runs the HTTP fetch and the status checks on a background scheduler so the caller is
            // not blocked; PrinterList therefore raises PropertyChanged from that thread.
            Observable.Start(() =>
            {
                PrinterList = _service.GetNetPrinter();
                PublishPrinterStatus();
            });
        }
    }
}
