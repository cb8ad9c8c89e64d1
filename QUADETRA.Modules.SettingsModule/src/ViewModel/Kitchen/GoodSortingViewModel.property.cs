/*
 * Exposes the sorting list and the print-by-sequence switch to the view, loads both, and marks the
 * first and last rows. LoadInitDatas reads IsPrintBySequence from the local configuration.
 * GetListDetail requests the dish list from the server and maps it into a fresh
 * GoodSortSettingDTOViewModel, after which SetFirstTair sets the bolFirst and bolTair flags the
 * view can bind to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using LorveZo.DataTransportObject.Settings.Kitchen;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    public partial class GoodSortingViewModel : ScViewModelBase
    {
        #region 私有字段



        private bool _IsPrintBySequence;

        #endregion
            #region 属性部分
        public DtoMapDtoModel.GoodSortSettingDTOViewModel GoodSortSettingDTOViewModel
        {
            get { return goodSortSettingDTOViewModel; }
            set
            {
                goodSortSettingDTOViewModel = value;
                RaisePropertyChangedEvent("GoodSortSettingDTOViewModel");
            }
        }
        public bool IsPrintBySequence
        {
            get { return _IsPrintBySequence; }
            set
            {
                _IsPrintBySequence = value;
                // Writes through to the shared configuration object, so the choice is persisted
                // the next time SaveConfig runs.
                ConfigManager.Instance.Config.IsPrintBySequence = value;
                RaisePropertyChangedEvent("IsPrintBySequence");
            }
        }
        //保存
        public ICommand SaveCommand { get; set; }
        //置顶
        public ICommand SetTopCommand { get; set; }

        //上移
        public ICommand SetPreCommand { get; set; }

        //下移
        public ICommand SetNextCommand { get; set; }

        //最后
        public ICommand SetLastCommand { get; set; }

        //关闭
        public ICommand CloseSettingsCommand { get; set; }
        public void LoadInitDatas()
        {
            // A null configuration value reads as false.
            IsPrintBySequence = ConfigManager.Instance.Config.IsPrintBySequence.GetValueOrDefault();
        }
        public void GetListDetail()
        {

            // The whole load, including the synchronous HTTP request, runs on the dispatcher's
            // thread at Normal priority.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                // The model is replaced before the request, so after a failure the view holds this
                // fresh model rather than the previous data.
                GoodSortSettingDTOViewModel = new GoodSortSettingDTOViewModel();
                JObject resultTmpData = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.GoodSortList, "");
                GoodSortSettingDTO temp;
                string Msg = string.Empty;
                // A false result from this check is reported with the fixed text below, not a
                // server message.
                if (!SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<GoodSortSettingDTO>(resultTmpData, out temp))
                {
                    HttpBaseHelper.Instance.ShowMessage("数据格式不正确", "错误提示");
                    return;
                }
                SetGoodSortSettingDTOViewModel(temp);
            }));
        }

        private void SetGoodSortSettingDTOViewModel(GoodSortSettingDTO value)
        {
            // Copies the DTO into the instance created before the request; SetFirstTair runs only
            // if the view model is non-null.
            DtoAndViewModelMapper.MapDTOToViewModel(GoodSortSettingDTOViewModel, value);
            if (GoodSortSettingDTOViewModel == null) return;
            SetFirstTair();
        }

        /// <summary>
        /// Marks Sort 1 as first and Sort equal to Count as last. A single dish gets both flags, and
        /// flags are only set here, never cleared.
        /// </summary>
        private void SetFirstTair()
        {
            // Comparing against Count assumes Sort values run from 1 to Count without gaps; a dish
            // whose Sort falls outside that range gets no flag.
            GoodSortSettingDTOViewModel.ListDatas.ToList().ForEach(X =>
            {
                if (X.Sort == 1)
                {
                    X.bolFirst = true;
                }
                if (X.Sort == GoodSortSettingDTOViewModel.ListDatas.Count)
                {
                    X.bolTair = true;
                }
            });
        }
        #endregion
    }
}
