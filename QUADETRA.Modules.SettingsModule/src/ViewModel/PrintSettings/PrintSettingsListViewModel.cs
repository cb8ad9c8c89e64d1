/*
 * Lists the printers of one kind, kitchen or tag, for the settings screen and reports their
 * combined status. LoadInitDatas fetches the list from PrinterService on a background task, sets
 * HasPrinter, and on the main host refreshes each printer's Active value before publishing one
 * summary string through PrinterStatusEvent. The add and modify commands do not edit anything
 * here: they write the mode, the printer kind and the chosen ID into SystemValue, then load the
 * "PrintSettingsByCookRoomUC" view into "ArtMainRegion". Delete calls the server synchronously and
 * then reloads with the kind remembered from the last LoadInitDatas call.
 */
namespace WpfClient.Modules.SettingsModule.ViewModel.PrintSettings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows.Input;
    using Microsoft.Expression.Interactivity.Core;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using Newtonsoft.Json.Linq;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.Tool.Config;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Transport.ClientService;
    using MiviDor.PrintHelper;
    using WpfClient.Modules.SettingsModule.Model;

    /// <summary>
    /// NonShared gives each import its own instance, so the IsTagPrinter value belongs to one list
    /// view.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintSettingsListViewModel : ScViewModelBase
    {
        protected IServiceLocator _serviceLocator;
        /// <summary>
        /// Set only by LoadInitDatas; it picks the printer type queried (true gives 2, false gives
        /// 1), is copied into SystemValue before the edit view opens, and is reused when the list
        /// reloads after a delete.
        /// </summary>
        private bool IsTagPrinter;

        [ImportingConstructor]
        public PrintSettingsListViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            _serviceLocator = serviceLocator;
            this.AddNewPrintCommand = new RelayCommand(this.DoAddNewPrintCommand);
            this.ModifyPrintCommand = new RelayCommand(this.DoModifyPrintCommand);
            this.DeletePrintCommand = new RelayCommand(this.DoDeletePrintCommand);
            // Saves the configuration first, then asks WpfClientMessageEvent listeners to show the
            // settings view.
            this.CloseSettingsCommand = new ActionCommand(
                () =>
                {
                    ConfigManager.Instance.SaveConfig();
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
                });
        }

        public ICommand CloseSettingsCommand { get; set; }

        public ICommand AddNewPrintCommand { get; set; }

        public ICommand ModifyPrintCommand { get; set; }

        public ICommand DeletePrintCommand { get; set; }

        private IEventAggregator eventAggregator;

        #region Properties

        private List<PrinterModel> _printers;

        public List<PrinterModel> Printers
        {
            get
            {
                return _printers;
            }
            set
            {
                _printers = value;
                this.RaisePropertyChanged(() => this.Printers);
            }
        }

        private bool _HasPrinter;
        public bool HasPrinter
        {
            get
            {
                return _HasPrinter;
            }
            set
            {
                _HasPrinter = value;
                this.RaisePropertyChangedEvent("HasPrinter");
            }
        }

        #endregion Properties

        /// <summary>
        /// The parameter arrives as object and is used only if its string form parses as an int:
        /// "12" deletes printer 12, while null or "abc" is ignored without any message.
        /// </summary>
        private void DoDeletePrintCommand(object printID)
        {
            if (printID == null)
                return;

            int editID;
            if (int.TryParse(printID.ToString(), out editID))
            {
                this.DelPrint(editID);
            }
        }

        /// <summary>
        /// Parses the parameter the same way as delete; on success the shared edit view opens in
        /// edit mode for that ID, because IsAddPrinter is false.
        /// </summary>
        private void DoModifyPrintCommand(object printID)
        {
            if (printID == null)
                return;

            int editID;
            if (int.TryParse(printID.ToString(), out editID))
            {
                SystemValue.IsTagPrinter = IsTagPrinter;
                //load edit printer UI
                SystemValue.IsAddPrinter = false;
                SystemValue.edittingPrinterId = editID;

                RegionManage.LoadRegionView("PrintSettingsByCookRoomUC", "ArtMainRegion");
            }
        }

        /// <summary>
        /// Add mode sets IsAddPrinter to true and stores no printer ID.
        /// </summary>
        private void DoAddNewPrintCommand()
        {
            SystemValue.IsTagPrinter = IsTagPrinter;
            SystemValue.IsAddPrinter = true;
            RegionManage.LoadRegionView("PrintSettingsByCookRoomUC", "ArtMainRegion");
        }

        /// <summary>
        /// The request blocks the calling thread until the server answers. On success the list
        /// reloads with the same printer kind; on failure the server's error text is appended to
        /// the message shown.
        /// </summary>
        private void DelPrint(int printID)
        {
            JObject responseJObject = HttpBaseHelper.Instance
                .GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterDelPrinter, "id=" + printID.ToString(), 0);

            string errorState;
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(responseJObject, out errorState))
            {
                messageBoxService.Show("删除打印机成功", "消息提示");
                LoadInitDatas(IsTagPrinter);
            }
            else
            {
                errorState = string.Format("删除后厨打印机失败：{0}", errorState);
                messageBoxService.Show(errorState, "错误提示");
            }
        }

        /// <summary>
        /// AllowDefault leaves this null when no export named "GetPrinterStaus" exists, which
        /// RefreshPrinterStatus checks before calling it.
        /// </summary>
        [Import("GetPrinterStaus", typeof(Func<string, string>), AllowDefault = true)]
        public Func<string, string> RefreshNetPrinterStatus { get; set; }

        public void LoadInitDatas(bool isTagPrinter = false)
        {
            try
            {
                IsTagPrinter = isTagPrinter;

                // The load runs on a background thread through Observable.Start, so this method
                // returns before Printers is filled.
                Observable.Start(() =>
                {
                    // A null result becomes an empty list, so HasPrinter ends up false and the
                    // status loop has nothing to visit.
                    Printers = new PrinterService().GetPrinterList(IsTagPrinter ? 2 : 1) ?? new List<PrinterModel>();

                    if (Printers != null && Printers.Count > 0)
                    {
                        HasPrinter = true;
                    }
                    else
                    {
                        HasPrinter = false;
                    }

                    RefreshPrinterStatus();
                });
            }
            catch (Exception exp)
            {
                SysLogsManager.Instance.AddError(exp.Message, "LoadInitDatas");
            }
        }

        /// <summary>
        /// Only the main host checks status. Printers whose PrintType is "网络" are queried through
        /// PrinterStatusService; every other printer uses the imported function, or keeps its
        /// current Active value when that function is absent.
        /// </summary>
        private void RefreshPrinterStatus()
        {
            if (!SystemValue.IsMainHost)
                return;

            foreach (var printer in Printers)
            {
                if (printer.PrintType == "网络")
                {
                    printer.Active = PrinterStatusService.GetPrinterStatus(printer.PrinterName);
                }
                else
                {
                    if (RefreshNetPrinterStatus != null)
                    {
                        printer.Active = RefreshNetPrinterStatus(printer.PrinterName);
                    }
                }
            }

            PublishPrinterStatus(Printers);
        }

        /// <summary>
        /// The summary follows a fixed priority: an empty list gives "无", any "异常" beats any "未知",
        /// and otherwise "正常". For example, statuses "正常", "未知", "异常" publish "异常".
        /// </summary>
        private void PublishPrinterStatus(List<PrinterModel> printerList)
        {
            if (!SystemValue.IsMainHost)
                return;

            string printstatus = "正常";

            if (!printerList.Any())
            {
                printstatus = "无";
            }
            else if (printerList.Any(s => s.Active.Equals("异常")))
            {
                printstatus = "异常";
            }
            else if (printerList.Any(s => s.Active.Equals("未知")))
            {
                printstatus = "未知";
            }

            eventAggregator.GetEvent<PrinterStatusEvent>().Publish(printstatus);
        }
    }
}
