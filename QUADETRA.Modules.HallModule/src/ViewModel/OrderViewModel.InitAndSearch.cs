/*
 * Prepares the takeaway order screen and handles food and member searches for it. AsyncGetInitData
 * starts a background job that resets the order fields, caches foods and loads the takeaway info
 * for _orderId. It then starts a second job that polls until goods categories exist and loads the
 * first category's food list. It refreshes order history and queues a member lookup by contact
 * phone that fills the address fields. InitVisible resets the layout flags, and
 * InitEventAggregator2 wires aggregator messages to the food search or to a caption in EatingName.
 * AddFoodBySearchResult turns a keyword such as "name*3" into adding one matching food with a
 * quantity.
 */
namespace WpfClient.Modules.HallModule.ViewModel
{
    #region using

    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using DtoMapDtoModel;
    using Newtonsoft.Json.Linq;
    using LorveZo.DataTransportObject.Hall;
    using LorveZo.DataTransportObject.Hall.Order;
    using LorveZo.DataTransportObject.Hall.TakeAway;
    using LorveZo.DataTransportObject.UrlPath;
    using LorveZo.SqlServiceHelper.Model;
    using LorveZo.SqlServiceHelper.Services;
    using LorveZo.Tool.DataTool;
    using LorveZo.Tool.JsonConvertTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.WpfClient.Transport.ClientService;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using LorveZo.Tool.MefTool;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using LorveZo.SqlServiceHelper;
    using LorveZo.DataTransportObject;
    #endregion

    /// <summary>
    ///     Provides edit functionality for OrderViewModel
    /// </summary>
    public partial class OrderViewModel : ScViewModelBase
    {
        /// <summary>
        ///     The search member.
        /// </summary>
        public void SearchMember()
        {
            // The lookup is queued on the UI dispatcher, so SearchMember returns at once, and the
            // synchronous HTTP call and all property updates run later on the UI thread, even when
            // called from the background job in InitTakeAwayData.
            Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new Action(
                    () =>
                        {
                            // With no takeaway info or no phone there is nothing to look up, and
                            // the current member and address fields are left unchanged.
                            if (RequestSaveTakeAwayInfoDTOViewModel == null)
                            {
                                return;
                            }

                            if (string.IsNullOrEmpty(RequestSaveTakeAwayInfoDTOViewModel.ContactPhone))
                            {
                                return;
                            }

                            // Builds the query string from the phone; a phone of 12345 gives
                            // "sid=12345".
                            var param = string.Format(
                                "{0}={1}",
                                "sid",
                                RequestSaveTakeAwayInfoDTOViewModel.ContactPhone);

                            var searchMemberUrl = string.Format(
                                    "{0}{1}",
                                    UrlPathInfo.Instance.UrlBasePath,
                                    "ScreenMember/searchBySid");

                            JObject jObject = HttpBaseHelper.Instance.GetRequestJObjectSync(
                                    searchMemberUrl,
                                    param,
                                    0);
                            string strError;

                            MemberInfoModel memberInfoModel;

                            // Converts the server reply into a MemberInfoModel; the error text is
                            // not shown here, because a failed lookup is treated the same as an
                            // unknown member.
                            var isSucess = SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(
                                jObject,
                                out memberInfoModel,
                                out strError);

                            // When no member is found, the previous member's address and contact
                            // name are cleared so they do not stick to a new phone, and the user
                            // types the address by hand.
                            if (!isSucess || memberInfoModel == null)
                            {
                                // 清空值
                                MemberInfoModel = null;
                                RequestSaveTakeAwayInfoDTOViewModel.Address = string.Empty;
                                RequestSaveTakeAwayInfoDTOViewModel.ContactName = string.Empty;

                                // 控制可以允许输入地址
                                AddressListVisibility = Visibility.Collapsed;
                                AddressTextboxVisibility = Visibility.Visible;
                            }
                            else
                            {
                                // 控制显示地址列表
                                AddressListVisibility = Visibility.Visible;
                                AddressTextboxVisibility = Visibility.Collapsed;

                                // 找到默认地址
                                var defaultAddress = memberInfoModel.AddressItem.FirstOrDefault(s => s.IsDefault);

                                if (defaultAddress != null)
                                {
                                    RequestSaveTakeAwayInfoDTOViewModel.Address = defaultAddress.ToString();
                                    RequestSaveTakeAwayInfoDTOViewModel.ContactName = defaultAddress.Name;
                                }

                                MemberInfoModel = memberInfoModel;

                                // Adding an address is allowed while the member has at most two;
                                // for example, 2 addresses gives true and 3 gives false.
                                EnableAddAddress = memberInfoModel.AddressItem.Count <= 2;
                            }
                        }));
        }

