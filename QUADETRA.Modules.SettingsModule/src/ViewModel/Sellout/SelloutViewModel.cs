/*
 * Drives the sold-out (沽清) settings screen. It loads categories and goods from three kitchen API
 * endpoints, filters a cached goods list by category or keyword, and lets the user set a remaining
 * quantity, sell a dish out at zero, or restore one or all dishes. Refersh fetches the categories,
 * then all goods into _GoodsCache, then selects a category so that RefershGoodsOfCategory fills
 * Goods from that cache. Every successful change calls GoodsDataService, then
 * CommonServices.GoodsSaleSync, Refersh, a RefreshGoodsCache event and a socket notice to other
 * terminals. Keypad input through BtnCmd builds SaleNumber, which the confirm command sends as the
 * new remaining quantity.
 */
#region Using Derectives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.ViewTool;
using LorveZo.WpfClient.Transport.ClientService;

#endregion

namespace WpfClient.Modules.SettingsModule.ViewModel.Sellout
{
    /// <summary>
    /// 沽清设置视图模型
    /// 此为原菜品沽清功能的修改
    ///当且仅当菜品数量为0，同时为启用状态时算是沽清
    /// </summary>
    [Export(typeof(SelloutViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelloutViewModel : ScViewModelBase
    {
        #region Field

        /// <summary>
        /// Default quantity shown on the keypad; both sell-off confirmations reset it to 10000
        /// after a successful save.
        /// </summary>
        private int _saleNumber = 10000;
        /// <summary>
        /// Full goods list from the last Refersh. While it is null or empty, category changes go to
        /// the server instead of filtering locally, and SearchFood does nothing.
        /// </summary>
        private ObservableCollection<GoodSaleInfo> _GoodsCache = null;
        private ObservableCollection<GoodCategoryInfo> _categorys;
        private ObservableCollection<GoodSaleInfo> _goods;
        private ObservableCollection<GoodSaleInfo> _sellOffGoods;
        private GoodCategoryInfo _selectedCategory;
        private bool _isBusy;
        /// <summary>
        /// When set, it is used after each command to put keyboard focus back into the search box;
        /// every use checks it for null first.
        /// </summary>
        public IOrderView _selloutView;
        private readonly string _categorysUrl;
        private readonly string _goodsUrl;
        private readonly string _selloutUrl;
        private IEventAggregator eventAggregator;
        private string _currentKeyWord;
        private Visibility _ShowSettingView;
        private GoodSaleInfo _SelectGoodsInfo;
        /// <summary>
        /// Static, so it is shared by every instance; MEF's NonShared policy creates a new view
        /// model per import. It suppresses a new cross-machine notice while one is being sent.
        /// </summary>
        private static bool _isSocketRresh = false;

        #endregion

        #region Ctor

        /// <summary>
        /// MEF calls this constructor and supplies the event aggregator. It builds the commands and
        /// starts the first asynchronous load through Refersh.
        /// </summary>
        [ImportingConstructor]
        public SelloutViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;

            this._categorysUrl = UrlPathInfo.Instance.GetAPIUrl("kitchen_product/KitchenOutSet/initGoods");
            this._goodsUrl = UrlPathInfo.Instance.GetAPIUrl("kitchen_product/KitchenOutSet/initGoodsList");
            this._selloutUrl = UrlPathInfo.Instance.GetAPIUrl("kitchen_product/KitchenOutSet/disable");
            // Saves the config before publishing "ShowSettingsView", so the listener acts on
            // settings that are already stored.
            this.CloseSettingsCommand = new Microsoft.Expression.Interactivity.Core.ActionCommand(() =>
                {
                    ConfigManager.Instance.SaveConfig();
                    eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("ShowSettingsView"));
                });

            this.ChangeSelloutStateCommand = new DelegateCommand<GoodSaleInfo>(this.ChangeSelloutState);
            this.EnsureSelloutGoodCommand = new RelayCommand(OnEnsureSelloutGoodCommand);

            this.EnsureOneKeySelloutGoodCommand = new RelayCommand(OnEnsureOneKeySelloutGoodCommand);

            this.CloseCommand = new RelayCommand(OnCloseCommand);

            // Restores supply for one sold-out dish by deleting its sell-off record by
            // GoodsDisabledId. The true flag passed to GoodsSaleSync here and in the clear command
            // contrasts with the false flag used when selling off.
            this.DeleteSellGoodsCommand = new RelayCommand((s) =>
            {
                var goodsale = s as GoodSaleInfo;
                if (goodsale != null)
                {
                    var result = new MessageBoxService().Show(string.Format("是否确认删除菜品【{0}】沽清数据？", goodsale.Name), "系统提示", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        var res = GoodsDataService.DeleteSellOff(goodsale.GoodsDisabledId);
                        if (res)
                        {
                            CommonServices.GoodsSaleSync(new List<GoodSaleInfo>() { goodsale }, true);
                            this.Refersh();
                            SendRefreshCacheEvent();

                            NoticeOtherMachineRefresh();
                        }
                        else
                        {
                            HttpBaseHelper.Instance.ShowMessage("商品沽清操作失败！", "");
                        }
                    }
                }
                // Focus returns to the search box whether the user confirmed, cancelled or the
                // save failed.
                if (_selloutView != null)
                {
                    _selloutView.SetSearchBoxFocus();
                }
            });

            ClearSaleGoodsCommand = new RelayCommand(() =>
                {
                    // With an empty or null list this skips the prompt and the server call, but
                    // still restores focus below.
                    if (SellOffGoods != null && SellOffGoods.Any())
                    {
                        var result = new MessageBoxService().Show("是否确认清空所有菜品沽清数据？", "系统提示", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            var res = GoodsDataService.ClearAllSellOff();
                            if (res)
                            {
                                // The list is copied before Refersh replaces SellOffGoods. Like
                                // a single restore, this path also notifies other terminals.
                                CommonServices.GoodsSaleSync(SellOffGoods.ToList(), true);
                                this.Refersh();
                                SendRefreshCacheEvent();

                                NoticeOtherMachineRefresh();
                            }
                            else
                            {
                                HttpBaseHelper.Instance.ShowMessage("商品沽清操作失败！", "");
                            }
                        }
                    }

                    if (_selloutView != null)
                    {
                        _selloutView.SetSearchBoxFocus();
                    }
                });

            // On-screen keypad for SaleNumber. It works on the decimal text of the current value:
            // for example, 10000 followed by "5" gives "100005", and backspace then gives 10000
            // again.
            this.BtnCmd = new RelayCommand(obj =>
                {
                    var str = obj.ToString();
                    var num = SaleNumber.ToString();
                    switch (str)
                    {
                        case "清空":
                            SaleNumber = 0;
                            break;
                        // A single remaining digit becomes 0 rather than an empty string, so
                        // int.Parse never sees "".
                        case "退格":
                            if (num.Length > 1)
                                SaleNumber = int.Parse(num.Substring(0, num.Length - 1));
                            else
                                SaleNumber = 0;
                            break;
                        // The decimal point is ignored, so the quantity stays a whole number.
                        case ".":
                            break;
                        default:
                            // Appending to "0" gives text such as "07", which parses as 7, so a
                            // cleared value does not keep a leading zero. Text that exceeds int
                            // range fails TryParse and leaves SaleNumber unchanged.
                            var temp = 0;
                            if (int.TryParse(num + str, out temp))
                                SaleNumber = temp;
                            break;
                    }
                });
            // Starts the category and goods load. The settings panel starts hidden until
            // ChangeSelloutState shows it.
            this.Refersh();
            ShowSettingView = Visibility.Collapsed;
        }

        #endregion

        #region Command

        #region  Prop

        public int SaleNumber
        {
            get { return _saleNumber; }
            set
            {
                _saleNumber = value;
                RaisePropertyChangedEvent("SaleNumber");
            }
        }

        public string CurrentKeyWord
        {
            get { return _currentKeyWord; }
            set
            {
                _currentKeyWord = value;
                RaisePropertyChangedEvent("CurrentKeyWord");
            }
        }

        public Visibility ShowSettingView
        {
            get { return _ShowSettingView; }
            set
            {
                _ShowSettingView = value;
                RaisePropertyChangedEvent("ShowSettingView");
            }
        }

        /// <summary>
        /// 选中菜品
        /// </summary>
        public GoodSaleInfo SelectGoodsInfo
        {
            get { return _SelectGoodsInfo; }
            set
            {
                _SelectGoodsInfo = value;
                RaisePropertyChangedEvent("SelectGoodsInfo");
            }

        }

        #endregion
        public ObservableCollection<GoodCategoryInfo> Categorys
        {
            get
            {
                return this._categorys;
            }
            set
            {
                if (this._categorys != value)
                {
                    this._categorys = value;
                    this.RaisePropertyChanged(() => this.Categorys);
                }
            }
        }
        /// <summary>
        /// 菜品集合
        /// </summary>
        public ObservableCollection<GoodSaleInfo> Goods
        {
            get
            {
                return this._goods;
            }
            set
            {
                if (this._goods != value)
                {
                    this._goods = value;
                    this.RaisePropertyChanged(() => this.Goods);
                }
            }
        }
        /// <summary>
        /// 已沽清集合
        /// </summary>
        public ObservableCollection<GoodSaleInfo> SellOffGoods
        {
            get
            {
                return this._sellOffGoods;
            }
            set
            {
                if (this._sellOffGoods != value)
                {
                    this._sellOffGoods = value;
                    this.RaisePropertyChanged(() => this.SellOffGoods);
                }
            }
        }

        public GoodCategoryInfo SelectedCategory
        {
            get
            {
                return this._selectedCategory;
            }
            // The setter runs only when the value changes. It filters Goods before raising the
            // notification, so bindings see the new list. Setting null clears Goods.
            set
            {
                if (this._selectedCategory != value)
                {
                    this._selectedCategory = value;
                    this.RefershGoodsOfCategory(value);
                    this.RaisePropertyChanged(() => this.SelectedCategory);
                }
            }
        }

        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }
            set
            {
                if (this._isBusy != value)
                {
                    this._isBusy = value;
                    this.RaisePropertyChanged(() => this.IsBusy);
                }
            }
        }

