/*
 * Lets the user reorder the dishes that drive serving order and save that order. Four move
 * commands take a dish ID and find that dish in GoodSortSettingDTOViewModel.ListDatas. They shift
 * the Sort numbers of the others, rebuild the collection in the new order and call SetFirstTair to
 * re-mark the first and last rows. DoSaveCommand posts the dishes to the server as JSON, and the
 * close command saves the local configuration and asks for the settings view. GetListDetail must
 * have loaded the list first, because every command reads the existing ListDatas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Business;
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Newtonsoft.Json;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Expression.Interactivity.Core;
using System.Reactive.Linq;
using LorveZo.Tool.Config;
using LorveZo.DataTransportObject.Settings.Kitchen;
using DtoMapDtoModel;

namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GoodSortingViewModel : ScViewModelBase
    {
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Backing field of the GoodSortSettingDTOViewModel property; writing it directly raises no
        /// change notification.
        /// </summary>
        public DtoMapDtoModel.GoodSortSettingDTOViewModel goodSortSettingDTOViewModel;
        #region 构造函数

        [ImportingConstructor]
        public GoodSortingViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            SaveCommand = new RelayCommand(DoSaveCommand);
            // The move commands take the dish ID as their command parameter, so the binding must
            // pass a boxed int or the unboxing cast in each handler throws.
            SetTopCommand = new RelayCommand(new Action<Object>(DoSetTopCommand));
            SetPreCommand = new RelayCommand(new Action<Object>(DoSetPreCommand));
            SetNextCommand = new RelayCommand(new Action<Object>(DoSetNextCommand));
            SetLastCommand = new RelayCommand(new Action<Object>(DoSetLastCommand));
            CloseSettingsCommand = new RelayCommand(DoCloseSettingsCommand);
        }

        #endregion
        #region Command执行方法

        //置顶设置
        private void DoSetTopCommand(Object goodId)
        {
            int id = (int)goodId;

            GoodSortSettingDTOViewModel tmp = new GoodSortSettingDTOViewModel();
            tmp.ListDatas = new ObservableCollection<GoodSortSettingArrayDTOViewModel>(); ;

            // First throws InvalidOperationException when no dish has this ID; the ToList snapshot
            // is what gets searched.
            GoodSortSettingArrayDTOViewModel tmpGoodSortViewModel = GoodSortSettingDTOViewModel.ListDatas.ToList().First(x => x.ID == id);

            int intTempSort = tmpGoodSortViewModel.Sort;
            // Example with Sorts 1 to 4, topping the dish at 3: it becomes 1, the dishes at 1 and
            // 2 move to 2 and 3, and the one at 4 keeps its place.
            tmpGoodSortViewModel.Sort = 1;
            tmpGoodSortViewModel.bolTair = false;
            tmpGoodSortViewModel.bolFirst = false;
            // The moved dish is added first, so the new collection starts in the new order.
            tmp.ListDatas.Add(tmpGoodSortViewModel);

            GoodSortSettingDTOViewModel.ListDatas.ToList().ForEach(x =>
            {
                if (x.ID != id)
                {
                    if (x.Sort < intTempSort)
                    {
                        x.Sort = x.Sort + 1;
                    }
                    // Flags are cleared on every dish so SetFirstTair can set them fresh for the
                    // new order.
                    x.bolFirst = false;
                    x.bolTair = false;
                    tmp.ListDatas.Add(x);
                }
                });
            // Clear empties only the old collection; the same dish objects are already in
            // tmp.ListDatas, which replaces it.
            GoodSortSettingDTOViewModel.ListDatas.Clear();
            GoodSortSettingDTOViewModel.ListDatas = tmp.ListDatas;
            SetFirstTair();
            
        }

        //上移
        private void DoSetPreCommand(Object goodId)
        {
            int id = (int)goodId;
            GoodSortSettingDTOViewModel tmp = new GoodSortSettingDTOViewModel();
            tmp.ListDatas = new ObservableCollection<GoodSortSettingArrayDTOViewModel>(); ;
            GoodSortSettingArrayDTOViewModel tmpGoodSortViewModel = GoodSortSettingDTOViewModel.ListDatas.ToList().First(x => x.ID == id);
            int intTmpSort = tmpGoodSortViewModel.Sort;
            // The dish swaps places with the one whose Sort is one less. If it is already first,
            // nothing matches that Sort and it would drop out, so the view disables 上移 there.
            tmpGoodSortViewModel.Sort = tmpGoodSortViewModel.Sort - 1;
            tmpGoodSortViewModel.bolTair = false;
            tmpGoodSortViewModel.bolFirst = false;
            GoodSortSettingDTOViewModel.ListDatas.ToList().ForEach(x =>
            {
                if (x.ID != id)
                {
                    // Example with Sorts 1 to 4, moving up the dish at 3: it becomes 2, the dish
                    // at 2 becomes 3, and the moved dish is added just before it so the collection
                    // stays in Sort order.
                    if (x.Sort == intTmpSort - 1)
                    {
                        x.Sort = x.Sort + 1;
                        tmp.ListDatas.Add(tmpGoodSortViewModel);
                    }
                    x.bolFirst = false;
                    x.bolTair = false;
                    tmp.ListDatas.Add(x);
                }
            });

            GoodSortSettingDTOViewModel.ListDatas.Clear();
            GoodSortSettingDTOViewModel.ListDatas = tmp.ListDatas;
            SetFirstTair();
        }

        //下移设置
        private void DoSetNextCommand(Object goodId)
        {
            int id = (int)goodId;
            GoodSortSettingDTOViewModel tmp = new GoodSortSettingDTOViewModel();
            tmp.ListDatas = new ObservableCollection<GoodSortSettingArrayDTOViewModel>();

            GoodSortSettingArrayDTOViewModel tmpGoodSortViewModel = GoodSortSettingDTOViewModel.ListDatas.ToList().First(x => x.ID == id);
            int intTmpSort = tmpGoodSortViewModel.Sort;
            // It swaps with the one whose Sort is one more. If it is already last, no partner is
            // found and it would be left out, so the view disables 下移 there.
            tmpGoodSortViewModel.Sort = tmpGoodSortViewModel.Sort + 1;
            tmpGoodSortViewModel.bolTair = false;
            tmpGoodSortViewModel.bolFirst = false;
            GoodSortSettingDTOViewModel.ListDatas.ToList().ForEach(x =>
            {
                if (x.ID != id)
                {
                    x.bolFirst = false;
                    x.bolTair = false;
                    // Example with Sorts 1 to 4, moving down the dish at 2: it becomes 3, the dish
                    // at 3 becomes 2 and is added first, followed by the moved dish.
                    if (x.Sort == intTmpSort + 1)
                    {
                        x.Sort = x.Sort - 1;
                        tmp.ListDatas.Add(x);
                        tmp.ListDatas.Add(tmpGoodSortViewModel);
                    }
                    else
                    {
                        tmp.ListDatas.Add(x);
                    }
                    
                }
            });
            GoodSortSettingDTOViewModel.ListDatas.Clear();
            GoodSortSettingDTOViewModel.ListDatas = tmp.ListDatas;
            SetFirstTair();
        }

        //置底设置
        private void DoSetLastCommand(Object goodId)
        {
            int id = (int)goodId;
            GoodSortSettingDTOViewModel tmp = new GoodSortSettingDTOViewModel();
            tmp.ListDatas = new ObservableCollection<GoodSortSettingArrayDTOViewModel>(); 

            GoodSortSettingArrayDTOViewModel tmpGoodSortViewModel = GoodSortSettingDTOViewModel.ListDatas.ToList().First(x => x.ID == id);
            int intTmpSort = tmpGoodSortViewModel.Sort;
            tmpGoodSortViewModel.bolTair = false;
            tmpGoodSortViewModel.bolFirst = false;
            GoodSortSettingDTOViewModel.ListDatas.ToList().ForEach(x =>
            {
                if (x.ID != id)
                {
                    x.bolFirst = false;
                    x.bolTair = false;
                    // Example with four dishes, sending the one at 2 to the bottom: the dishes at
                    // 3 and 4 step up to 2 and 3, and the moved dish gets 4.
                    if (x.Sort > intTmpSort)
                    {
                        x.Sort = x.Sort - 1;
                    }
                    tmp.ListDatas.Add(x);
                }
            });
            // ListDatas still holds every dish at this point, so its Count is the new last
            // position.
            tmpGoodSortViewModel.Sort = GoodSortSettingDTOViewModel.ListDatas.Count;
            // Added after the loop so it is the last row of the rebuilt collection.
            tmp.ListDatas.Add(tmpGoodSortViewModel);
            GoodSortSettingDTOViewModel.ListDatas.Clear();
            GoodSortSettingDTOViewModel.ListDatas = tmp.ListDatas;
            SetFirstTair();
        }

        //关闭
        private void DoCloseSettingsCommand()
        {
            /////保存系统配置信息
            ConfigManager.Instance.SaveConfig();
            // The configuration saved above includes IsPrintBySequence, which its setter writes
            // through; it is saved before the settings view is requested.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
        }

        //确定
        private void DoSaveCommand()
        {
            // Runs off the calling thread via Rx; only dishes with a positive Sort are sent, each
            // reduced to ID, Name and Sort.
            Observable.Start(() =>
            {
                //处理需要保存的分类信息
                List<GoodSortSettingArrayDTO> tmpList = GoodSortSettingDTOViewModel.ListDatas.ToList().Where(x => x.Sort > 0).Select(item => new GoodSortSettingArrayDTO()
                      {
                          ID = item.ID,
                          Name = item.Name,
                          Sort = item.Sort
                      }).ToList();
                string _tmpDatas = SingleJsonConvertHelper.Instance.ConvertToJsonString(tmpList);
                // The JSON is URL encoded before it is appended to the body.
                JObject _backRun = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.SaveGoodSort, "json_data=" + Uri.EscapeDataString(_tmpDatas));
                string Msg;
                // On failure the message from the result check is shown and the success message is
                // skipped.
                if (!SingleJsonConvertHelper.Instance.CheckJsonResult(_backRun, out Msg))
                {
                    HttpBaseHelper.Instance.ShowMessage(Msg, "提示");
                    return;
                }
                HttpBaseHelper.Instance.ShowMessage("上菜排序设置成功", "提示");
            });
        }

        #endregion

    }
}
