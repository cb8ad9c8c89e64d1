/*
 * Backs a function-options settings page. LoadInitDatas reads the shared
 * ConfigManager.Instance.Config and a category list from the server into bindable properties, and
 * the two save commands copy the page's state back into that config object. The boolean options
 * write into Config from their setters as soon as they change, but category ticks and icon sizes
 * reach Config only when SaveCategoryCommand or SaveIconCommand runs.
 * ConfigManager.Instance.SaveConfig is called only by the close command, which then publishes a
 * "ShowSettingsView" message. DeskSize and GoodsSize stay null until LoadInitDatas sets them, so
 * the icon save depends on it having run first.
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
    /// 功能选项界面 ViewModel
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FunctionOptionSettingsViewModel : ScViewModelBase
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
        public FunctionOptionSettingsViewModel(IEventAggregator eventAggregator)
        {
            // Created empty here so the view and SaveCategoryConfig have an object before loading;
            // LoadInitDatas passes this same instance to the mapper instead of assigning a new
            // one.
            this.RespondFunctionSettingsDTOViewModel = new RespondFunctionSettingsDTOViewModel();
            this.SaveCategoryCommand = new RelayCommand(this.SaveCategoryConfig);
            this.SaveIconCommand = new RelayCommand(this.SaveIconInfo);
            // This is the only SaveConfig call in the class, because the setters and save commands
            // only assign into Config. The config is saved before the message asking for the
            // settings view is published.
            this.CloseSettingsCommand = new ActionCommand(() => {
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
            // The setters have already written these three values, so these assignments keep the
            // save in line with the current checkboxes.
            ConfigManager.Instance.Config.IsShowRemarkBox = IsShowRemarkBox;
            ConfigManager.Instance.Config.IsSendRedbag = IsSendRedbag;
            ConfigManager.Instance.Config.EnableDishWaiterRelation = EnableDishWaiterRelation;
            // Stores the IDs of unticked categories, comma-joined. For example, categories 1, 2
            // and 3 with 2 and 3 unticked give "2,3", and LoadInitDatas reverses this by ticking
            // every category whose ID is absent.
            string ids = string.Join(",", this.RespondFunctionSettingsDTOViewModel.ListDatas.Where(s=>!s.IsSelect).Select(s => s.ID));//不显示 即使不选择
            // An empty join means every category is ticked. LoadInitDatas unticks everything when
            // it finds an empty or missing value, so "none" is stored instead to reload as all
            // ticked.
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
            // Desk sizes are copied only for hall users, who are also the only ones LoadInitDatas
            // shows the desk icon section to; for other users the desk values in Config are left
            // unchanged.
            if (SystemValue.IsHallUser)
            {
                ConfigManager.Instance.Config.DeskSize.IconHeight = this.DeskSize.IconHeight;
                ConfigManager.Instance.Config.DeskSize.IconWidth = this.DeskSize.IconWidth;
                ConfigManager.Instance.Config.DeskSize.IconFontSize = this.DeskSize.IconFontSize;
                ConfigManager.Instance.Config.DeskSize.PageSize = this.DeskSize.PageSize;
            }
            // Values are copied field by field into Config's own size objects, so the IconSize
            // bound to the page stays a separate object.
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
            // Going through the setters writes each default back into Config as well; for example,
            // a null IsShowRemarkBox becomes true in Config after loading.
            this.IsShowRemarkBox = ConfigManager.Instance.Config.IsShowRemarkBox ?? true;
            this.IsSendRedbag = ConfigManager.Instance.Config.IsSendRedbag ?? true;
            // When the relation is off, including the null default, this setter also clears
            // SystemValue.WorkerNum and the current relation's waiter number on every load.
            this.EnableDishWaiterRelation = ConfigManager.Instance.Config.EnableDishWaiterRelation ?? false;
            this.IsPrintPreCheckoutQR = ConfigManager.Instance.Config.IsPrintPreCheckoutQR ?? false;
            JObject responseObj = LorveZo.WpfClient.Transport.ClientService.HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenFunctionOptiononGetGoodCategoryDisplayClick, "", 0);
            RespondFunctionSettingsDTO respondModel;
            // If the response is rejected, the category list view model is left unmapped, but the
            // icon sizes below are still loaded.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(responseObj, out respondModel))
            {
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
                    List<string> listSelectedCats = showedCatIds.Split(new char[] {','},StringSplitOptions.RemoveEmptyEntries).ToList();
                    foreach (var catInfo in respondModel.ListDatas)
                    {
                        // A category is ticked only when the saved list is non-empty and does not
                        // contain its ID, compared as strings. With "2,3" saved, category 1 is
                        // ticked and 2 and 3 are not; a never-saved empty value unticks them all.
                        catInfo.IsSelect = listSelectedCats.Any() && !listSelectedCats.Contains(catInfo.ID.ToString());
                    }
                }
                DtoAndViewModelMapper.MapDTOToViewModel(RespondFunctionSettingsDTOViewModel, respondModel);
            }
            // These are new copies, so edits on the page leave Config unchanged until SaveIconInfo
            // copies them back.
            DeskSize = new IconSize
            {
                IconHeight = ConfigManager.Instance.Config.DeskSize.IconHeight,
                IconWidth = ConfigManager.Instance.Config.DeskSize.IconWidth,
                IconFontSize = ConfigManager.Instance.Config.DeskSize.IconFontSize,
                PageSize=ConfigManager.Instance.Config.DeskSize.PageSize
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
                    // Only turning the option off clears anything. The relation's WorkerNum is
                    // cleared only when CurOrderWaiterRelation is an OrderWaiterRelation.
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
                // This option is written only here; SaveCategoryConfig does not copy it, unlike
                // the other three booleans.
                ConfigManager.Instance.Config.IsPrintPreCheckoutQR = value;
                this.RaisePropertyChangedEvent("IsPrintPreCheckoutQR");
            }
        }
    }
}