        #region Command

        public ICommand CloseSettingsCommand { get; private set; }

        public ICommand ChangeSelloutStateCommand { get; private set; }

        public ICommand EnsureSelloutGoodCommand { get; set; }

        public ICommand EnsureOneKeySelloutGoodCommand { get; set; }

        public ICommand CloseCommand { get; set; }
        /// <summary>
        /// 恢复供应
        /// </summary>
        public ICommand DeleteSellGoodsCommand { get; set; }
        /// <summary>
        /// 全部恢复
        /// </summary>
        public ICommand ClearSaleGoodsCommand { get; set; }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public ICommand BtnCmd { get; set; }

        #endregion
        #endregion

        #region 方法

        /// <summary>
        /// 刷新菜品
        /// </summary>
        public void Refersh()
        {
            try
            {
                // Categories are sorted by CategorySort parsed as an int. The collection
                // initializer adds the Id "0" entry after the sorted ones, so that entry comes
                // last and Categorys[0] is the lowest-sorted category, or the Id "0" entry only
                // when no category came back.
                Respond<ObservableCollection<GoodCategoryWrapper>>(_categorysUrl, string.Empty, (wrappers) =>
                {
                    Categorys =
                        new ObservableCollection<GoodCategoryInfo>(
                            wrappers.Select(w => w.GoodCategory).OrderBy(s => int.Parse(s.CategorySort))) {new GoodCategoryInfo() {Id = "0", Name = "全部"}};
                    IsBusy = true;
                    // categoryId 0 and an empty keyword request the full goods list, which becomes
                    // the local cache.
                    var dataParam = string.Format("keyword={0}&categoryId={1}&saleList=0", string.Empty, 0);
                    Respond<ObservableCollection<GoodSaleInfo>>(_goodsUrl, dataParam, (gs) =>
                    {
                        // The cache must be assigned before SelectedCategory changes. Otherwise
                        // RefershGoodsOfCategory would find no cache and issue a separate server
                        // request.
                        _GoodsCache = gs;
                        this.SelectedCategory = Categorys[0];
                        // The sold-out panel lists only goods whose IsSale equals 1, with sold-out
                        // items first.
                        var sellOffFilteredGoods = from p in gs
                                                   where p.IsSale == 1
                                                   orderby p.IsSellOff descending, p.IsSale descending
                                                   select p;
                        this.SellOffGoods = new ObservableCollection<GoodSaleInfo>(sellOffFilteredGoods);
                        IsBusy = false;
                    });
                });

            }
            catch (Exception)
            {
                // Clears the busy flag only for an exception thrown here. Failures inside the
                // response callbacks do not reach this catch.
                IsBusy = false;
            }
        }

