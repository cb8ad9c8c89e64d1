/*
 * Loads a list of orders from the server whenever the "SendKcGdListViewSource" message arrives,
 * maps them into view models held in Orders, and shows them six per page through CurrentOrder.
 * SetGoods records the chosen order in selectInfo and shows its goods eight per page through
 * CurrentGoods. Submit fills each goods item's category and publishes the order as
 * "LoadSnackHistoryGoods". Delete asks for confirmation, calls the server and removes the order
 * locally on success. selectInfo is shared by these paths and is cleared by every order page
 * change, so SetGoods must run after the last page change before Submit or Delete can act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.Regions;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.DataTool;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.UrlPath;
using Newtonsoft.Json.Linq;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using System.Reactive.Subjects;
using System.Windows.Forms;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.WpfClient.Business;
using WpfClient.Modules.HallModule.ViewModel;

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// With the NonShared policy, MEF creates a new instance for each import, so each importer gets
    /// its own paging and selection state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class KcGdListViewModel : ScViewModelBase
    {
        /// <summary>
        /// Used both to receive the reload message and to publish the chosen order on submit.
        /// </summary>
        private IEventAggregator eventAggregator;
        public RespondGdDTOViewModel RespondGdDTOViewModel { get; set; }
        /// <summary>
        /// Every order from the last successful load; CurrentOrder holds only the slice for the
        /// current page, and a successful delete removes the order from both.
        /// </summary>
        public ObservableCollection<RespondGdInfoDTOViewModel> Orders { get; set; }
        /// <summary>
        /// 当前组
        /// </summary>                    
        private ObservableCollection<RespondGdInfoDTOViewModel> order;
        /// <summary>
        /// 当前组
        /// </summary>
        public ObservableCollection<RespondGdInfoDTOViewModel> CurrentOrder
        {
            get { return order; }
            set
            {
                order = value;
                this.RaisePropertyChangedEvent("CurrentOrder");
            }
        }
        /// <summary>
        /// 当前挂单的商品
        /// </summary>                   

        private ObservableCollection<OrderGoodDTOViewModel> currentGoods;
        /// <summary>
        /// 当前挂单的商品
        /// </summary>
        public ObservableCollection<OrderGoodDTOViewModel> CurrentGoods
        {
            get { return currentGoods; }
            set
            {
                currentGoods = value;
                this.RaisePropertyChangedEvent("CurrentGoods");
            }
        }
        /// <summary>
        /// 挂单的商品
        /// </summary>
        public ObservableCollection<OrderGoodDTOViewModel> Goods { get; set; }
        /// <summary>
        /// 挂单每页显示记录数
        /// </summary>
        private int gdPageCount = 6;
        /// <summary>
        /// 商品每页显示记录数
        /// </summary>
        private int goodPageCount = 8;
        /// <summary>
        /// 挂单当前页
        /// </summary>
        private Int32 intGdPageIndex = 1;
        /// <summary>
        /// 商品当前页
        /// </summary>
        private Int32 intGoodsPageIndex = 1;
        private bool gdPreButton;

        public bool GdPreButton
        {
            get
            {
                return gdPreButton;
            }
            set
            {
                gdPreButton = value;
                this.RaisePropertyChangedEvent("GdPreButton");
            }
        }
        /// <summary>
        /// Order picked through SetGoods. Submit and Delete act on it, and only show a warning
        /// while it is null. GoToPage resets it to null.
        /// </summary>
        private RespondGdInfoDTOViewModel selectInfo;
        private bool gdNextButton;
        /// <summary>
        /// 是否启用挂单信息下一个按钮
        /// </summary>
        public bool GdNextButton
        {
            get
            {
                return gdNextButton;
            }
            set
            {
                gdNextButton = value;
                this.RaisePropertyChangedEvent("GdNextButton");
            }
        }
        private bool goodPreButton;
        public bool GoodPreButton
        {
            get
            {
                return goodPreButton;
            }
            set
            {
                goodPreButton = value;
                this.RaisePropertyChangedEvent("GoodPreButton");
            }
        }
        private bool goodNextButton;
        public bool GoodNextButton
        {
            get
            {
                return goodNextButton;
            }
            set
            {
                goodNextButton = value;
                this.RaisePropertyChangedEvent("GoodNextButton");
            }
        }
        private string gdPageText;
        public string GdPageText
        {
            get
            {
                return gdPageText;
            }
            set
            {
                gdPageText = value;
                this.RaisePropertyChangedEvent("GdPageText");
            }
        }
        private string goodPageText;
        public string GoodPageText
        {
            get
            {
                return goodPageText;
            }
            set
            {
                goodPageText = value;
                this.RaisePropertyChangedEvent("GoodPageText");
            }
        }

        public ICommand SubmitCommand { get; set; }
        public ICommand DeleteCommand { get; set; }

        /// <summary>
        /// The paging commands move the index field themselves and do no bounds check; GoToPage
        /// sets GdPreButton and GdNextButton to show whether a move is valid.
        /// </summary>
        public ICommand GdListPreCommand { get; set; }
        public ICommand GdListNextCommand { get; set; }

        /// <summary>
        /// Same pattern for the goods pager, driven by GoodGoToPage and the GoodPreButton and
        /// GoodNextButton flags.
        /// </summary>
        public ICommand GoodsPreCommand { get; set; }
        public ICommand GoodsNextCommand { get; set; }

        [ImportingConstructor]
        public KcGdListViewModel(IEventAggregator eventAggregator,IServiceLocator serviceLocator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceLocator = serviceLocator;
            this.InitCommand();
            InitEventAggregator();
        }

        private void InitEventAggregator()
        {
            // Any message named SendKcGdListViewSource triggers a full reload; the message
            // argument is not read.
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendKcGdListViewSource", (WpfClientMessageEventArg A) =>
                {
                    InitData();
                }, true);
        }

        private void InitCommand()
        {
            this.SubmitCommand = new RelayCommand(() =>
            {
                if (selectInfo == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择一条挂单信息", "");
                    return;
                }
                // ToList takes a snapshot, then each item gets its category id (Item1) and name
                // (Item2) from GoodsDataService by GoodsId, so the published order carries
                // filled-in categories.
                selectInfo.Order.ToList().ForEach(good =>
                {
                    var result = GoodsDataService.GetCategoryIdName(good.GoodsId);
                    good.CategoryId = result.Item1;
                    good.CategoryName = result.Item2;
                });
                var command = this.eventAggregator.GetEvent<WpfClientMessageEvent>();
                WpfClientMessageEventArg arg = new WpfClientMessageEventArg("LoadSnackHistoryGoods");
                arg.MessageData.data = selectInfo;
                arg.MessageData.isGuaDan = true;
                command.Publish(arg);
            });
            this.DeleteCommand = new RelayCommand(() =>
            {
                if (selectInfo == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("请选择一条挂单信息", "");
                    return;
                }
                // Cancel stops here; OK, the default button, continues to the server call.
                if (System.Windows.Forms.MessageBox.Show("是否删除此挂单", "删除挂单提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    return;
                }
                var url = UrlPathInfo.Instance.KcDelete;
                var command = string.Format("id={0}", selectInfo.Id);
                // Synchronous GET with the query id=<order Id>; the reply's "result" field decides
                // between local removal and an error message.
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, command, 0);
                if ((bool)jobj["result"])
                {
                    // Local lists change only after the server reports success, so a failed delete
                    // leaves them as they were.
                    Orders.Remove(selectInfo);
                    CurrentOrder.Remove(selectInfo);
                    CurrentGoods.Clear();
                    // Returns to page one of the shortened list, which also clears selectInfo. The
                    // goods pager is then set by hand to an empty 1/1 state instead of calling
                    // GoodGoToPage.
                    GoToPage(1);
                    GoodNextButton = false;
                    GoodPageText = "1/1";
                    GoodPreButton = false;
                    selectInfo = null;
                }
                else
                {
                    // Shows the server's msg text when present, otherwise only the prefix.
                    HttpBaseHelper.Instance.ShowMessage("删除挂单失败：" + (jobj["msg"] == null ? "" : jobj["msg"].ToString()), "");
                }
            });
            this.GdListPreCommand = new RelayCommand(() =>
            {
                // The pre-decrement changes intGdPageIndex before GoToPage reads it; GoToPage then
                // stores the same value again.
                this.GoToPage(--intGdPageIndex);
            });
            this.GdListNextCommand = new RelayCommand(() =>
            {
                this.GoToPage(++intGdPageIndex);
            });

            this.GoodsPreCommand = new RelayCommand(() =>
                {
                    this.GoodGoToPage(--intGoodsPageIndex);
                });
            this.GoodsNextCommand = new RelayCommand(() =>
                {
                    this.GoodGoToPage(++intGoodsPageIndex);
                });
        }

        private void InitData()
        {
            // Clears the shown goods at once, then starts an asynchronous GET with no query
            // string, whose reply goes to AsyncLoadDatasCallback.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    if (CurrentGoods != null)
                    {
                        CurrentGoods.Clear();
                    }
                    var url = UrlPathInfo.Instance.KcGetTmp;
                    HttpBaseHelper.Instance.GetRequestJObjectAsync(url, "", AsyncLoadDatasCallback, null);
                }));
        }

        /// <summary>
        /// If the JSON check fails nothing changes: Orders and the current page keep their old
        /// contents.
        /// </summary>
        private void AsyncLoadDatasCallback(JObject resultJobj)
        {
            ObservableCollection<RespondGdInfoDTO> datas;
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult<ObservableCollection<RespondGdInfoDTO>>(resultJobj, out datas))
            {
                // A fresh collection replaces Orders, so entries no longer returned by the server
                // disappear. Each DTO is mapped into a new view model, keeping server order.
                Orders = new ObservableCollection<RespondGdInfoDTOViewModel>();
                datas.ToList().ForEach(X =>
                {
                    RespondGdInfoDTOViewModel vm = new RespondGdInfoDTOViewModel();
                    DtoAndViewModelMapper.MapDTOToViewModel(vm, X);
                    this.Orders.Add(vm);
                });
                // Display always restarts at page one after a reload.
                this.GoToPage(1);
            }
        }

        /// <summary>
        /// 挂单信息
        /// </summary>
        /// <param name="index"></param>
        private void GoToPage(int index)
        {
            // Clearing the selection on every page change means Submit and Delete need a new
            // SetGoods call after paging.
            selectInfo = null;
            var totalCount = Orders.Count;
            // Ceiling division: 14 orders at 6 per page gives 14 % 6 = 2, so 14 / 6 + 1 = 3 pages;
            // 12 orders give exactly 2.
            var totalPages = totalCount % gdPageCount == 0 ? totalCount / gdPageCount : totalCount / gdPageCount + 1;
            intGdPageIndex = index;
            // Six or fewer orders fit on one page, so both buttons are off, and Take(index * 6) at
            // index 1 returns all of them.
            if (totalCount <= gdPageCount)
            {
                GdNextButton = false;
                GdPreButton = false;
                CurrentOrder = new SortableObservableCollection<RespondGdInfoDTOViewModel>(Orders.Take(intGdPageIndex * gdPageCount));
            }
            else
            {

                // Button state only: page 1 of several enables Next, and a middle page enables
                // both. The last page's buttons are set below together with its slice.
                if (intGdPageIndex == 1 && intGdPageIndex < totalPages)
                {
                    GdPreButton = false;
                    GdNextButton = true;

                }
                else if (intGdPageIndex < totalPages && intGdPageIndex > 1)
                {

                    GdPreButton = true;
                    GdNextButton = true;

                }
                if (intGdPageIndex < totalPages)
                {
                    // Take then Skip picks the page window: with 14 orders, page 2 is
                    // Take(12).Skip(6), which gives items 6 to 11.
                    CurrentOrder = new SortableObservableCollection<RespondGdInfoDTOViewModel>(Orders.Take(intGdPageIndex * gdPageCount).Skip((intGdPageIndex - 1) * gdPageCount));

                }
                else if (intGdPageIndex == totalPages && intGdPageIndex != 1)
                {
                    GdNextButton = false;
                    GdPreButton = true;
                    // The last page takes whatever remains: page 3 of 14 orders is Skip(12), which
                    // gives items 12 and 13.
                    CurrentOrder = new SortableObservableCollection<RespondGdInfoDTOViewModel>(Orders.Skip((totalPages - 1) * gdPageCount));
                }
            }

            // Shows current page over total, for example 2/3.
            GdPageText = string.Format("{0}/{1}", intGdPageIndex, totalPages);

        }
        /// <summary>
        /// 商品信息
        /// </summary>
        /// <param name="index"></param>
        private void GoodGoToPage(int index)
        {
            var totalCount = Goods.Count;
            // Same ceiling division at 8 per page: 20 goods give 20 / 8 + 1 = 3 pages.
            var totalPages = totalCount % goodPageCount == 0 ? totalCount / goodPageCount : totalCount / goodPageCount + 1;
            intGoodsPageIndex = index;
            if (totalCount <= goodPageCount)
            {
                GoodNextButton = false;
                GoodPreButton = false;
                CurrentGoods = new SortableObservableCollection<OrderGoodDTOViewModel>(Goods.Take(intGoodsPageIndex * goodPageCount));
            }
            else
            {
                if (intGoodsPageIndex == 1 && intGoodsPageIndex < totalPages)
                {
                    GoodPreButton = false;
                    GoodNextButton = true;

                }
                else if (intGoodsPageIndex < totalPages && intGoodsPageIndex > 1)
                {

                    GoodPreButton = true;
                    GoodNextButton = true;

                }
                if (intGoodsPageIndex < totalPages)
                {
                    // Page 2 of 20 goods is Take(16).Skip(8), which gives items 8 to 15; page 3
                    // goes to the branch below and shows items 16 to 19.
                    CurrentGoods = new SortableObservableCollection<OrderGoodDTOViewModel>(Goods.Take(intGoodsPageIndex * goodPageCount).Skip((intGoodsPageIndex - 1) * goodPageCount));
                }
                else if (intGoodsPageIndex == totalPages && intGoodsPageIndex != 1)
                {
                    GoodNextButton = false;
                    GoodPreButton = true;
                    CurrentGoods = new SortableObservableCollection<OrderGoodDTOViewModel>(Goods.Skip((totalPages - 1) * goodPageCount));
                }
            }

            GoodPageText = string.Format("{0}/{1}", intGoodsPageIndex, totalPages);
        }

        /// <summary>
        /// Called from outside this class with the chosen row. The as cast keeps the order view
        /// model itself as the selection that Submit and Delete use.
        /// </summary>
        public void SetGoods(Object obj)
        {
            selectInfo = obj as RespondGdInfoDTOViewModel;
            GetGoods(selectInfo.Id);
          
        }

        private void GetGoods(int intId)
        {
            // The order is looked up by Id in the current page only; First throws when no item
            // matches.
            var vm = CurrentOrder.First(X => X.Id == intId);
            if (vm != null)
            {
                // Goods refers to the order's own Order collection, so the goods pager reads that
                // order's list directly.
                Goods = vm.Order;
                // Goods paging restarts at page one for each newly chosen order.
                GoodGoToPage(1);
            }
        }
    }
}
