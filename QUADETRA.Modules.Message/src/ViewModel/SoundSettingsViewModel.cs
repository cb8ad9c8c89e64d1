/*
 * Edits which kinds of message play a voice prompt. The constructor builds a fixed list of seven
 * types and reads each switch from ConfigManager. Save writes all of them back as one string in
 * the config and then saves it. VoiceSettingItem pairs a type with its label and raises change
 * notification for its switch.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// 消息提示声音设置：各类消息是否语音提示，存于配置的VoiceSetting
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SoundSettingsViewModel : ScViewModelBase
    {
        [ImportingConstructor]
        public SoundSettingsViewModel()
        {
            VoiceItems = new ObservableCollection<VoiceSettingItem>
            {
                new VoiceSettingItem(AutoVoiceEnum.staff_call, "服务员呼叫"),
                new VoiceSettingItem(AutoVoiceEnum.customer_call, "门口呼叫"),
                new VoiceSettingItem(AutoVoiceEnum.wei_xin_msg, "微信消息"),
                new VoiceSettingItem(AutoVoiceEnum.mobile_call, "来电"),
                new VoiceSettingItem(AutoVoiceEnum.takeaway_msg, "外卖消息"),
                new VoiceSettingItem(AutoVoiceEnum.reservation_msg, "预订消息"),
                new VoiceSettingItem(AutoVoiceEnum.OrderSuccess, "下单成功")
            };
            // Values loaded from config go through the IsOpen setter, so they are shown the same
            // way as changes the user makes.
            foreach (var item in VoiceItems)
            {
                item.IsOpen = ConfigManager.Instance.GetVoiceSetting(item.VoiceType);
            }
            SaveCommand = new RelayCommand(Save);
        }

        /// <summary>
        /// 语音设置项
        /// </summary>
        public ObservableCollection<VoiceSettingItem> VoiceItems { get; private set; }

        /// <summary>
        /// 保存Command
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// 写回"类型,true;类型,false"格式并保存配置
        /// </summary>
        private void Save()
        {
            // For example, staff_call on and customer_call off give
            // "staff_call,true;customer_call,false;..."; bool ToString yields True or False, and
            // ToLower turns these into true or false.
            ConfigManager.Instance.Config.VoiceSetting = string.Join(";", VoiceItems.Select(x => string.Format("{0},{1}", x.VoiceType, x.IsOpen.ToString().ToLower())));
            ConfigManager.Instance.SaveConfig();
            HttpBaseHelper.Instance.ShowMessage("保存成功", "提示");
        }
    }

    /// <summary>
    /// 一项语音提示设置
    /// </summary>
    public class VoiceSettingItem : NotificationObject
    {
        private bool _isOpen;

        /// <summary>
        /// The type and label are fixed at construction, and only IsOpen changes later.
        /// </summary>
        public VoiceSettingItem(AutoVoiceEnum voiceType, string name)
        {
            VoiceType = voiceType;
            Name = name;
        }

        public AutoVoiceEnum VoiceType { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                // Assigning the same value raises no notification.
                if (_isOpen != value)
                {
                    _isOpen = value;
                    this.RaisePropertyChanged(() => this.IsOpen);
                }
            }
        }
    }
}