        /// <summary>
        /// 搜索菜品
        /// </summary>
        /// <param name="keyword"></param>
        public void SearchFood(string keyword)
        {
            try
            {
                CurrentKeyWord = keyword;
                // Search works only on the local cache, so before the first load finishes nothing
                // is filtered and only the keyword is stored.
                if (_GoodsCache != null && _GoodsCache.Any())
                {
                    // Observable.Start runs the body on an Rx scheduler, so the list changes are
                    // pushed back to the UI thread with Dispatcher.BeginInvoke. Subscribe then
                    // restores the search box focus once the Start body has queued that work.
                    Observable
                        .Start(() =>
                        {
                            Dispatcher.BeginInvoke((Action)(() =>
                            {
                                // An empty keyword restores the first category's list, which is
                                // Categorys[0] as built in Refersh.
                                if (string.IsNullOrEmpty(CurrentKeyWord) && Categorys != null && Categorys.Any())
                                {
                                    SelectedCategory = Categorys.FirstOrDefault();
                                }
                                else
                                {
                                    // Upper-casing both sides makes the match case-insensitive. A
                                    // null PyNumber, Name or GoodSn simply does not match.
                                    var kw = CurrentKeyWord.ToUpper();
                                    // Setting the category to null clears the current Goods
                                    // through RefershGoodsOfCategory, and the search results then
                                    // replace it. For example, keyword "ab" matches a PyNumber of
                                    // "XABC".
                                    SelectedCategory = null;
                                    var searchResultGoods = from p in _GoodsCache
                                                            where ((p.PyNumber ?? string.Empty).ToUpper().Contains(kw) || (p.Name ?? string.Empty).ToUpper().Contains(kw) || (p.GoodSn ?? string.Empty).ToUpper().Contains(kw))
                                                            orderby p.IsSellOff descending, p.IsSale descending
                                                            select p;
                                    this.Goods = new ObservableCollection<GoodSaleInfo>(searchResultGoods);
                                }
                            }));

                        })
                        .Subscribe(prop =>
                        {
                            if (_selloutView != null)
                            {
                                _selloutView.SetSearchBoxFocus();
                            }
                        });
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// Tells other listeners on the event aggregator to reload their goods cache after a
        /// sell-off change has been saved.
        /// </summary>
        private void SendRefreshCacheEvent()
        {
            this.eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("RefreshGoodsCache"));
        }

        /// <summary>
        /// 菜品沽清
        /// </summary>
        private void OnEnsureSelloutGoodCommand()
        {
            // Without a selected dish only the focus is restored. The dish is chosen through
            // ChangeSelloutState.
            if (SelectGoodsInfo != null)
            {
                var result = new MessageBoxService().Show(string.Format("是否确认更改菜品【{0}】的沽清数据？", SelectGoodsInfo.Name), "系统提示", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Saves SaleNumber as the dish's remaining quantity. The dish Id must be
                    // numeric text for int.Parse to succeed.
                    var res = GoodsDataService.SellOff(this.SelectGoodsInfo.GoodsDisabledId, int.Parse(SelectGoodsInfo.Id), SaleNumber);
                    if (res)
                    {
                        // The local item is updated to the saved quantity so that GoodsSaleSync
                        // receives the new numbers before Refersh replaces the lists.
                        this.SelectGoodsInfo.RemainNumber = SaleNumber;
                        this.SelectGoodsInfo.Number = SaleNumber;
                        CommonServices.GoodsSaleSync(new List<GoodSaleInfo>() { SelectGoodsInfo }, false);
                        OnCloseCommand();
                        this.Refersh();
                        // Resets the keypad to its default so the next dish does not start from
                        // this dish's quantity.
                        SaleNumber = 10000;
                        SendRefreshCacheEvent();

                        NoticeOtherMachineRefresh();
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage("商品沽清操作失败！", "");
                    }
                }
            }
            if (_selloutView != null)
            {
                _selloutView.SetSearchBoxFocus();
            }
        }

        /// <summary>
        /// 菜品沽清 剩余数量调为 0
        /// </summary>
        private void OnEnsureOneKeySelloutGoodCommand()
        {
            if (SelectGoodsInfo != null)
            {
                var result = new MessageBoxService().Show(string.Format("是否确认直接沽清菜品【{0}】？", SelectGoodsInfo.Name), "系统提示", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Same flow as the confirm command, but with a fixed quantity of 0, which
                    // according to the class summary counts as sold out while the dish is enabled.
                    var res = GoodsDataService.SellOff(this.SelectGoodsInfo.GoodsDisabledId, int.Parse(SelectGoodsInfo.Id), 0);
                    if (res)
                    {
                        this.SelectGoodsInfo.RemainNumber = 0;
                        this.SelectGoodsInfo.Number = 0;
                        CommonServices.GoodsSaleSync(new List<GoodSaleInfo>() { SelectGoodsInfo }, false);
                        OnCloseCommand();
                        this.Refersh();
                        SaleNumber = 10000;
                        SendRefreshCacheEvent();

                        NoticeOtherMachineRefresh();
                    }
                    else
                    {
                        HttpBaseHelper.Instance.ShowMessage("商品沽清操作失败！", "");
                    }
                }
            }
            if (_selloutView != null)
            {
                _selloutView.SetSearchBoxFocus();
            }
        }

        /// <summary>
        /// Hides the quantity panel. Both sell-off confirmations call this before refreshing.
        /// </summary>
        private void OnCloseCommand()
        {
            this.ShowSettingView = Visibility.Collapsed;
            if (_selloutView != null)
            {
                _selloutView.SetSearchBoxFocus();
            }
        }

        /// <summary>
        /// 菜品沽清操作
        /// </summary>
        /// <param name="good"></param>
        private void ChangeSelloutState(GoodSaleInfo good)
        {
            // Missing quantities are set to 0 on the shared item itself, so the panel bindings and
            // the later sell-off calls never see null.
            if (!good.RemainNumber.HasValue)
            {
                good.RemainNumber = 0;
            }
            if (!good.Number.HasValue)
            {
                good.Number = 0;
            }
            SelectGoodsInfo = good;
            this.ShowSettingView = Visibility.Visible;

            //显示菜品顾清窗口
            RegionManage.LoadRegionView("SelloutSetting", "SelloutSettingRegion");
        }

        /// <summary>
        /// Rebuilds Goods for one category, with sold-out items first. It uses the cache when one
        /// exists and otherwise asks the server for that category.
        /// </summary>
        private void RefershGoodsOfCategory(GoodCategoryInfo categoryInfo)
        {
            if (categoryInfo != null)
            {
                if (_GoodsCache != null && _GoodsCache.Any())
                {
                    // CategoryId is compared as text, and Id "0" means every cached dish.
                    if (categoryInfo.Id != "0")
                    {
                        var filteredGoods = from p in _GoodsCache
                                            where p.CategoryId == categoryInfo.Id
                                            orderby p.IsSellOff descending, p.IsSale descending
                                            select p;
                        this.Goods = new ObservableCollection<GoodSaleInfo>(filteredGoods);
                    }
                    else
                    {
                        this.Goods = new ObservableCollection<GoodSaleInfo>(from p in _GoodsCache
                                                                            orderby p.IsSellOff descending, p.IsSale descending
                                                                            select p);
                    }
                }
                else
                {
                    // With no cache, the server filters by category. The result replaces Goods
                    // when the response arrives.
                    var dataParam = string.Format("keyword={0}&categoryId={1}&saleList=0", string.Empty, categoryInfo.Id);
                    Respond<ObservableCollection<GoodSaleInfo>>(_goodsUrl, dataParam, (gs) =>
                    {
                        this.Goods = new ObservableCollection<GoodSaleInfo>(from p in gs
                                                                            orderby p.IsSellOff descending, p.IsSale descending
                                                                            select p);
                    });
                }
            }
            else
            {
                // Clears the existing collection in place instead of replacing it, so Goods must
                // already have been assigned by an earlier load.
                this.Goods.Clear();
            }
        }

        /// <summary>
        /// 请求数据（序列化）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="action"></param>
        private void Respond<T>(string url, string parameters, Action<T> action) where T : class
        {
            // Only the "data" member of the response is converted to T. A null conversion result
            // skips the callback, so callers never receive null.
            RespondOnRequest(url, parameters, (jobj) =>
                {
                    var obj = SingleJsonConvertHelper.Instance.ConvertToJson<T>(jobj["data"].ToString());
                    if (obj != null)
                    {
                        action.Invoke(obj);
                    }
                });
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="action"></param>
        private void Respond(string url, string parameters, Action action)
        {
            RespondOnRequest(url, parameters, (j) => action.Invoke());
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="action"></param>
        private void RespondOnRequest(string url, string parameters, Action<JObject> action)
        {
            // The busy flag is raised around starting the request. The callback runs through
            // GetRequestJObjectAsync, and the flag is cleared as soon as that call returns.
            this.IsBusy = true;
            HttpBaseHelper.Instance.GetRequestJObjectAsync(url, parameters, action, null);
            this.IsBusy = false;
        }

        /// <summary>
        /// Sends a refresh notice to other terminals over sockets, in the background through
        /// Observable.Start.
        /// </summary>
        private void NoticeOtherMachineRefresh()
        {
            // Returns at once while an earlier notice is still running, which avoids stacking
            // duplicate socket messages.
            if (_isSocketRresh) return;

            Observable.Start(() =>
            {
                _isSocketRresh = true;
                try
                {
                // The main host sends "refresh_sub_goods" to its connected clients, and a sub
                // machine sends "refresh_main_goods" to its server. Both report the message with
                // this terminal's config GUID through ReportDingding.
                if (SystemValue.IsMainHost)
                {
                    MiviDor.Client.SocketServer.Instance.NoticeClientMsg("refresh_sub_goods", "主机");
                    CheckoutRemoteService.ReportDingding(string.Format("沽清同步测试：主机{0}发起菜品更新通知", ConfigManager.Instance.Config.GUID));
                }
                else
                {
                    MiviDor.Client.SubMachineSocket.Instance.NoticeServe("refresh_main_goods");
                    CheckoutRemoteService.ReportDingding(string.Format("沽清同步测试：从机{0}发起菜品更新通知", ConfigManager.Instance.Config.GUID));
                }
                }
                finally
                {
                // Runs even when sending or reporting throws, so a failed notice never blocks
                // later ones.
                _isSocketRresh = false;
                }
            });
        }
        #endregion

    }
}
