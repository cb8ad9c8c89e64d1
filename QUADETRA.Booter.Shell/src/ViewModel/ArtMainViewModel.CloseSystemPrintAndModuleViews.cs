/*
 * Handles closing and re-login, clearing the customer display, polling and printing print tasks,
 * and switching the shell to a module view. Most steps reach other parts of the client by
 * publishing WpfClientMessageEvent messages, keyed by a string, through the shared
 * _eventAggregator. CloseSystem shows a waiting overlay, asks for confirmation on the dispatcher,
 * and waits in WaitWpfAndPhpUpgraded on a worker thread before it shuts down or publishes
 * RestartApplication. QueryPrint holds PrintLock while it fetches up to 200 driver tasks, groups
 * them by Ip and prints each group in parallel by print type. ShowModuleWindow maps
 * SystemValue.CheckoutSource to a module name, clears the display through HandClearData and
 * publishes that module's refresh message.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;
using BackStageService = BackStageProcess.BackStageService;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// 主界面数据访问接口
    /// 实现界面逻辑主要参考 Prism框架
    /// </summary>
    public partial class ArtMainViewModel : ScViewModelBase
    {
        #region 私有方法

        /// <summary>
        /// 处理数据
        /// </summary>
        private void HandClearData()
        {
            //清空客显
            ClearScreenData();

            //发送公式至客显
            if (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.CustomerShowPort))
            {
                // The "CustomerShow" message with Money "0" and DisplayType 0 is sent only when a
                // customer display port is configured; a null or empty port skips it.
                var customerShowEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var customerShowArg = new WpfClientMessageEventArg("CustomerShow");
                customerShowArg.MessageData.Money = "0";
                customerShowArg.MessageData.PortName = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
                customerShowArg.MessageData.DisplayType = 0;
                customerShowEvent.Publish(customerShowArg);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary> 
        private void CloseSystem(string action)
        {
            // The upgrade notice is shown before the dispatcher call so the user sees it while the
            // wait below runs.
            if (!SystemValue.WpfUpgradeStatus || !SystemValue.PhpUpgradeStatus)
            {
                // Only a branch below resets this overlay; the exit paths never reset it, because
                // the application shuts down.
                BlackOpacityVisible = Visibility.Visible;
                Message = "软件正在升级，预计1—5分钟，\r\n请勿断开电源或网络，升级成功会自动退出程序";
                IsShowWaiting = true;
            }

            //点击退出客户端提示预计1-5分钟就ok、
            Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(async () =>
            {
                // "shutdownnoconfirm" skips the message box. Any other value asks first:
                // "shutdown" asks to exit the product, and every other value is handled as a
                // re-login.
                if (action == "shutdownnoconfirm")
                {
                    // This waits on a background thread for up to about two minutes while the
                    // upgrade finishes.
                    await Task.Run(() => WaitWpfAndPhpUpgraded());
                    // Shutdown runs once the wait returns, whether the upgrade finished or the
                    // wait gave up.
                    Application.Current.Shutdown();
                }
                else
                {
                    MessageBoxService messageService = new MessageBoxService();
                    string tip = action.Equals("shutdown") ? (string.Format("确定退出{0}？", BackStageService.SystemConfig.CurrentConfig.ProductName)) : "确定重新登录吗？";
                    if (messageService.Show(tip, "提示", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The async lambda is cast to Action, so Dispatcher.Invoke returns at the
                        // first await and does not wait for the upgrade; the code after the await
                        // resumes on the UI thread.
                        await Task.Run(() => WaitWpfAndPhpUpgraded());
                        if (action.Equals("shutdown"))
                        {
                            Application.Current.Shutdown();
                        }
                        else
                        {
                            // For a re-login the overlay and message are cleared before
                            // RestartApplication is published, so a handler elsewhere can restore
                            // the settings state.
                            BlackOpacityVisible = Visibility.Collapsed;
                            IsShowWaiting = false;
                            Message = "";

                            //恢复设置状态
                            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("RestartApplication"));
                        }
                    }
                    else
                    {
                        // Answering No undoes the overlay set above, including the upgrade notice
                        // if it was shown.
                        BlackOpacityVisible = Visibility.Collapsed;
                        IsShowWaiting = false;
                        Message = "";
                    }
                }
            }));
        }

        /// <summary>
        /// 等待PHP和WPF升级完成
        /// </summary>
        private void WaitWpfAndPhpUpgraded()
        {
            //防止永远也退出不去
            var errorCount = 0;
            // If both flags are already true, this returns at once. Otherwise it checks once a
            // second and returns when both are true, or when the 121st check still finds one
            // false, which is after about 120 seconds of sleeping.
            while (!SystemValue.WpfUpgradeStatus || !SystemValue.PhpUpgradeStatus)
            {
                errorCount++;
                if (errorCount > 120)
                {
                    return;
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 清除客显内容
        /// </summary>
        private void ClearScreenData()
        {
            // FlushOrderList, with null MessageData, is published only when Screen.AllScreens
            // reports at least two screens.
            if (System.Windows.Forms.Screen.AllScreens.Length >= 2)
            {
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("FlushOrderList") { MessageData = null });
            }
        }

        /// <summary>
        /// 打印回调函数
        /// </summary>
        /// <param name="isSuccess">打印是否成功</param>
        private void CallBackPrintResult(bool isSuccess)
        {
            // On success FailureMsg is empty and IsSucc is 1; on failure the message is stamped
            // with local time to the millisecond and IsSucc is 0. Id comes from the _ipPrintId
            // field, so it must hold the job being reported before this is called.
            var reqInfo = new RequestCPrintersTaskBackTaskDTO()
            {
                FailureMsg = isSuccess ? "" : "打印失败!" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                Id = _ipPrintId.ToString(),
                IsSucc = isSuccess ? 1 : 0
            };
            string strError;
            // A failed write-back is only logged; {1} puts the id, URL and error on separate
            // lines, and nothing retries it.
            if (!reqInfo.Excute(reqInfo, out strError, UrlPathInfo.Instance.CPrintersTaskBackTask))
            {
                SysLogsManager.Instance.AddError(string.Format("【打印回写失败】:ID={0}{1}{2}{1}{3}", reqInfo.Id, Environment.NewLine, UrlPathInfo.Instance.CPrintersTaskBackTask, strError), "");
            }
        }

        /// <summary>
        /// 查询打印
        /// </summary>
        private void QueryPrint()
        {
            // Callers on other threads block here until the current poll and all its printing end.
            lock (PrintLock)
            {
                try
                {
                    // The loop repeats only after a new error; every other path breaks. So one
                    // call prints at most one fetched batch of up to 200 tasks.
                    while (true)
                    {
                        string strError;
                        bool bolIsSuc;
                        var res = ExcuteExtenssion.Excute<RespondCPrintersTaskGetTaskDTO>(UrlPathInfo.Instance.CPrintersTaskGetTask, "limit=200&printer=driver", out strError, out bolIsSuc);
                        // _error persists across calls. A new error is logged and the fetch is
                        // retried at once, and the same error twice in a row stops the poll. An
                        // error equal to one from an earlier call stops it without being logged. A
                        // failure with an empty error text falls through to the null checks.
                        if (!bolIsSuc && !string.IsNullOrEmpty(strError))
                        {
                            if (_error == strError) break;
                            _error = strError;
                            SysLogsManager.Instance.AddError(strError, "[打印]");
                            continue;
                        }

                        // A null reply or null task list ends the poll, as does an empty list, a
                        // repeated error, or one printed batch.
                        if (res == null || res.Task == null) break;
                        if (!res.Task.Any())
                        {
                            //当打印队列为空的时候，自动退出等待
                            break;
                        }

                        // In debug mode the ids are logged as one string; tasks 5 and 7 give "5,
                        // 7, ".
                        if (ConfigManager.Instance.Config.IsDebugMode)
                        {
                            string printTaskIds = "";
                            res.Task.ForEach(it =>
                            {
                                printTaskIds += it.Id + ", ";
                            });

                            SysLogsManager.Instance.AddLogs("查到并即将打印的任务ID列表：" + printTaskIds);
                        }

                        // The groups run one after another, in order of their first appearance.
                        // Only tasks that share an Ip run in parallel, so the per-task work must
                        // tolerate running at the same time.
                        var queryResGroupByIp = res.Task.GroupBy(x => x.Ip);
                        foreach (var it in queryResGroupByIp)
                        {
                            Parallel.ForEach(it, taskItem =>
                            {
                                switch (taskItem.PrintType)
                                {
                                    case (int)PrintDriverTypeEnum.Content:
                                        // Content tasks print Times copies; zero or a negative
                                        // value prints nothing.
                                        for (var index = 0; index < taskItem.Times; index++)
                                        {
                                            // When IsPrintHallAddGoods is explicitly false and the
                                            // content contains 店内加菜, the break stops at the first
                                            // copy, so no copy prints. A null setting prints
                                            // normally.
                                            if (ConfigManager.Instance.Config.IsPrintHallAddGoods.HasValue && !ConfigManager.Instance.Config.IsPrintHallAddGoods.Value && taskItem.Content.Contains("店内加菜"))
                                            {
                                                SysLogsManager.Instance.AddLogs("打印内容包含'店内加菜'，且开启了不打印功能，所以不打印前台加菜小票.");
                                                break;
                                            }
                                            //此调用会自行阻塞，待发出打印后，就会关闭，然后函数会直接返回
                                            PrintContent(taskItem);
                                        }
                                        break;
                                    case (int)PrintDriverTypeEnum.Picture:
                                        // Picture tasks print only on the main host; on any other
                                        // host they are skipped and no status is written here.
                                        if (SystemValue.IsMainHost)
                                        {
                                            for (int indexPic = 0; indexPic < taskItem.Times; indexPic++)
                                            {
                                                PrintContent(taskItem);
                                            }
                                        }
                                        break;
                                    case (int)PrintDriverTypeEnum.Instructions:
                                        // An instruction task is copied into a PrintTask and sent
                                        // once; Times travels inside the PrintTask instead of
                                        // being looped over here.
                                        var printInfo = new PrintTask
                                        {
                                            Content = taskItem.Content,
                                            Id = taskItem.Id,
                                            Height = taskItem.Height,
                                            Width = taskItem.Width,
                                            Times = taskItem.Times,
                                            Ip = taskItem.Ip,
                                            PrintType = taskItem.PrintType
                                        };
                                        var isSuccess = MiviDor.PrintHelper.PrintInstructService.PrintTask(printInfo);
                                        if (!isSuccess)
                                        {
                                            taskItem.FailureMsg = "指令打印失败";
                                            MiviDor.Speech.SpeechHandle.Speek("后厨打印失败");
                                        }
                                        // Only instruction tasks write their status back here. On
                                        // success FailureMsg is whatever the task already carried.
                                        DataServiceHelper.UpdatePrintStatus(taskItem.Id, 1, isSuccess ? 1 : 0, taskItem.FailureMsg);

                                        break;
                                }
                            });
                        }
                        // This ends the poll after one batch has been dispatched.
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and ends the poll, and the groups that remain are
                    // not printed. Parallel.ForEach wraps task exceptions in AggregateException,
                    // so the logged message may be its generic text.
                    SysLogsManager.Instance.AddLogs("打印错误：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 打印公式
        /// </summary> 
        /// <param name="info">内容实体</param>
        public void PrintContent(TaskDTO info)
        {
            // A null task is ignored.
            if (info == null)
                return;
            //创建打印对象，等待打印处理
            using (var print = new MiviDor.Printer.PrintDriveService(info.Id))
            {
                // The using disposes the print service as soon as PrintByDriver returns.
                print.PrintByDriver(info);
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 打开功能模块
        /// </summary>
        /// <param name="itemModel"></param>
        private void OnModuleCallBackEvent(RibbonToolbarItemModel itemModel)
        {
            //指派执行方法
            itemModel.Command = new RelayCommand(() =>
            {
                // While _bolLinkGoTo is set, each click on 后台管理 is ignored and the flag stays set.
                // A click on any other item clears the flag and opens its view.
                if (_bolLinkGoTo && itemModel.Name == "后台管理") return;
                _bolLinkGoTo = false;
                ExecuteShowView(itemModel);
            });
            // The command is attached before the item is added, so the toolbar never shows the
            // item without a command.
            RibbonToolbarItemList.Add(itemModel);
        }

        /// <summary>
        /// 查看菜单所点订单
        /// </summary>
        /// <param name="arg"></param>
        private void ShowSnackView(WpfClientMessageEventArg arg)
        {
            // The toolbar item is matched on MessageData.Index. If nothing matches, nothing
            // happens; otherwise the view opens with orderId passed as a string.
            var menu = RibbonToolbarItemList.FirstOrDefault(x => x.Index.Equals(arg.MessageData.Index));
            if (menu == null) return;
            //切换界面
            ExecuteShowView(menu, arg.MessageData.orderId.ToString());
        }

        private void ShowModuleWindow()
        {
            var strModelName = string.Empty;
            // Any other CheckoutSource leaves the name empty; SetCurrentView still receives "" and
            // none of the module branches below run.
            switch (SystemValue.CheckoutSource)
            {
                case CheckoutEnum.Hall:
                case CheckoutEnum.HallAddGoods:
                    strModelName = "堂食";
                    break;
                case CheckoutEnum.Takeaway:
                    strModelName = "外卖";
                    break;
                case CheckoutEnum.HistoryOrder:
                case CheckoutEnum.RepealOrder:
                case CheckoutEnum.BindCard:
                case CheckoutEnum.BillBreakage:
                    strModelName = "订单";
                    break;
            }
            // The view is set first, then the display is cleared, the order panel hidden and
            // ShowMainView published, before the message for each module.
            SetCurrentView(strModelName);
            HandClearData();
            IsShowOrder = false;
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowMainView"));

            if (strModelName.Equals("堂食"))
            {
                //如果是网络吧餐厅模式，运行外卖直接运行
                if (SystemValue.IsSnackUser)
                {
                    // Snack users load history goods with an empty orderId and isGuaDan false,
                    // instead of refreshing seats.
                    var snackEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                    var snackEventArg = new WpfClientMessageEventArg("LoadSnackHistoryGoods");
                    snackEventArg.MessageData.orderId = "";
                    snackEventArg.MessageData.isGuaDan = false;
                    snackEvent.Publish(snackEventArg);
                }
                else
                {
                    // Seat refresh is re-enabled. IsAuditNeedRefresh is reset after
                    // InitOrderMgtView is published, so that reload happens once per set.
                    _eventAggregator.GetEvent<AllowRefreshSeatEvent>().Publish(true);
                    if (SystemValue.IsAuditNeedRefresh)
                    {
                        //AuditOrderResult 分单审核未通过 订单===error
                        _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("InitOrderMgtView"));
                        SystemValue.IsAuditNeedRefresh = false;
                    }
                }
            }
            else if (strModelName.Equals("外卖"))
            {
                // Returning to takeaway publishes TakeAwayMessages with OrderId "0".
                var takeAwayEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var takeAwayEventArg = new WpfClientMessageEventArg("TakeAwayMessages");
                takeAwayEventArg.MessageData.OrderId = "0";
                takeAwayEvent.Publish(takeAwayEventArg);
            }
            else if (strModelName.Equals("订单"))
            {
                // Every source that maps to 订单 reloads the order management view.
                _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("InitOrderMgtView"));
            }
        }
        #endregion
    }
}
