/*
 * Backs a settings screen for an electronic scale and for the customer-display and phone serial
 * ports. The constructor builds two port lists from the machine's serial ports, restores saved
 * selections from ConfigManager and fills a fixed brand list. Two commands keep the scale port and
 * brand paired, so clearing one clears the other. Saving checks the chosen port against ports held
 * by other devices, requires port and brand to be set together, writes both into the in-memory
 * config and reinitializes the scale handler. The config is written out by SaveConfig only when
 * the close command runs.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO.Ports;
using System.Windows.Input;
using DtoMapDtoModel;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.SettingsModule.Model;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.SettingsModule.View.Pos;
using MiviDor.DZC;

namespace WpfClient.Modules.SettingsModule.ViewModel.Other
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EScaleViewModel : ScViewModelBase
    {
        private ObservableCollection<DzcBrand> _DzcBrands;

        private DzcBrand _SelectDzcBrand;

        private IEventAggregator eventAggregator;

        [ImportingConstructor]
        public EScaleViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            // Closing persists the whole config, including what DoSaveCommand stored, then
            // publishes a message through the event aggregator asking for the settings view.
            CloseSettingsCommand = new ActionCommand(() =>
            {
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
            // Two instances of the same type: the first carries the customer-display and phone
            // selections, and the second uses its SelectCustomerCom property for the scale port.
            OtherSettinsUIDTOViewModel = new OtherSettinsUIDTOViewModel();
            DzcSettinsUIDTOViewModel = new OtherSettinsUIDTOViewModel();
            SaveCommand = new RelayCommand(DoSaveCommand);
            DzcSelectionCommand = new RelayCommand(DoDzcSelectionCommand);
            ComSelectionCommand = new RelayCommand(DoComSelectionCommand);
            // Runs last because it fills lists on both objects created above and sets
            // SelectDzcBrand from config.
            LoadLocalCom();
        }

        public ICommand SaveCommand { get; private set; }

        public ICommand CloseSettingsCommand { get; set; }

        public ICommand DzcSelectionCommand { get; set; }

        public ICommand ComSelectionCommand { get; set; }

        public OtherSettinsUIDTOViewModel OtherSettinsUIDTOViewModel { get; set; }

        public OtherSettinsUIDTOViewModel DzcSettinsUIDTOViewModel { get; set; }

        public ObservableCollection<DzcBrand> DzcBrands
        {
            get { return _DzcBrands; }
            set
            {
                _DzcBrands = value;
                RaisePropertyChangedEvent("DzcBrands");
            }
        }

        public DzcBrand SelectDzcBrand
        {
            get { return _SelectDzcBrand; }
            set
            {
                _SelectDzcBrand = value;
                RaisePropertyChangedEvent("SelectDzcBrand");
            }
        }


        private void LoadLocalCom()
        {
            OtherSettinsUIDTOViewModel.LocalComList = new System.Collections.Generic.List<string>();
            DzcSettinsUIDTOViewModel.LocalComList = new System.Collections.Generic.List<string>();
            foreach (string portname in SerialPort.GetPortNames())
            {
                OtherSettinsUIDTOViewModel.LocalComList.Add(portname);
                DzcSettinsUIDTOViewModel.LocalComList.Add(portname);
            }
            // Index 0 is an empty entry meaning no port; DoDzcSelectionCommand selects it to clear
            // the scale port.
            OtherSettinsUIDTOViewModel.LocalComList.Insert(0, "");
            DzcSettinsUIDTOViewModel.LocalComList.Insert(0, "");


            // A saved port is restored only if it still exists on this machine; otherwise the
            // selection stays unset.
            var myDzcport = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
            if (myDzcport != null)
            {
                if (OtherSettinsUIDTOViewModel.LocalComList.Contains(myDzcport))
                    OtherSettinsUIDTOViewModel.SelectCustomerCom = myDzcport;
            }
            var dzcport = ConfigManager.Instance.Config.HardwarePort.DZCPort;
            if (dzcport != null)
            {
                if (DzcSettinsUIDTOViewModel.LocalComList.Contains(dzcport))
                    DzcSettinsUIDTOViewModel.SelectCustomerCom = dzcport;
            }
            var myPhonePort = ConfigManager.Instance.Config.HardwarePort.PhonePort;
            if (myPhonePort != null)
            {
                if (OtherSettinsUIDTOViewModel.LocalComList.Contains(myPhonePort))
                    OtherSettinsUIDTOViewModel.SelectPhoneCom = myPhonePort;
            }
            // Each brand's Id equals its list index, so the saved DZCType can index the list
            // directly. For example, DZCType 2 selects the third entry, and a value outside 0 to 2
            // throws from the indexer and so from the constructor.
            DzcBrands = new ObservableCollection<DzcBrand>();
            DzcBrands.Add(new DzcBrand() { BrandName = "", Id = 0 });
            DzcBrands.Add(new DzcBrand() { BrandName = "大华 ACS-30AB", Id = 1 });
            DzcBrands.Add(new DzcBrand() { BrandName = "顶尖 OS2X", Id = 2 });
            SelectDzcBrand = DzcBrands[ConfigManager.Instance.Config.DZCType];
        }

        /// <summary>
        /// When the scale port is null or the empty entry, the brand falls back to the blank entry
        /// so the two stay paired.
        /// </summary>
        private void DoComSelectionCommand()
        {
            if (string.IsNullOrEmpty(DzcSettinsUIDTOViewModel.SelectCustomerCom))
            {
                SelectDzcBrand = DzcBrands[0];
            }
        }

        /// <summary>
        /// Choosing the blank brand (Id 0) selects the empty port entry, the reverse of
        /// DoComSelectionCommand.
        /// </summary>
        private void DoDzcSelectionCommand()
        {
            if (SelectDzcBrand.Id == 0)
            {
                DzcSettinsUIDTOViewModel.SelectCustomerCom = DzcSettinsUIDTOViewModel.LocalComList[0];
            }
        }

        private void DoSaveCommand()
        {
            try
            {
                string comselect = string.Empty;
                // A null selection becomes an empty string, so DZCPort is stored as empty rather
                // than null.
                if (DzcSettinsUIDTOViewModel.SelectCustomerCom != null)
                {
                    comselect = DzcSettinsUIDTOViewModel.SelectCustomerCom;
                }

                if (!string.IsNullOrEmpty(comselect))
                {
                    // Conflict checks run only for a non-empty port, and the first matching device
                    // port stops the save without touching the config.
                    if (comselect.Equals(ConfigManager.Instance.Config.HardwarePort.PosPort))
                    {
                        ShowMessageBox("保存失败，电子秤串口号已被POS占用！", "提示");
                        return;
                    }
                    else if (comselect.Equals(ConfigManager.Instance.Config.HardwarePort.DCBPort))
                    {
                        ShowMessageBox("保存失败，电子秤串口号已被点餐宝占用！", "提示");
                        return;
                    }
                    else if (comselect.Equals(ConfigManager.Instance.Config.HardwarePort.CustomerShowPort))
                    {
                        ShowMessageBox("保存失败，电子秤串口号已被客显设备占用！", "提示");
                        return;
                    }
                }

                // Port and brand must both be set or both be empty. COM3 with Id 0 fails, Id 1
                // with no port fails, and an empty port with Id 0 saves, clearing the scale
                // setting.
                if (!string.IsNullOrEmpty(comselect) && SelectDzcBrand.Id == 0)
                {
                    ShowMessageBox("保存失败，请选择电子秤品牌！", "提示");
                    return;
                }
                if (SelectDzcBrand.Id > 0 && string.IsNullOrEmpty(comselect))
                {
                    ShowMessageBox("保存失败，请选择电子秤串口！", "提示");
                    return;
                }

                // Only the in-memory Config changes here, and InitDzc is called after both values
                // are set.
                ConfigManager.Instance.Config.HardwarePort.DZCPort = comselect;
                ConfigManager.Instance.Config.DZCType = SelectDzcBrand.Id;
                DZCHandler.Instance.InitDzc();  // 初始化电子秤

                messageBoxService.Show("保存成功！");
            }
            catch (Exception ex)
            {
                messageBoxService.Show(ex.Message);
            }
        }





    }
}
