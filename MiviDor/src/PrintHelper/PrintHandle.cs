/*
 * Routes print tasks by PrintType. Types 1 and 3 go through a driver PrintService cached per
 * printer IP and brand, and type 2 goes to PrintInstructService on a background thread. On a host
 * that is not the main one, type 3 tasks are only stored, and the server is told to refresh.
 * Results go back through DataServiceHelper, either as a new task row or as a status update by Id.
 * All driver printing shares one static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using System.Text.RegularExpressions;
using LorveZo.DataTransportObject.Print;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.TraceManager;
using MiviDor.Client;
using MiviDor.Speech;

namespace MiviDor.PrintHelper
{
    public class PrintHandle
    {
        private readonly IEventAggregator _eventAggregator;

        private static PrintHandle instance;

        /// <summary>
        /// Creates the shared instance lazily under lockObj, so concurrent first callers get the
        /// same object. That first call resolves IEventAggregator from ServiceLocator, so the
        /// container must be ready by then.
        /// </summary>
        public static PrintHandle Instance
        {
            get
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        instance = new PrintHandle();
                    }
                    return instance;
                }
            }
        }

        private static readonly object lockObj = new object();
        private static readonly object lockObjPrint = new object();

        /// <summary>
        /// Holds cached driver services, one per "{Ip}-{PrinterBrand}" key, and is touched only
        /// inside lockObjPrint.
        /// </summary>
        private Dictionary<string, PrintService> PrintServiceList = new Dictionary<string, PrintService>();

        public PrintHandle()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        public void Init()
        {
        }

       

        /// <summary>
        /// Prints one task through the driver service for its printer. When isRepeatPrint is true,
        /// failures are not written through DataServiceHelper.
        /// </summary>
        public void PrintContentByDrive(PrintTask info, bool isRepeatPrint = false, bool isStorePrint = false)
        {
            lock (lockObjPrint)
            {
                if (info == null)
                {   
                    SysLogsManager.Instance.AddLogs("PrintContent，打印内容为空！");
                    return;
                }
                try
                {
                    var printKey = string.Format("{0}-{1}", info.Ip, info.PrinterBrand);
                    // A cached entry is reused as it is, and SetPrinter is not called again for
                    // it.
                    if (PrintServiceList.ContainsKey(printKey))
                    {
                        var printService = PrintServiceList[printKey];
                        if (printService != null)
                            printService.PrintTaskByDriver(info, isRepeatPrint, isStorePrint);

                    }
                    else
                    {
                        var printService = new PrintService(0);
                        // The service is cached before SetPrinter runs. Even if SetPrinter fails
                        // below, later tasks with the same key take the cached branch and skip the
                        // printer check.
                        PrintServiceList.Add(printKey, printService);
                        if (info.PrintType == 3 || info.PrintType == 1)
                        {
                            // On a first print, a failed printer lookup stores the task as done
                            // but unsuccessful and stops. On a reprint the failure is ignored and
                            // printing is still attempted.
                            if (!printService.SetPrinter(info.Ip, info.PrinterBrand) && !isRepeatPrint)
                            {
                                info.FailureMsg = "没有找到后台设置的打印机";
                                info.IsDone = true;
                                info.IsSuccess = false;
                                DataServiceHelper.InsertPrintTask(info);
                                return;
                            }
                        }
                        printService.PrintTaskByDriver(info, isRepeatPrint, isStorePrint);
                    }
                }
                catch (Exception e1)
                {
                    // A first print that throws is stored as not done and unsuccessful, with the
                    // exception message. A reprint stores nothing. Either way, a print refresh is
                    // then triggered.
                    if (!isRepeatPrint)
                    {
                        info.FailureMsg = e1.Message;
                        info.IsDone = false;
                        info.IsSuccess = false;
                        DataServiceHelper.InsertPrintTask(info);
                    }
                    RefreshPrint();
                    SysLogsManager.Instance.AddLogs(string.Format("PrintContent，打印异常！{0},{1}", e1.Message, e1.Source));
                }
            }
        }

        /// <summary>
        /// Dispatches each task by PrintType and skips any type other than 1, 2 and 3. Type 1
        /// always passes false for isRepeatPrint, and type 3 on the main host uses both flags'
        /// defaults.
        /// </summary>
        public void PrintContent(List<PrintTask> taskList, bool isRepeatPrint = false, bool isStorePrint = false)
        {
            if (!taskList.Any()) return;
            foreach (var taskItem in taskList)
            {
                switch (taskItem.PrintType)
                {
                    case 1:
                        PrintContentByDrive(taskItem, false, isStorePrint);
                        break;
                    case 3:
                        if (SystemValue.IsMainHost)
                        {
                            PrintContentByDrive(taskItem);
                        }
                        else
                        {
                            // Off the main host, the task is only recorded: a first print is
                            // inserted as pending, and a reprint has its status reset by Id. The
                            // server is then sent "refresh_print".
                            taskItem.FailureMsg = "";
                            taskItem.IsDone = false;
                            taskItem.IsSuccess = false;
                            if (!isRepeatPrint)
                            {
                                DataServiceHelper.InsertPrintTask(taskItem);
                            }
                            else
                            {
                                DataServiceHelper.UpdatePrintStatus(taskItem.Id, 0, 0, "重打厨单");
                            }
                            SubMachineSocket.Instance.NoticeServe("refresh_print");
                        }
                        break;
                    case 2:
                        // Type 2 runs off the calling thread, so PrintContent returns before the
                        // task is inserted or sent.
                        Observable.Start(() =>
                            {
                                // A first print is inserted as done and successful before sending,
                                // and the Id from the insert is parsed into taskItem.Id so the
                                // updates below can target that row. A failed send then sets that
                                // row to 1, 0 with a message such as "打印后厨失败", which is also
                                // spoken.
                                if (!isRepeatPrint)
                                {
                                    taskItem.IsDone = true;
                                    taskItem.IsSuccess = true;
                                    var insertReult = DataServiceHelper.InsertPrintTask(taskItem);
                                    taskItem.Id = int.Parse(insertReult.ToString());
                                }
                                var isPSuccess = PrintInstructService.PrintTask(taskItem);
                                if (!isPSuccess)
                                {
                                    taskItem.FailureMsg = string.Format("{0}后厨失败", isRepeatPrint ? "重打" : "打印");
                                    SpeechHandle.Speek(taskItem.FailureMsg);
                                    DataServiceHelper.UpdatePrintStatus(taskItem.Id, 1, 0, taskItem.FailureMsg);
                                }
                                else if (isRepeatPrint)
                                {
                                    DataServiceHelper.UpdatePrintStatus(taskItem.Id, 1, 1, "重打厨单成功");
                                }
                            });
                      break;
                }
            }
        }

        /// <summary>
        /// Removes every &lt;...&gt; tag and splits the text on CRLF, dropping empty lines. Each
        /// remaining line is wrapped as bold + line + nBold + CRLF, and blank lines plus the
        /// GetCutTag sequence close the text. For example, "&lt;p&gt;A&lt;/p&gt;\r\n\r\nB" yields
        /// the two lines "A" and "B".
        /// </summary>
        private string GetNetPrintContent(string content)
        {
            var regex = @"<[^>]+>";
            content = Regex.Replace(content, regex, "");
            var bold = ((char)0x1D).ToString() + ((char)0x21).ToString() + ((char)0x11).ToString();
            var nBold = ((char)0x1D).ToString() + ((char)0x21).ToString() + ((char)0x00).ToString();
            var fzBold = ((char)0x1B).ToString() + ((char)0x21).ToString() + ((char)0x08).ToString();
            var nFzBold = ((char)0x1B).ToString() + ((char)0x21).ToString() + ((char)0x00).ToString();
            var setCenterDyn = ((char)0x1B).ToString() + ((char)0x61).ToString() + ((char)0x01).ToString();
            var setCenterSta = ((char)0x1B).ToString() + ((char)0x61).ToString() + ((char)0x00).ToString();
            var contentArr = content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var newCpntent = new StringBuilder();
            foreach (var ent in contentArr)
            {
                newCpntent.Append(bold + ent + nBold + "\r\n");
            }
            newCpntent.AppendLine("\r\n\r\n");
            return newCpntent + GetCutTag();
        }

        private string GetCutTag()
        {
            var cutTag = ((char)29).ToString() + ((char)86).ToString() + ((char)0).ToString();
            // The cut sequence comes after three CRLFs.
            cutTag = "\r\n\r\n\r\n" + cutTag;
            return cutTag;
        }

        /// <summary>
        /// The main host publishes InvokePrintEvent(true) locally. Any other machine sends
        /// "refresh_print" to the server through SubMachineSocket instead.
        /// </summary>
        public void RefreshPrint()
        {
            if (SystemValue.IsMainHost)
            {
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
            else
            {
                SubMachineSocket.Instance.NoticeServe("refresh_print");
            }
        }
    }
}