        /// <summary>
        /// 绑定消息事件
        /// </summary>
        private void InitEventAggregator2()
        {
            // Only this message reaches the search; its text is handed to SearchFoodsCommand
            // exactly as in SearchFood.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "OrderSearchTextChanged",
            a => this.SearchFoodsCommand.Execute(a.MessageData.Text),
            true);

            // Each of the following messages only sets EatingName to a fixed caption; two of them
            // set the same caption.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowWindFoodViewWindow",
            a => EatingName = "催菜",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowSelectedKindWindow",
            a => EatingName = "选择规格",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowChangeOrderGoodsAgainWindow",
            a => EatingName = "外卖 重打厨单",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowFoodGiveOrCancelWindow",
            a => EatingName = "外卖 赠菜/退菜",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowOprationAddFoodWindow",
            a => EatingName = "外卖 菜品修改",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowOprationHistoryFoodWindow",
            a => EatingName = "外卖 菜品修改",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowOrderInfoWindow",
            a => EatingName = "外卖 订单资料",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowCheckFoodBackWindow",
            a => EatingName = "外卖 查看退菜列表",
            true);

            _eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
            "ShowFoodDishesWindow",
            a => EatingName = "外卖 起菜",
            true);
        }

        /// <summary>
        /// Gets or sets the eating name.
        /// </summary>
        public string EatingName
        {
            get
            {
                return _eatingName;
            }

            // The setter raises the change notification on every assignment, even when the value
            // is the same.
            set
            {
                _eatingName = value;
                RaisePropertyChangedEvent("EatingName");
            }
        }

        /// <summary>
        ///     The init visible.
        /// </summary>
        private void InitVisible()
        {
            // Returns the screen to its default layout: no tip, a free-text address box, collapsed
            // extra buttons and no dark overlay.
            OperTipText = "";

            AddressListVisibility = Visibility.Collapsed;
            AddressTextboxVisibility = CheckOutInfoVisible = Visibility.Visible;

            IsShowMoreCheckOutButtons = IsShowMoreOrderButtons = false;

            BlackOpacityVisible = Visibility.Collapsed;

            // 检查是否从订单列表过来
            if (_isFromLdb)
            {
                LdbMemberVisible = Visibility.Visible;
                OrderInfoBtnVisible = Visibility.Collapsed;
                _isFromLdb = false;
            }
            else
            {
                LdbMemberVisible = Visibility.Collapsed;
                OrderInfoBtnVisible = Visibility.Visible;
            }
        }

        /// <summary>
        ///     Asynchronously loads the initial data.
        /// </summary>
        private void AsyncGetInitData()
        {
            // Observable.ToAsync wraps the steps, and Invoke starts them off the calling thread
            // without waiting. The result is not observed, so an exception inside is not reported
            // here. The steps run in order, so the takeaway data loads only after the fields are
            // reset and the foods are cached.
            var workD1 = Observable.ToAsync(() =>
            {
                // 清空选中的餐桌
                SeatDTOViewModel = null;

                InitData();

                CacheAllFoods();

                InitTakeAwayData();
            });

            workD1.Invoke();
        }

        /// <summary>
        /// 初始化项目
        /// </summary>
        private void InitData()
        {
            // Resets per-order state: commands are marked completed, totals go back to the string
            // "0", the keyword is emptied and fresh goods and request objects replace the old
            // ones.
            _isCommandCompleted = true;

            DishesViewVisible = Visibility.Collapsed;

            TakeAwayTotalPrice = TakeAwayTotalCount = "0";

            CurrentKeyWord = "";

            CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();

            RequestTakeAwayInfoDTOViewModel = new RequestTakeAwayInfoDTOViewModel();
        }

        /// <summary>
        /// 初始化外卖数据
        /// </summary>
        private void InitTakeAwayData()
        {
            // Requests the takeaway order for _orderId; Excute maps the reply DTO to a view model
            // and reports success and the error through the out parameters.
            var postParam = new RequestTakeAwayOrderDTO()
                {
                    OrderId = _orderId
                };

            RespondTakeAwayGetOrderInfoDTO respondDto = new RespondTakeAwayGetOrderInfoDTO();

            bool isSucess;
            string strError;

            var respondModel =
                ExcuteExtenssion.Excute
                            <RequestTakeAwayOrderDTO, RespondTakeAwayGetOrderInfoDTO, RespondTakeAwayGetOrderInfoDTOViewModel>(
                                postParam,
                                postParam,
                                respondDto,
                                UrlPathInfo.Instance.ScreenTakeawayInit,
                                out isSucess,
                                out strError);

            // On failure only a message is shown; categories, history and the member lookup are
            // skipped, so the screen keeps its reset state.
            if (!isSucess || respondModel == null)
            {
                HttpBaseHelper.Instance.ShowMessage(strError, "提示");
            }
            else
            {
                // 更新外卖员基本信息
                if (respondModel.TakeAwayInfo != null && !string.IsNullOrEmpty(respondModel.TakeAwayInfo.ContactPhone))
                {
                    var takeAwayMan = respondModel.TakeAwayInfo;

                    RequestSaveTakeAwayInfoDTOViewModel = new RequestSaveTakeAwayInfoDTOViewModel
                        {
                            Address = takeAwayMan != null ? takeAwayMan.Address : "",
                            ContactName = takeAwayMan != null ? takeAwayMan.ContactName : "",
                            ContactPhone = takeAwayMan != null ? takeAwayMan.ContactPhone : "",
                            Mark = takeAwayMan != null ? takeAwayMan.Mark : "",
                            OnTime = takeAwayMan != null ? takeAwayMan.Ontime : "",
                            OrderId = takeAwayMan != null ? takeAwayMan.OrderId : ""
                        };
                }

                // 获取菜谱分类
                var workD2 = Observable.ToAsync(() =>
                    {
                        // Polls every 2 seconds until at least one category exists; there is no
                        // other exit, so this job waits until the goods data is available.
                        while (true)
                        {
                            GoodsCategories = GoodsDataService.GetGoodsCategory();

                            if (GoodsCategories.Any())
                            {
                                break;
                            }

                            Thread.Sleep(2000);
                        }

                        // The first category becomes both the checked category and the current
                        // one, and its first page is loaded with an empty keyword.
                        GoodsCategories[0].IsChecked = true;

                        _currentCategoryId = GoodsCategories[0].Id;

                        var requestGetFoodListDTO = new RequestGetFoodListDTO
                                                        {
                                                            CategoryId = _currentCategoryId.ToString(),
                                                            Keyword = "",
                                                            Page = "1"
                                                        };

                        ChangeKind(requestGetFoodListDTO);
                    });

                // workD2 runs separately, so history refresh and the member lookup below may
                // finish before the categories and food list are loaded.
                workD2.Invoke();

                // History is refreshed only when _orderId is not the string "0".
                if (_orderId != "0")
                {
                    RefreshHistory(false);
                }

                SearchMember();
            }
        }

        /// <summary>
        /// 根据搜索结果菜单，搜索菜单，并且执行点击菜的事件
        /// </summary>
        /// <param name="keyWord">The key word.</param>
        public void AddFoodBySearchResult(string keyWord)
        {
            // Without loaded categories no search is possible, so the keyword is cleared and
            // nothing is added.
            if (GoodsCategories == null || !GoodsCategories.Any())
            {
                CurrentKeyWord = "";
                return;
            }

            // CurrentPageGoods is read right after the command, and its result decides whether a
            // food is added.
            SearchFoodsCommand.Execute(keyWord);

            // A food is added only when exactly one match remains and it is not disabled;
            // otherwise the keyword is simply cleared.
            if (CurrentPageGoods == null || CurrentPageGoods.Count != 1 || CurrentPageGoods[0].HasDisabled)
            {
                CurrentKeyWord = "";
            }
            else
            {
                // The quantity follows a single '*'. "abc*3" adds 3 and "abc*-2" adds 1. "abc*0"
                // passes 0 and "abc*x" adds nothing. "abc*" and "a*b*2" fall to the else branch
                // and add 1.
                if (keyWord.Split('*').Length == 2 && !string.IsNullOrEmpty(keyWord.Split('*')[1]))
                {
                    int iCount;

                    if (int.TryParse(keyWord.Split('*')[1], out iCount))
                    {
                        if (iCount < 0)
                        {
                            iCount = 1;
                        }
                        FoodClickAction(CurrentPageGoods[0], iCount);
                    }
                }
                else
                {
                    FoodClickAction(CurrentPageGoods[0], 1);
                }

                // The keyword is cleared on every path, so the next entry starts empty.
                CurrentKeyWord = "";
            }
        }

        /// <summary>
        /// 搜索菜品
        /// </summary>
        /// <param name="strText">The key word.</param>
        public void SearchFood(string strText)
        {
            // Runs the same command as the search message, without the add-by-result step.
            SearchFoodsCommand.Execute(strText);
        }
    }
}
