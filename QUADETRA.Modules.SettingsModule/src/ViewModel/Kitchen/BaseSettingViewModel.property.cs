/*
 * Holds the four bindable timing values of the base-settings view model and its save command. Each
 * setter stores the value in its backing field and raises PropertyChanged under the property's
 * name, so values set by GetDetail or SetDefault show in the bound view. No range check is made,
 * so zero or negative values pass through to the save request.
 */
using System.Windows.Input;
using System.Reactive.Linq;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;

/* 公用属性区域 */
namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    public partial class BaseSettingViewModel : ScViewModelBase
    {
        #region 私有字段

        //步骤停留时间(单位：小时）
        private int stepTime;

        //已下单未上菜停留时间（单位：分钟）
        private int totalTime;

        //已下单未上菜提醒时间（单位：秒）
        private int tipTime;

        //已下单未上菜提醒时间（单位：分）
        private int hallTipTime;

        #endregion



        #region 属性部分

        //步骤停留时间(单位：小时）
        public int StepTime
        {
            get
            {
                return stepTime;
            }
            set
            {
                stepTime = value;
                // The name string must match the property name exactly, or bound controls will not
                // refresh.
                RaisePropertyChangedEvent("StepTime");
            }
        }

        //已下单未上菜停留时间（单位：分钟）
        public int TotalTime
        {
            get
            {
                return totalTime;
            }
            set
            {
                totalTime = value;
                RaisePropertyChangedEvent("TotalTime");
            }
        }

        //已下单未上菜提醒时间（单位：秒）
        public int TipTime
        {
            get
            {
                return tipTime;
            }
            set
            {
                tipTime = value;
                RaisePropertyChangedEvent("TipTime");
            }
        }

        //已下单未上菜提醒时间（单位：分）
        public int HallTipTime
        {
            get
            {
                return hallTipTime;
            }
            set
            {
                hallTipTime = value;
                RaisePropertyChangedEvent("HallTipTime");
            }
        }

        //保存
        public ICommand SaveCommand { get; set; }

        #endregion
    }
}
