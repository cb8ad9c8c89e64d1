/*
 * Configures serial-port hardware. At construction it lists the machine's COM ports twice: once
 * into OtherSettinsUIDTOViewModel for the customer display and phone ports, and once into
 * DzcSettinsUIDTOViewModel for the DZC port, preselecting each configured port that is still
 * present. TestCommand publishes a CustomerShow message so the display shows 99.99 on the chosen
 * port. OpenMoneyBoxCommand calls MoneyBox.OpenMoneyBoxByUsb with the configured printer name.
 * SaveCommand checks the customer display port against the other configured ports before writing
 * it into the in-memory config, and CloseSettingsCommand is the command that calls SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;
using MiviDor.Printer;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using DtoMapDtoModel;

namespace WpfClient.Modules.SettingsModule.ViewModel.Other
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OtherSettingsViewModel : ScViewModelBase
    {
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// 关闭或者保存
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }

        [ImportingConstructor]
        public OtherSettingsViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            CloseSettingsCommand = new ActionCommand(() =>
            {
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });

            // Both panels use the same view model type; in DzcSettinsUIDTOViewModel,
            // SelectCustomerCom holds the DZC port, not a customer display port.
            OtherSettinsUIDTOViewModel = new OtherSettinsUIDTOViewModel();
            DzcSettinsUIDTOViewModel = new OtherSettinsUIDTOViewModel();
            OpenMoneyBoxCommand = new RelayCommand(() =>
                                             {
                                                 // Without a configured front printer name, only a
                                                 // message is shown and the money box is not touched.
                                                 if (string.IsNullOrEmpty(ConfigManager.Instance.Config.PrinterName))
                                                 {
                                                     HttpBaseHelper.Instance.ShowMessage("请先设置前台打印机。", "");
                                                 }
                                                 else
                                                     MoneyBox.OpenMoneyBoxByUsb(ConfigManager.Instance.Config.PrinterName);
                                             });
            SaveCommand = new RelayCommand(DoSaveCommand);
            TestCommand = new RelayCommand(() =>
                                               {
                                                   // Null selections become empty strings so the
                                                   // comparisons below never see null.
                                                   string defaultPort = string.Empty;
                                                   string dzcDefaultPort = string.Empty;
                                                   if ( OtherSettinsUIDTOViewModel.SelectCustomerCom != null)
                                                   {
                                                       defaultPort = OtherSettinsUIDTOViewModel.SelectCustomerCom;
                                                   }
                                                  
                                                   if (DzcSettinsUIDTOViewModel.SelectCustomerCom != null)
                                                   {
                                                       dzcDefaultPort = DzcSettinsUIDTOViewModel.SelectCustomerCom;
                                                   }
                                                   // Two panels set to the same non-empty port are
                                                   // refused; two empty ports pass this check and are
                                                   // then stopped by the empty-port check.
                                                   if (dzcDefaultPort == defaultPort && defaultPort != "")
                                                   {
                                                       ShowMessageBox("串口号不能相同，请重新选择", "提示");
                                                   }
                                                   else {
                                                       if (string.IsNullOrEmpty(defaultPort))
                                                       {
                                                           ShowMessageBox("客显串口号不能为空", "提示");
                                                           return;
                                                       }
                                                       var publishEvent = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                                                       var customerEvent = new WpfClientMessageEventArg("CustomerShow");
                                                       //定义客显内容
                                                       string str = "99.99";
                                                       customerEvent.MessageData.Money = str;
                                                       customerEvent.MessageData.PortName = defaultPort;//如果客显当前有串口,需要释放
                                                       customerEvent.MessageData.DisplayType = 3;//（3重新打开串口）
                                                       //发布消息
                                                       publishEvent.Publish(customerEvent);

                                                       // The box is shown right after publishing, so
                                                       // success is judged by the user reading 99.99 on the
                                                       // display.
                                                       base.ShowMessageBox("如果客现现在显示的是99.99 就表示已经正确，请点下面的保存", "提示");
                                                   }
                                               });
            // Runs last, after both panel view models exist, because it fills their port lists.
            LoadLocalCom();
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        public ICommand SaveCommand  { get; private set; }
        public ICommand TestCommand { get; private set; }
        public ICommand OpenMoneyBoxCommand { get; set; }
        public OtherSettinsUIDTOViewModel OtherSettinsUIDTOViewModel { get; set; }
        public OtherSettinsUIDTOViewModel DzcSettinsUIDTOViewModel { get; set; }

        /// <summary>
        /// 本机COM口加载
        /// </summary>
        private void LoadLocalCom()
        { 
            // An empty string is inserted at index 0 as the "no port" choice; if GetPortNames
            // returns COM1 and COM3, the list is "", COM1, COM3.
            OtherSettinsUIDTOViewModel.LocalComList = new List<string>();
            string[] strKeyNames = System.IO.Ports.SerialPort.GetPortNames() ;
            foreach (string item in strKeyNames)
            {
                OtherSettinsUIDTOViewModel.LocalComList.Add(item);
            }
            OtherSettinsUIDTOViewModel.LocalComList.Insert(0, ""); 
                
            string customerShowPort = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
            // A saved port is selected only if it is still present, so a port that is gone leaves
            // the selection unset.
            if (customerShowPort != null && OtherSettinsUIDTOViewModel.LocalComList.Contains(customerShowPort))
            {
                OtherSettinsUIDTOViewModel.SelectCustomerCom = customerShowPort;
            }


            // Enumerated a second time so each panel gets its own list instance.
            DzcSettinsUIDTOViewModel.LocalComList = new List<string>();
            string[] dzc_strKeyNames = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string item in dzc_strKeyNames)
            {
                DzcSettinsUIDTOViewModel.LocalComList.Add(item);
            }
            DzcSettinsUIDTOViewModel.LocalComList.Insert(0, "");


            string dzcPort = ConfigManager.Instance.Config.HardwarePort.DZCPort;
            if (dzcPort != null && DzcSettinsUIDTOViewModel.LocalComList.Contains(dzcPort))
            {
                DzcSettinsUIDTOViewModel.SelectCustomerCom = dzcPort;
            }

            #region 呼叫器串口
            // The phone port is looked up in the customer display panel's list and selected there.
            string phonePort = ConfigManager.Instance.Config.HardwarePort.PhonePort;
            if (phonePort != null && OtherSettinsUIDTOViewModel.LocalComList.Contains(phonePort))
            {
                OtherSettinsUIDTOViewModel.SelectPhoneCom = phonePort;
            }
            #endregion
        }

        /// <summary>
        /// Only the customer display port is validated and stored; an empty selection is accepted
        /// and saved as an empty string.
        /// </summary>
        private void DoSaveCommand()
        {
            
            //获取ViewModel相关数据更新到Config中,并进行相应的保存
            try
            {
                string defaultPort = string.Empty;
                if (OtherSettinsUIDTOViewModel.SelectCustomerCom != null)
                {
                    defaultPort = OtherSettinsUIDTOViewModel.SelectCustomerCom;
                }
                // The port is compared against PosPort, DCBPort and DZCPort in that order, and the
                // first clash aborts the save with its own message; DZCPort here is the value
                // already in the config, not the DzcSettinsUIDTOViewModel selection.
                if (!string.IsNullOrEmpty(defaultPort))
                {
                    //检测串口号是否被占用
                    if (defaultPort.Equals(ConfigManager.Instance.Config.HardwarePort.PosPort))
                    {
                        ShowMessageBox("保存失败，客显串口号已被POS占用！", "提示");
                        return;
                    }
                    else if (defaultPort.Equals(ConfigManager.Instance.Config.HardwarePort.DCBPort))
                    {
                        ShowMessageBox("保存失败，客显串口号已被点餐宝占用！", "提示");
                        return;
                    }
                    else if (defaultPort.Equals(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                    {
                        ShowMessageBox("保存失败，客显串口号已被电子秤占用！", "提示");
                        return;
                    }
                }
                // Writes only to ConfigManager.Instance.Config; SaveConfig is not called here.
                ConfigManager.Instance.Config.HardwarePort.CustomerShowPort = defaultPort;
                messageBoxService.Show("保存成功！");
            }
            catch (Exception ex)
            {
                // Any exception is reported by its message instead of being propagated.
                messageBoxService.Show(ex.Message);
            }
        }
    }
}
