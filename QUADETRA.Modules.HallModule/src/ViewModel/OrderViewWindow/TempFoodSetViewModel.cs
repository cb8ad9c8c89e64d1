/*
 * Builds a temporary set meal out of goods picked in the hall order view and registers it through
 * the remote goods service. A "SendTempFoodSetWindowSource" message fills the item list, the
 * categories and the source, and clears the name and price. EnsureGoodSetCommand then checks the
 * name and price, packs the items into a JSON request, stores the returned set locally and, when a
 * source was given, publishes messages so the hall view adds the set and closes this window.
 * Remarks for a single good can be loaded separately through AsyncInitData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.SqlServiceHelper.Services;
using System.ComponentModel.Composition.Hosting;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.DataTool;
using System.Windows.Input;
using System.Collections.ObjectModel;
using WpfClient.Modules.CommonWindow.ViewModel;
using Microsoft.Practices.Prism.Events;
using System.Dynamic;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using Newtonsoft.Json;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using System.Windows.Threading;
using System.Windows;
using System.Collections.Concurrent;
using DtoMapDtoModel;


namespace WpfClient.Modules.HallModule.ViewModel.OrderViewWindow
{
    /// <summary>
    /// MEF builds a new instance for each import because of NonShared, so each window gets its own
    /// state and its own subscription.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TempFoodSetViewModel : ScViewModelBase
    {
        /// <summary>
        /// Used both to receive the source data and to publish the callback and close messages.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 数据服务
        /// </summary>
        private readonly GoodsDataService _service;
        private UserLoginViewModel _authViewModel;

        public UserLoginViewModel AuthViewModel
        {
            get { return _authViewModel; }
            set
            {
                SetProperty(ref _authViewModel, value, "AuthViewModel");
            }
        }
        private string strReturnFun = string.Empty;

        /// <summary>
        /// Lock object that stops two runs of EnsureGoodSetCommand from overlapping, so one set is
        /// not sent twice at once.
        /// </summary>
        object obj = new object();
        /// <summary>
        /// 菜品来源控件名
        /// </summary>
        private string sourceFrom = "";

        /// <summary>
        /// 临时套餐名称
        /// </summary>
        private string _goodSetName;
        public string GoodSetName
        {
            get { return _goodSetName; }
            set { _goodSetName = value; RaisePropertyChangedEvent("GoodSetName"); }
        }

        /// <summary>
        /// 临时套餐价格
        /// </summary>
        private string _goodSetPrice;
        /// <summary>
        /// Kept as text, parsed only to check it, and then sent exactly as entered: "12.50" passes
        /// and is sent as "12.50", while "-1" or "abc" is rejected.
        /// </summary>
        public string GoodSetPrice
        {
            get { return _goodSetPrice; }
            set { _goodSetPrice = value; RaisePropertyChangedEvent("GoodSetPrice"); }
        }
        /// <summary>
        /// 临时套餐分类
        /// </summary>
        private GoodsCategoryModel _selectedCategory;
        /// <summary>
        /// Reset to the first category whenever source data arrives, and the command falls back to
        /// Categories[0] when it is null.
        /// </summary>
        public GoodsCategoryModel SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value; RaisePropertyChangedEvent("SelectedCategory"); }
        }
        /// <summary>
        /// 临时套餐分类
        /// </summary>
        private List<GoodsCategoryModel> _categories;
        /// <summary>
        /// A plain List, so change notice is raised only when the list is assigned, not by the
        /// Clear and AddRange done in the message handler.
        /// </summary>
        public List<GoodsCategoryModel> Categories
        {
            get { return _categories; }
            set { _categories = value; RaisePropertyChangedEvent("Categories"); }
        }
        /// <summary>
        /// Subscribes to the source message and builds the command, and Categories starts empty
        /// until a source message fills it.
        /// </summary>
        [ImportingConstructor]
        public TempFoodSetViewModel(IEventAggregator eventAggregator, IServiceLocator serviceLocator)
        {
            _eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            InitEventAggregator();
            InitCommand();
            _service = new GoodsDataService();
            Categories = new List<GoodsCategoryModel>();
        }

        private void InitCommand()
        {
            EnsureGoodSetCommand = new RelayCommand(() =>
            {
                lock (obj)
                {
                    // Trim(' ') strips only space characters, and the trimmed text is written back
                    // so the bound field shows it.
                    if (GoodSetName != null) {
                        GoodSetName = GoodSetName.Trim(' ');
                    }
                    if (string.IsNullOrEmpty(GoodSetName))
                    {
                        HttpBaseHelper.Instance.ShowMessage("套餐名称不能为空", "提示");
                        return;
                    }
                    decimal price;
                    // Zero is accepted, and parsing follows the current culture.
                    if (string.IsNullOrEmpty(GoodSetPrice) || !decimal.TryParse(GoodSetPrice, out price) || price < decimal.Zero)
                    {
                        HttpBaseHelper.Instance.ShowMessage("请输入大于等于0的套餐价格", "提示");
                        return;
                    }
                    var subGoodInfo = new List<SubGoodInfo>();
                    // Each item becomes one sub-good entry, and an empty KindId is sent as "0".
                    foreach (var item in TempGoodSetItems)
                    {
                        subGoodInfo.Add(new SubGoodInfo()
                        {
                            GoodsId = item.GoodId,
                            KindsId = string.IsNullOrEmpty(item.KindId) ? "0" : item.KindId,
                            Number = item.Number
                        });
                    }

                    if (SelectedCategory == null)
                    {
                        SelectedCategory = Categories[0];
                    }
                    // CateId is the selected category's numeric Id turned into a string.
                    var details = new GoodSetDetail()
                    {
                        Name = GoodSetName,
                        Price = GoodSetPrice,
                        CateId = SelectedCategory.Id.ToString(),
                        Goods = subGoodInfo.ToArray()
                    };
                    // DetailData holds the details as a JSON string, and the whole parameter is
                    // then converted to JSON again, so the detail JSON is nested inside it.
                    var goodsPara = new GoodSetPara()
                    {
                        DeviceSid = ConfigManager.Instance.Config.GUID,
                        Token = SystemValue.Token,
                        DetailData = JsonConvert.SerializeObject(details)
                    };
                    var jsonPara = SingleJsonConvertHelper.Instance.ConvertToString(goodsPara);
                    GetTempGoodKindStatus status;
                    string msg;
                    // Returns the created set and reports the outcome through status and msg.
                    var goodSet = GoodsRemoteService.GetTempFoodSet(jsonPara, out status,out msg);
                    if (goodSet != null && status == GetTempGoodKindStatus.GetOk)
                    {
                        // Goods and their components are saved locally before anything is
                        // published, so the hall view can find them when it handles the callback.
                        GoodsDataService.AddGoodSet(goodSet.Goods);
                        GoodsDataService.AddGoodSetComponent(goodSet.components);



                        // With no source recorded the set is still saved, but nothing is published
                        // and the window is not closed.
                        if (!string.IsNullOrEmpty(sourceFrom))
                        {
                            // The callback carries the new set with a quantity of 1, no kind and
                            // no remarks, and a second message named "HallCloseTempFoodSetWindow"
                            // follows it.
                            var mes = "HallViewGoodSetCallBack";
                            var sourceType = "Hall";
                            var eventBus = _eventAggregator.GetEvent<WpfClientMessageEvent>();

                            var eventArg = new WpfClientMessageEventArg(mes);
                            eventArg.MessageData.GoodSet = goodSet;
                            eventArg.MessageData.RemarkList = new List<GoodsRemarkModel>();
                            eventArg.MessageData.AddNumber = 1;
                            eventArg.MessageData.HasKind = false;
                            eventArg.MessageData.HasRemark = false;
                            eventBus.Publish(eventArg);
                            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(sourceType + "CloseTempFoodSetWindow"));
                        }
                    }
                    else if (msg.Length>0)
                    {
                        // Messages with these substrings are treated as connection failures and
                        // replaced by a general network prompt, and all other messages are shown
                        // as they are.
                        if (msg.Contains("未能解析") || msg.Contains("无法连接"))
                        {
                            HttpBaseHelper.Instance.ShowMessage("当前网络异常，请稍后重试", "提示");
                            return;
                        }
                        HttpBaseHelper.Instance.ShowMessage(msg, "提示");
                        return;
                    }
                }    

            });
        }
 
  
        /// <summary>
        /// keepSubscriberReferenceAlive makes the aggregator keep a strong reference to the
        /// handler, so this view model stays subscribed even when nothing else holds it.
        /// </summary>
        private void InitEventAggregator()
        {
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendTempFoodSetWindowSource", A =>
            {
                // The update is sent to the UI thread at Send priority because it changes
                // properties bound to the view.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    // MessageData is read as dynamic, so ItemSource, Categories and Source are
                    // only resolved at run time, and a message of another shape fails when it is
                    // handled.
                    dynamic ex = A.MessageData;
                    TempGoodSetItems = ex.ItemSource;
                    Categories.Clear();
                    Categories.AddRange(ex.Categories);
                    // Categories with Id 0 are dropped so that they can't be chosen for the set.
                    Categories.RemoveAll(it => it.Id == 0);

                    // Name and price are cleared for each new session.
                    GoodSetName = "";
                    GoodSetPrice = "";
                    SelectedCategory = Categories[0];
                    sourceFrom = ex.Source;
                }));
            }, keepSubscriberReferenceAlive: true);
        }

        /// <summary>
        /// Observable.ToAsync runs InitData on a background scheduler, and the observable yields
        /// its single response.
        /// </summary>
        public IObservable<RespondCommonDTO> AsyncInitData(RequestCommonDTO request)
        {
            return Observable.ToAsync(() => InitData(request))();
        }

        private RespondCommonDTO InitData(RequestCommonDTO request)
        {
            // request.Data must hold an integer string, since int.Parse throws on anything else.
            int goodId = int.Parse(request.Data);
            var goodsRemark = _service.GetRemarkByGoodsId(goodId);
            var remarkList = new ObservableCollection<RemarkDTOViewModel>();
            // A null result gives an empty remark list, and each remark starts unselected.
            if (goodsRemark != null)
            {
                foreach (var item in goodsRemark)
                {
                    remarkList.Add(new RemarkDTOViewModel()
                    {
                        Name = item.Name,
                        GroupName = item.GroupName,
                        IsSelected = false
                    });
                }
            }
            
            return new RespondCommonDTO { Data = remarkList };
        }


        public ICommand EnsureGoodSetCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 临时套餐商品集合列表
        /// </summary>
        private SortableObservableCollection<DtoMapDtoModel.HistoryGoodDTOViewModel> tempGoodSetItems;
        /// <summary>
        /// The whole collection is replaced by each source message rather than changed item by
        /// item.
        /// </summary>
        public SortableObservableCollection<DtoMapDtoModel.HistoryGoodDTOViewModel> TempGoodSetItems
        {
            get { return tempGoodSetItems; }
            set
            {
                tempGoodSetItems = value;
                RaisePropertyChangedEvent("TempGoodSetItems");
            }

        }
    }
}
