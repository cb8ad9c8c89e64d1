/*
 * Holds the tab flags and current content of the kitchen settings page. ShowSetting and
 * ShowGoodSort exclude each other: setting one to true sets the other to false, while setting
 * either to false leaves the other alone. So both can be false, but these setters never leave both
 * true.
 */
using System;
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
using System.Windows.Controls;
using Microsoft.Practices.Prism;

/* 公用属性区域 */
namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    public partial class KitchenMainViewModel : ScViewModelBase
    {
        #region 私有字段

        //是否显示基本设置界面
        private bool _showSetting;

        //是否显示上菜排序设置界面
        private bool _showGoodSort;

        //当前显示内容
        private Object obj_Content;
        #endregion
        #region 属性部分
        /// <summary>
        /// Set by the constructor; the close command uses the constructor parameter instead.
        /// </summary>
        private IEventAggregator eventAggregator;
        public bool ShowSetting
        {
            get
            {
                return _showSetting;
            }
            set
            {
                _showSetting = value;
                RaisePropertyChangedEvent("ShowSetting");
                // The nested setter receives false, so it does not call back here and the two
                // setters cannot loop.
                if (value) ShowGoodSort = false;
            }
        }
        public bool ShowGoodSort
        {
            get
            {
                return _showGoodSort;
            }
            set
            {
                _showGoodSort = value;
                RaisePropertyChangedEvent("ShowGoodSort");
                if (value) ShowSetting = false;
            }
        }
        public Object Content
        {
            get
            {
                return obj_Content;
            }
            set
            {
                // Any object may be assigned, but DoShowShowBaseSetCommand later casts it to
                // UserControl.
                obj_Content = value;
                RaisePropertyChangedEvent("Content");
            }
        }


        //显示基本设置界面
        public ICommand ShowBaseSetCommand { get; set; }


        //显示上菜排序设置界面
        public ICommand ShowGoodSortCommand { get; set; }
        #endregion
    }
}
