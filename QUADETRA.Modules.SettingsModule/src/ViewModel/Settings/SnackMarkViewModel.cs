/*
 * Switches the serial code type between the two entries of SnackMarkTypes. The constructor fills
 * the list and reads the current setting from SettingService into SelectedMarkType. The save
 * command writes the choice locally, then calls the server setting endpoint, then reports only the
 * local outcome. A separate command saves the config and returns the client to the settings view.
 * Because the part is NonShared, each import gets a new instance.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Common;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.ViewTool;

namespace WpfClient.Modules.SettingsModule.ViewModel.Settings
{
    /// <summary>
    /// 系统设置视图模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SnackMarkViewModel : ScViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 关闭功能命令
        /// </summary>
        public ICommand CloseSettingsCommand { get; private set; }

        public ICommand SettingCmd { get; set; }

        /// <summary>
        /// A plain List with no change notification, so its contents must be in place before the
        /// view binds; the constructor does this.
        /// </summary>
        public List<string> SnackMarkTypes { get; set; }
        /// <summary>
        /// An index into SnackMarkTypes: 0 is the first entry and 1 the second.
        /// </summary>
        public int SelectedMarkType { set; get; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceLocator"></param>
        [ImportingConstructor]
        public SnackMarkViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this._eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.LoadCommand();
            SnackMarkTypes = new List<string>();
            LoadMarkTypes();
            SettingCmd = new RelayCommand(() =>
            {
                // Passes true when index 1 is selected and false for index 0. updatedRows is the
                // count returned by SettingService.
                int updatedRows = SettingService.UpdateSerialCodeType(SelectedMarkType == 1);
                // The server update runs after the local save, and its failure shows its own
                // error. The success message below reflects only the local result, updatedRows > 0.
                ModifySnTypeGenerate(SelectedMarkType == 1);
                HttpBaseHelper.Instance.ShowMessage(updatedRows > 0 ? "保存成功" : "保存失败", "提示");
            });
        }

        private void ModifySnTypeGenerate(bool isManual)
        {
            var url = UrlPathInfo.Instance.KcSnCodeGenerateSet;
            // A synchronous request, so the thread that ran the save command waits for the
            // server's reply.
            var jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(url, "field=snack_sn_type");
            string errMsg;
            bool serviceIsOK = SingleJsonConvertHelper.Instance.CheckJsonResult(jObject, out errMsg);
            if (!serviceIsOK)
            {
                errMsg = string.Format("修改牌号生成方式失败：{0}", errMsg);
                HttpBaseHelper.Instance.ShowMessage(errMsg, "错误提示");
            }
        }

        public void LoadMarkTypes()
        {
            SnackMarkTypes.Clear();
            SnackMarkTypes.Add("自动牌号");
            SnackMarkTypes.Add("手动牌号");
            var currentValue = SettingService.GetSerialCodeType();
            // A true setting selects index 0 and false selects index 1; the setter raises no
            // notification.
            this.SelectedMarkType = currentValue ? 0 : 1;
        }
        /// <summary>
        /// 加载命令
        /// </summary>
        private void LoadCommand()
        {
            this.CloseSettingsCommand = new ActionCommand(() =>
            {
                // The config is saved before the event that switches back to the settings view is
                // published.
                ConfigManager.Instance.SaveConfig();
                this._eventAggregator.GetEvent<WpfClientMessageEvent>()
                    .Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }
    }
}
