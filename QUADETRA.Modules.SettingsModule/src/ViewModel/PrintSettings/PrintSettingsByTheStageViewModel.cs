/*
 * Edits the front-desk printer settings. The constructor queues LoadTheStageInit on the
 * dispatcher, which fetches the settings (from a separate URL for snack users) and maps them into
 * RespondPrintSettingsForTheStageDTOViewModel. It then picks the first selected brand, lists the
 * installed printers and selects the one matching the stored name, and appends a local "hall_add"
 * range entry. Save builds its request from those selections through AssembleUIValue, posts it,
 * and on success copies the printer name and several range choices into local config. Test print
 * sends a text job to the chosen printer on a background thread, with IsLoading true while it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Settings.PrintSettings;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Printer;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Composition;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Practices.ServiceLocation;

namespace WpfClient.Modules.SettingsModule.ViewModel.PrintSettings
{
    /// <summary>
    /// A MEF export with NonShared creation, so each import gets its own instance and its own load.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintSettingsByTheStageViewModel : ScViewModelBase
    {
        private bool _IsLoading;

        /// <summary>
        /// 关闭设置界面命令
        /// </summary>
        public System.Windows.Input.ICommand CloseSettingsCommand { get; set; }


        [ImportingConstructor]
        public PrintSettingsByTheStageViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
        
            RespondPrintSettingsForTheStageDTOViewModel = new RespondPrintSettingsForTheStageDTOViewModel();

            LocalPrintElementDTOViewModel = new LocalPrintElementDTOViewModel
            {
                LocalPrint = new List<string>()  //初始化
            };

            SaveCommand = new RelayCommand(DoSaveCommand);

            TestPrintCommand = new RelayCommand(TestPrint);

            // The load is queued on the dispatcher rather than run inline, so it runs after the
            // constructor has set the commands.
            Dispatcher.BeginInvoke(new Action(LoadTheStageInit), null);
            // IsLoading tracks test printing, not this load.
            IsLoading = false;

            CloseSettingsCommand = new ActionCommand(() =>
            {
                LorveZo.Tool.Config.ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(UIShowEnum.ShowSettingsView.ToString()));
            });
        }

        /// <summary>
        /// 是否正在打印
        /// </summary>
        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChangedEvent("IsLoading");
            }
        }

        #region 命令
        public ICommand SaveCommand { get; set; }
        public ICommand TestPrintCommand { get; set; }
        #endregion


        #region 可选的数据源
        /// <summary>
        /// -1 means no selection; AssembleUIValue then sends an empty brand.
        /// </summary>
        private int _brandSelectedIndex = -1;
        public int BrandSelectedIndex
        {
            get { return _brandSelectedIndex; }
            set { _brandSelectedIndex = value; RaisePropertyChangedEvent("BrandSelectedIndex"); }
        }

        private int _printerSelectedIndex = -1;
        public int PrinterSelectedIndex
        {
            get { return _printerSelectedIndex; }
            set { _printerSelectedIndex = value; RaisePropertyChangedEvent("PrinterSelectedIndex"); }
        }

        #endregion
        #region UI文本框中的数据源
        public RespondPrintSettingsForTheStageDTOViewModel RespondPrintSettingsForTheStageDTOViewModel { get; set; }
        private LocalPrintElementDTOViewModel _localPrintElementDTOViewModel;
        public LocalPrintElementDTOViewModel LocalPrintElementDTOViewModel 
        { 
            get
            {
                return _localPrintElementDTOViewModel;
            }
            set
            {
                _localPrintElementDTOViewModel = value;
                RaisePropertyChangedEvent("LocalPrintElementDTOViewModel");
            }
        }
        #endregion

        /// <summary>
        /// 组装UI中的数据准备提交
        /// </summary>
        /// <returns></returns>
        private RequestSaveTheStagePrintSettingsDTO AssembleUIValue()
        {
            RequestSaveTheStagePrintSettingsDTO result = new RequestSaveTheStagePrintSettingsDTO();

            // The index is used only when 0 <= index < Count, so index 2 with two printers gives
            // an empty name; the name also serves as the unique identifier.
            string printerName = PrinterSelectedIndex > -1 && LocalPrintElementDTOViewModel.LocalPrint.Count >=(PrinterSelectedIndex + 1) ?LocalPrintElementDTOViewModel.LocalPrint[PrinterSelectedIndex] :string.Empty;
            //前台打印机名称和唯一设备标识
            result.Name = printerName;
            result.UniqueIdentifier = printerName; 

            //前台打印机纸张大小
            foreach (var item in RespondPrintSettingsForTheStageDTOViewModel.PaperWidth.Where(item => item.IsSelect == true))
            {
                result.PaperWidth = item.Alias;
            }


            //转换为DTO
            RespondPrintSettingsForTheStageDTO printSettingForTheStage = new RespondPrintSettingsForTheStageDTO();
            // Range is serialized from this mapped DTO copy, so it includes the local "hall_add"
            // entry added during load.
            DtoAndViewModelMapper.MapViewModelToDTO(RespondPrintSettingsForTheStageDTOViewModel, printSettingForTheStage);

            //打印范围选中状态
            result.Range =SingleJsonConvertHelper.Instance.ConvertToJsonString(printSettingForTheStage.Range);

            // The brand alias is taken with the same bounds rule as the printer name.
            string printerBrandSelectedValue = _brandSelectedIndex > -1 && RespondPrintSettingsForTheStageDTOViewModel.PrinterBrands.Count >= (_brandSelectedIndex + 1) ? RespondPrintSettingsForTheStageDTOViewModel.PrinterBrands[_brandSelectedIndex].Alias : string.Empty;
            result.CurrentBrand = printerBrandSelectedValue;//打印机品牌类型
            result.Times = RespondPrintSettingsForTheStageDTOViewModel.Times;//打印机份数


            return result;
        }
        /// <summary>
        /// 提交UI中的数据保存
        /// </summary>
        private void DoSaveCommand()
        {
            RequestSaveTheStagePrintSettingsDTO saveDTO = AssembleUIValue();
            string requestJsonString = SingleJsonConvertHelper.Instance.ConvertToString(saveDTO);
            //获取
            var jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrintSettingOnCReceptionPrintSettingSubmitClick, requestJsonString, 0);
            string strErrorInfo = string.Empty;
            //验证获取结果并显示
            if (SingleJsonConvertHelper.Instance.CheckJsonResult(jObjectResult, out strErrorInfo))
            {
                #region 保存是否打印预订单
                //是否打印预订单
                var SyncYJ = RespondPrintSettingsForTheStageDTOViewModel.Range.FirstOrDefault(it => it.Alias == "reservation");
                if (SyncYJ != null)
                {
                    SystemValue.PrintPreOrder = SyncYJ.IsSelect;
                }
                // The success message is shown before the remaining config values are written.
                HttpBaseHelper.Instance.ShowMessage("保存成功", "消息提示");
            #endregion
                // 适配保存收银打印范围中的储值单
                var valueChoice = RespondPrintSettingsForTheStageDTOViewModel.Range.FirstOrDefault(s => s.Alias.Equals("member_recharge"));
                if (valueChoice != null)
                    ConfigManager.Instance.Config.IsPrintRecharge = valueChoice.IsSelect ? "1" : "0";

                //预约打印
                var c_reservation = RespondPrintSettingsForTheStageDTOViewModel.Range.FirstOrDefault(s => s.Alias.Equals("reservation"));
                if (c_reservation != null)
                    ConfigManager.Instance.Config.IsPrintReservation = c_reservation.IsSelect ? "1" : "0";

                // The stored printer name is the name sent to the server, which is empty when no
                // printer was selected.
                ConfigManager.Instance.Config.PrinterName = saveDTO.Name;
                //堂食是否打印堂食新加菜
                var itemPrintHallAdd = RespondPrintSettingsForTheStageDTOViewModel.Range.FirstOrDefault(it => it.Alias == "hall_add");
                // A missing "hall_add" entry is saved as true, matching the default used during
                // load.
                ConfigManager.Instance.Config.IsPrintHallAddGoods = itemPrintHallAdd != null ? itemPrintHallAdd.IsSelect : true;
            }
            else
            {
                strErrorInfo = string.Format("保存失败：{0}", strErrorInfo);
                messageBoxService.Show(strErrorInfo,"错误提示");
                return;
            }
        }

        /// <summary>
        /// 测试打印
        /// </summary>
        private void TestPrint()
        {
            //验证打印机名称
            if (this.PrinterSelectedIndex == -1)
            {
                HttpBaseHelper.Instance.ShowMessage("请选择打印机", "错误提示");
                return;
            }
            string printerName = string.Empty;
            // The name falls back to empty when no printers were listed.
            if (this.PrinterSelectedIndex > -1 && this.LocalPrintElementDTOViewModel.LocalPrint.Count>0)
            {
                printerName = this.LocalPrintElementDTOViewModel.LocalPrint[PrinterSelectedIndex];
            }
            else
            {
                printerName = string.Empty;
            }
            // Ip carries the printer name, and PrintType 1 marks the job as network type per the
            // inline note.
            TaskDTO printerTaskDTO = new TaskDTO
            {
                Content = string.Format("前台打印测试...{0}打印机名称：{1}{0}测试成功{0}{2}", Environment.NewLine, printerName, DateTime.Now),
                Ip = printerName,                
                PrintType = 1 //类型是网络，1，网络；0，USB
            };



            // Set before the background job starts, and cleared in both the completion and error
            // callbacks.
            IsLoading = true;
            // Printing runs off the UI thread; IsLoading is reset when the print completes or
            // fails.
            Observable.Start(() =>
            {
                // A new PrintDriveService is created for each test job and disposed when it
                // finishes.
                using (PrintDriveService driveService = new PrintDriveService(0))
                {  
                    driveService.PrintByDriver(printerTaskDTO);
                }
            }).Subscribe(r => 
            {
                IsLoading = false;
            }, ex =>
            {
                IsLoading = false;
                // The error message is posted to the dispatcher because this callback runs off the
                // UI thread.
                Dispatcher.BeginInvoke(new Action(() => HttpBaseHelper.Instance.ShowMessage(string.Format("打印测试失败：{0}", ex.Message), "错误提示")), null);
            });
        }
      

        /// <summary>
        /// 初始化数据源和初始值
        /// </summary>
        private void LoadTheStageInit()
        {
            // Any failure, including a network error, is reported with a message; the screen may
            // stay partly filled.
            try
            {
                string url = UrlPathInfo.Instance.ScreenPrintSettingOnCReceptionPrintSettingClick;

                if (SystemValue.IsSnackUser)//如果是快餐用户，则调用单独接口
                {
                    url = UrlPathInfo.Instance.KcPrintStageRange;
                }
                
              
                //获取数据
                var jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "",0);
                RespondPrintSettingsForTheStageDTO res;
                // A failed or empty result returns silently, leaving the screen's initial empty
                // values.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObjectResult,out res))
                    return;
                if (res == null)
                    return;

                #region 读取后台服务器数据

                DtoAndViewModelMapper.MapDTOToViewModel(RespondPrintSettingsForTheStageDTOViewModel, res);

                //初始化打印机品牌
                if (res.PrinterBrands != null)
                {
                    // Selects the first brand marked selected; with none, BrandSelectedIndex stays
                    // -1.
                    for (int i = 0; i < res.PrinterBrands.Count; i++)
                    {
                        if (!res.PrinterBrands[i].IsSelect)
                            continue;
                        BrandSelectedIndex = i;
                        break;
                    }
                }

                //打印机
                //取本机器下的打印机名称
                LocalPrintElementDTOViewModel.LocalPrint = new List<string>();
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                {
                    var printerName = PrinterSettings.InstalledPrinters[i];
                    LocalPrintElementDTOViewModel.LocalPrint.Add(printerName);
                    // An exact, case-sensitive match against the server's printer name; with no
                    // match, PrinterSelectedIndex stays at its current value.
                    if (printerName.Equals(RespondPrintSettingsForTheStageDTOViewModel.PrinterName))
                    {
                        PrinterSelectedIndex = i;
                    }
                }
                //堂食打印加菜
                bool printHallAdd = true;
                // A missing config value is seeded with true, so later saves and loads see a
                // stored value.
                if (ConfigManager.Instance.Config.IsPrintHallAddGoods.HasValue)
                    printHallAdd = ConfigManager.Instance.Config.IsPrintHallAddGoods.Value;
                else
                    ConfigManager.Instance.Config.IsPrintHallAddGoods = printHallAdd;
                // Appended locally after mapping, so it reaches the server through Range on save
                // and is read back into config there.
                RespondPrintSettingsForTheStageDTOViewModel.Range.Add(new RespondPrintSettingsForTheStageRangeDTOViewModel()
                {
                    Alias = "hall_add",
                    IsSelect = printHallAdd,
                    Name = "堂食加菜"
                });
                #endregion
            }
            catch (Exception ex)
            {
                // The screen may be left partly filled with whatever was mapped before the
                // exception.
                HttpBaseHelper.Instance.ShowMessage(string.Format("加载打印设置失败：{0}", ex.Message), "错误提示");
            } 
        }
    }
}
