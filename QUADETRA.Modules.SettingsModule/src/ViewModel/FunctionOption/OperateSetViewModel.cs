/*
 * Backs the operation settings page with the same load, save and close flow as the
 * function-options page, plus two more switches. LoadInitDatas fills bindable properties from
 * ConfigManager.Instance.Config, a category list from the server and SettingService. The boolean
 * setters write into Config immediately, but category ticks and icon sizes are copied into Config
 * only by SaveCategoryCommand and SaveIconCommand. IsPrintCateNumUnit is the exception: it is kept
 * through SettingService, not Config, so ConfigManager.Instance.SaveConfig in the close command
 * does not cover it. The icon save relies on LoadInitDatas having set DeskSize and GoodsSize,
 * which are null before.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Settings.FunctionOptionSettings;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using Microsoft.Expression.Interactivity.Core;
using LorveZo.Tool.MefTool.EventDefine;
namespace WpfClient.Modules.SettingsModule.ViewModel.FunctionOption
{
    /// <summary>
    /// 操作设置视图模型
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OperateSetViewModel : ScViewModelBase
    {
        /// <summary>
        /// 设置关闭命令
        /// </summary>
        public ICommand CloseSettingsCommand { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        [ImportingConstructor]
        public OperateSetViewModel(IEventAggregator eventAggregator)
        {
            // Built once and handed to the mapper by LoadInitDatas, so bindings to this object
            // stay valid across reloads.
            this.RespondFunctionSettingsDTOViewModel = new RespondFunctionSettingsDTOViewModel();
            this.SaveCategoryCommand = new RelayCommand(this.SaveCategoryConfig);
            this.SaveIconCommand = new RelayCommand(this.SaveIconInfo);
            this.CloseSettingsCommand = new ActionCommand(() =>
            {
                // SaveConfig is called only here; the save commands just assign into Config. The
                // config is saved before the "ShowSettingsView" message is published.
                ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
            });
        }


        /// <summary>
        /// 分类显示列表viewmodel
        /// </summary>
        public RespondFunctionSettingsDTOViewModel RespondFunctionSettingsDTOViewModel { get; set; }
        /// <summary>
        /// 保存分类命令
        /// </summary>
        public ICommand SaveCategoryCommand { get; set; }
        /// <summary>
        /// 保存图标设置命令
        /// </summary>
        public ICommand SaveIconCommand { get; set; }
        /// <summary>
        /// 保存分类信息
        /// </summary>
        private void SaveCategoryConfig()
        {
            // These repeat what the setters already wrote. IsPrintPreCheckoutQR and
            // IsAutoCleanDesk are not copied here and reach Config only through their setters.
            ConfigManager.Instance.Config.IsShowRemarkBox = IsShowRemarkBox;
            ConfigManager.Instance.Config.IsSendRedbag = IsSendRedbag;
            ConfigManager.Instance.Config.EnableDishWaiterRelation = EnableDishWaiterRelation;
            // The saved value lists hidden categories, meaning the unticked ones. For example,
            // ticking 1 and unticking 2 and 3 stores "2,3".
            string ids = string.Join(",", this.RespondFunctionSettingsDTOViewModel.ListDatas.Where(s => !s.IsSelect).Select(s => s.ID));//不显示 即使不选择
            // An all-ticked list joins to an empty string, which LoadInitDatas would read as
            // "untick all". "none" is stored so the list reloads fully ticked.
            if (string.IsNullOrEmpty(ids))
            {
                ids = "none";
            }
            ConfigManager.Instance.Config.ShowedCategories = ids;
            this.ShowMessageBox("保存成功", "提示");
        }

        /// <summary>
        /// 保存图标设置
        /// </summary>
        private void SaveIconInfo()
        {
            // Hall users are the only ones who see the desk icon section, so only they overwrite
            // the desk sizes in Config.
            if (SystemValue.IsHallUser)
            {
                ConfigManager.Instance.Config.DeskSize.IconHeight = this.DeskSize.IconHeight;
                ConfigManager.Instance.Config.DeskSize.IconWidth = this.DeskSize.IconWidth;
                ConfigManager.Instance.Config.DeskSize.IconFontSize = this.DeskSize.IconFontSize;
                ConfigManager.Instance.Config.DeskSize.PageSize = this.DeskSize.PageSize;
            }
            // The page's IconSize values are copied into Config's own size object instead of
            // swapping the object.
            ConfigManager.Instance.Config.GoodsSize.IconHeight = this.GoodsSize.IconHeight;
            ConfigManager.Instance.Config.GoodsSize.IconWidth = this.GoodsSize.IconWidth;
            ConfigManager.Instance.Config.GoodsSize.IconFontSize = this.GoodsSize.IconFontSize;
            ConfigManager.Instance.Config.GoodsSize.PageSize = this.GoodsSize.PageSize;
            this.ShowMessageBox("保存成功", "消息提示");
        }



        /// <summary>
        /// 加载初始化数据
        /// </summary>
        public void LoadInitDatas()
        {
            this.IsShowDeskIncoSetting = SystemValue.IsHallUser ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // Setting these through the properties writes the defaults back into Config. For
            // example, a null IsSendRedbag becomes true there after loading.
            this.IsShowRemarkBox = ConfigManager.Instance.Config.IsShowRemarkBox ?? true;
            this.IsSendRedbag = ConfigManager.Instance.Config.IsSendRedbag ?? true;
            // A false value here, including the null default, runs the setter's clearing of the
            // current waiter numbers each time the page loads.
            this.EnableDishWaiterRelation = ConfigManager.Instance.Config.EnableDishWaiterRelation ?? false;
            this.IsPrintPreCheckoutQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR ?? false;
            // A null IsAutoCleanDesk in Config loads as false and is written back as false.
            this.IsAutoCleanDesk = ConfigManager.Instance.Config.IsAutoCleanDesk ?? false;
            // This assignment runs the setter's change check. The backing field starts false, so
            // UpdateIsPrintCateNumUnit is called during loading only when the fetched value is
            // true.
            this.IsPrintCateNumUnit = SettingService.GetIsPrintCateNumUnit();
            JObject responseObj = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenFunctionOptiononGetGoodCategoryDisplayClick, "", 0);
            RespondFunctionSettingsDTO respondModel;
            // If the response fails the check, the category list keeps whatever it held, while the
            // icon sizes below still load.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(responseObj, out respondModel))
            {
                // A missing value becomes an empty string, which produces an empty list below.
                string showedCatIds = ConfigManager.Instance.Config.ShowedCategories ?? "";
                if (showedCatIds == "none")
                {
                    foreach (var catInfo in respondModel.ListDatas)
                    {
                        catInfo.IsSelect = true;
                    }
                }
                else
                {
                    List<string> listSelectedCats = showedCatIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    foreach (var catInfo in respondModel.ListDatas)
                    {
                        // A category is ticked when there is a saved list and its ID, as a string,
                        // is not in it. With "2,3" saved, 1 is ticked and 2 and 3 are not; an
                        // empty list unticks every category.
                        catInfo.IsSelect = listSelectedCats.Any() && !listSelectedCats.Contains(catInfo.ID.ToString());
                    }
                }
                DtoAndViewModelMapper.MapDTOToViewModel(RespondFunctionSettingsDTOViewModel, respondModel);
            }
            // These are fresh copies, so edits on the page reach Config only through SaveIconInfo.
            DeskSize = new IconSize
            {
                IconHeight = ConfigManager.Instance.Config.DeskSize.IconHeight,
                IconWidth = ConfigManager.Instance.Config.DeskSize.IconWidth,
                IconFontSize = ConfigManager.Instance.Config.DeskSize.IconFontSize,
                PageSize = ConfigManager.Instance.Config.DeskSize.PageSize
            };
            GoodsSize = new IconSize
            {
                IconHeight = ConfigManager.Instance.Config.GoodsSize.IconHeight,
                IconWidth = ConfigManager.Instance.Config.GoodsSize.IconWidth,
                IconFontSize = ConfigManager.Instance.Config.GoodsSize.IconFontSize,
                PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize
            };
        }

        private IconSize _deskSize;
        /// <summary>
        /// 桌位图标大小
        /// </summary>
        public IconSize DeskSize
        {
            get { return _deskSize; }
            set
            {
                _deskSize = value;
                this.RaisePropertyChangedEvent("DeskSize");
            }
        }
        private IconSize _goodsSize;
        /// <summary>
        /// 菜品图标大小
        /// </summary>
        public IconSize GoodsSize
        {
            get { return _goodsSize; }
            set
            {
                _goodsSize = value;
                this.RaisePropertyChangedEvent("GoodsSize");
            }
        }


        private Visibility _isShowDeskIncoSetting;
        /// <summary>
        /// 是否显示桌位图标设置
        /// </summary>
        public Visibility IsShowDeskIncoSetting
        {
            get { return _isShowDeskIncoSetting; }
            set
            {
                _isShowDeskIncoSetting = value;
                this.RaisePropertyChangedEvent("IsShowDeskIncoSetting");
            }
        }
        private bool _isShowRemarkBox;
        /// <summary>
        /// 是否显示备注弹框
        /// </summary>
        public bool IsShowRemarkBox
        {
            get { return _isShowRemarkBox; }
            set
            {
                _isShowRemarkBox = value;
                ConfigManager.Instance.Config.IsShowRemarkBox = value;
                this.RaisePropertyChangedEvent("IsShowRemarkBox");
            }
        }
        private bool _isSendRedbag;
        /// <summary>
        /// 是否点单之后显示发红包弹框
        /// </summary>
        public bool IsSendRedbag
        {
            get { return _isSendRedbag; }
            set
            {
                _isSendRedbag = value;
                ConfigManager.Instance.Config.IsSendRedbag = value;
                this.RaisePropertyChangedEvent("IsSendRedbag");
            }
        }
        private bool _enableDishWaiterRelation;
        /// <summary>
        /// 是否启用菜品与服务员的关联
        /// </summary>
        public bool EnableDishWaiterRelation
        {
            get { return _enableDishWaiterRelation; }
            set {
                _enableDishWaiterRelation = value;
                ConfigManager.Instance.Config.EnableDishWaiterRelation = value;
                this.RaisePropertyChangedEvent("EnableDishWaiterRelation");
                if (!value)//关联关闭后 即清空选中的服务员
                {
                    // Clearing happens only when the option is set to false. The relation's
                    // WorkerNum is cleared only if CurOrderWaiterRelation is an
                    // OrderWaiterRelation.
                    SystemValue.WorkerNum = "";
                    if (SystemValue.CurOrderWaiterRelation is OrderWaiterRelation)
                    {
                        (SystemValue.CurOrderWaiterRelation as OrderWaiterRelation).WorkerNum = "";
                    }
                }
            }
        }
        private bool _IsPrintPreCheckoutQR;
        // <summary>
        // 是否打印预结单二维码
        // </summary>
        public bool IsPrintPreCheckoutQR
        {
            get { return _IsPrintPreCheckoutQR; }
            set
            {
                _IsPrintPreCheckoutQR = value;
                ConfigManager.Instance.Config.IsPrintPreCheckoutQR = value;
                this.RaisePropertyChangedEvent("IsPrintPreCheckoutQR");
            }
        }
        /// <summary>
        /// 退款后自动清处掉桌位
        /// </summary>
        private bool _IsAutoCleanDesk;
        public bool IsAutoCleanDesk
        {
            get { return _IsAutoCleanDesk; }
            set
            {
                _IsAutoCleanDesk = value;
                // Written into Config on every set, including the one made by LoadInitDatas.
                ConfigManager.Instance.Config.IsAutoCleanDesk = value;
                this.RaisePropertyChangedEvent("IsAutoCleanDesk");
            }
        }

        private bool _IsPrintCateNumUnit;
        /// <summary>
        /// 打印包含菜品数量单位
        /// </summary>
        public bool IsPrintCateNumUnit
        {
            get { return _IsPrintCateNumUnit; }
            set
            {
                // The update call is skipped when the value is unchanged, so bindings that set the
                // same value do not call SettingService again.
                if (value != _IsPrintCateNumUnit)
                {
                    SettingService.UpdateIsPrintCateNumUnit(value);
                }
                // The field and the change notification are updated whether or not the service was
                // called.
                _IsPrintCateNumUnit = value;
                this.RaisePropertyChangedEvent("IsPrintCateNumUnit");
            }
        }
    }
}
