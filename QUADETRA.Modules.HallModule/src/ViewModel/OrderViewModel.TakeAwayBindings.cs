/*
 * Holds the bindable state and commands for taking an order, and keeps the ordered lines in step
 * with the menu tiles, a second display and the order total. Replacing CurrentGoods calls
 * CalOrderAmount and UpdateSecondScreenOrder. That update refocuses the search box, recounts the
 * menu tiles and, when more than one monitor is attached, publishes the list. RefreshHistory loads
 * an order's saved lines from the server and rebuilds any set-menu choices from each set's
 * component details. It then rebuilds CurrentGoods, optionally appending lines not yet saved. Most
 * other properties store their value and raise a change notification by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;
using System.Windows.Threading;
using WpfClient.Modules.CommonWindow.View;
using WpfClient.Modules.CommonWindow.ViewModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.View;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;
using Microsoft.Practices.Prism.Events;
using LorveZo.DataTransportObject.Hall;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.CommonWindow;
using DtoMapDtoModel;
using System.Windows.Forms;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.UrlPath;
using Microsoft.Practices.ServiceLocation;


namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        #region 外卖服务相关

        public ICommand LinkToSiteCommand { get; set; }
        public ICommand CloseSiteCommand { get; set; }
        public ICommand TakeAwayKitchenCommand { get; set; }
        public ICommand TakeAwayNoKitchenCommand { get; set; }
        public ICommand WindFoodCommand { get; set; }
        public ICommand OrderKitchenAgainCommand { get; set; }
        public ICommand EditAddressCommand { get; set; }
        public ICommand DeleteAddressCommand { get; set; }
        #endregion

        /// <summary>
        /// Unlike most setters in this part, this one goes through SetProperty instead of assigning
        /// the field and raising the event itself.
        /// </summary>
        public bool IsSetFocusText
        {
            get { return _isSetFocusText; }
            set { SetProperty(ref _isSetFocusText, value, "IsSetFocusText"); }
        }

        #region 登录

        public UserLoginViewModel UserLoginViewModel
        {
            get { return _userLoginViewModel; }
            set
            {
                SetProperty(ref _userLoginViewModel, value, "UserLoginViewModel");
            }
        }

        #endregion

        #region 外卖服务相关

        public RequestSaveTakeAwayInfoDTOViewModel RequestSaveTakeAwayInfoDTOViewModel
        {
            get { return _requestSaveTakeAwayInfoDTOViewModel; }
            set
            {
                _requestSaveTakeAwayInfoDTOViewModel = value;
                RaisePropertyChangedEvent("RequestSaveTakeAwayInfoDTOViewModel");
            }
        }
        #endregion
        #region 预定时间

        /// <summary>
        /// The date and time of a scheduled order are held as two separate strings, OnTimeDate and
        /// OnTimeTime, and nothing here parses or validates them.
        /// </summary>
        public string OnTimeDate
        {
            get { return _onTimeDate; }
            set
            {
                _onTimeDate = value;
                RaisePropertyChangedEvent("OnTimeDate");
            }
        }

        public string NewAddress
        {
            get { return _newAddress; }
            set { _newAddress = value; RaisePropertyChangedEvent("NewAddress"); }
        }

        public string NewContactName
        {
            get { return _newContactName; }
            set { _newContactName = value; RaisePropertyChangedEvent("NewContactName"); }
        }

        public string OnTimeTime
        {
            get { return _onTimeTime; }
            set
            {
                _onTimeTime = value;
                RaisePropertyChangedEvent("OnTimeTime");
            }
        }

        #endregion
        #region 前台点的菜

        /// <summary>
        /// Only replacing the whole collection runs this setter; calling Add on the existing
        /// collection does not, so code that appends lines must call CalOrderAmount itself, as
        /// RefreshHistory does.
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods
        {
            get { return _goods; }
            set
            {
                _goods = value;
                RaisePropertyChangedEvent("CurrentGoods");
                CalOrderAmount();
                UpdateSecondScreenOrder();
            }
        }

        /// <summary>
        /// Sums Number over every order line of the same good, so a good on two lines with 2 and 3
        /// shows 5 on its tile. The default goodId of 0 recounts every tile on the current page,
        /// while a positive id recounts only that tile. Nothing happens when the page has no goods,
        /// and a Number that is not an integer makes int.Parse throw.
        /// </summary>
        private void UpdateGoodsNum(int goodId = 0)
        {
            if (CurrentPageGoods == null || !CurrentPageGoods.Any())
                return;
            if (goodId > 0)
            {
                var g = from x in CurrentGoods
                        group x by x.GoodId
                            into @group
                            select new { GoodId = @group.Key, Number = @group.Sum(s => int.Parse(s.Number)) };
                // GoodId is a string, so the lookup matches on the decimal text of goodId.
                var target = g.FirstOrDefault(p => p.GoodId == goodId.ToString());
                var currentGoodsModel = CurrentPageGoods.FirstOrDefault(p => p.Id == goodId);
                if (currentGoodsModel != null)
                {
                    // A good with no line in the order resets its tile count to 0.
                    currentGoodsModel.GoodsNum = target != null ? target.Number : 0;
                }
            }
            else
            {
                // ToList runs the grouping once, so the tile loop below does not regroup the order
                // for every tile.
                var g = (from x in CurrentGoods
                         group x by x.GoodId
                             into @group
                             select new { GoodId = @group.Key, Number = @group.Sum(s => int.Parse(s.Number)) }).ToList();
                foreach (var item in CurrentPageGoods)
                {
                    // Convert.ToInt32 turns the string GoodId into a number for comparison with
                    // the tile's integer Id; a null GoodId becomes 0.
                    var i = g.FirstOrDefault(s => Convert.ToInt32(s.GoodId) == item.Id);
                    item.GoodsNum = i != null ? i.Number : 0;
                }
            }
        }

        /// <summary>
        /// The focus change is queued with BeginInvoke, so it runs later on the UI thread after the
        /// current work finishes. The tile counts are updated straight away, whatever the monitor
        /// count.
        /// </summary>
        private void UpdateSecondScreenOrder(int goodId=0)
        {
	        this.Dispatcher.BeginInvoke(new Action(() =>
	        {
				if (OrderView != null)
	        	{
					OrderView.SetSearchBoxFocus();
	        	}
	        }));

            UpdateGoodsNum(goodId);
            // Screen comes from Windows Forms; with a single monitor the method stops here and
            // publishes nothing.
            if (Screen.AllScreens.Length < 2) return;
            var mess = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            // "FlushGoodsOrderList" is the message name subscribers match on, and the payload is
            // the CurrentGoods collection itself.
            var data = new WpfClientMessageEventArg("FlushGoodsOrderList");
            data.MessageData.data = CurrentGoods;
            mess.Publish(data);
        }

		#endregion

		#region 菜单

		public RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel
        {
            get { return _respondGetHistoryGoodDTOViewModel; }
            set
            {
                _respondGetHistoryGoodDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetHistoryGoodDTOViewModel");
            }
        }

        public ICommand LessNumberCommand { get; set; }
        public ICommand AddNumberCommand { get; set; }

        //上一页命令
        public ICommand PreviousPageCommand { get; set; }

        //翻页命令（下一页）
        public ICommand PageChangedCommand { get; set; }
        #endregion

        /// <summary>
        /// Icon sizes are applied before the change is raised, so the bound view first renders the
        /// foods at the configured size.
        /// </summary>
        public RespondGetFoodListDTOViewModel RespondGetFoodListDTOViewModel
        {
            get { return _respondGetFoodListDTOViewModel; }
            set
            {
                _respondGetFoodListDTOViewModel = value;
                SetIconSize(value);
                RaisePropertyChangedEvent("RespondGetFoodListDTOViewModel");
            }
        }

        /// <summary>
        /// Copies the configured icon height, width and font size onto each food's CGood; a null
        /// response or a null food list is skipped.
        /// </summary>
        private void SetIconSize(RespondGetFoodListDTOViewModel value)
        {
            if (value == null || value.FoodList == null) return;
            foreach (var dtoViewModel in value.FoodList)
            {
                dtoViewModel.CGood.IconHeight = ConfigManager.Instance.Config.GoodsSize.IconHeight;
                dtoViewModel.CGood.IconWidth = ConfigManager.Instance.Config.GoodsSize.IconWidth;
                dtoViewModel.CGood.IconFontSize = ConfigManager.Instance.Config.GoodsSize.IconFontSize;
            }
        }
        #region 我的订单

        public RespondGetOrderInfoDTOViewModel RespondGetOrderInfoDTOViewmodel
        {
            get { return _respondGetOrderInfoDTOViewmodel; }
            set
            {
                _respondGetOrderInfoDTOViewmodel = value;
                RaisePropertyChangedEvent("RespondGetOrderInfoDTOViewmodel");
            }
        }
        #endregion

        public string CurrentKeyWord
        {
            get { return _currentKeyWord; }
            set
            {
                _currentKeyWord = value;
                RaisePropertyChangedEvent("CurrentKeyWord");
            }
        }

        public SeatDTOViewModel SeatDTOViewModel
        {
            get { return _seatDTOViewModel; }
            set
            {
                _seatDTOViewModel = value;
                RaisePropertyChangedEvent("SeatDTOViewModel");
            }
        }

        public ICommand ShowFoodGiveOrCancelCommand { get; set; }

        public ICommand FoodClickCommand { get; set; }

        /// <summary>
        /// 计算外卖
        /// </summary>
        public ICommand TakeAwayOrderAndCheckOutCommand { get; set; }

        public ICommand KindChangedCommand { get; set; }
        public ICommand HotkeyCommand { get; private set; }


        public string DeskName
        {
            get { return _deskName; }
            set
            {
                _deskName = value;
                RaisePropertyChangedEvent("DeskName");
            }
        }

        /// <summary>
        /// A null or empty category list also empties the current page of goods. The clear is
        /// queued on the Dispatcher so the bound collection changes on the UI thread.
        /// </summary>
        public List<GoodsCategoryModel> GoodsCategories
        {
            get { return _goodsCategories; }
            set
            {
                _goodsCategories = value;
                if (value == null || !value.Any())
                {
                    if (CurrentPageGoods != null)
                        this.Dispatcher.BeginInvoke(new Action(() => CurrentPageGoods.Clear()));
                }
                RaisePropertyChangedEvent("GoodsCategories");
            }
        }

        public string SeatId
        {
            get { return _seatid; }
            set
            {
                _seatid = value;
                RaisePropertyChangedEvent("SeatId");
            }
        }

        public bool IsShowMoreOrderButtons
        {
            get { return _isShowMoreButtons; }
            set { _isShowMoreButtons = value; RaisePropertyChangedEvent("IsShowMoreOrderButtons"); }
        }

        public bool IsShowMoreCheckOutButtons
        {
            get { return _isShowMoreButtons2; }
            set { _isShowMoreButtons2 = value; RaisePropertyChangedEvent("IsShowMoreCheckOutButtons"); }
        }
        #region 菜品种类

        public ObservableCollection<FoodCGoodsKindDTOViewModel> CGoodsKindList
        {
            get { return _cgoodskindlist; }
            set
            {
                _cgoodskindlist = value;
                RaisePropertyChangedEvent("CGoodsKindList");
            }
        }
        #endregion


        public RequestTakeAwayInfoDTOViewModel RequestTakeAwayInfoDTOViewModel
        {
            get { return _requestTakeAwayInfoDTOViewModel; }
            set
            {
                _requestTakeAwayInfoDTOViewModel = value;
                RaisePropertyChangedEvent("RequestTakeAwayInfoDTOViewModel");
            }
        }

        public Visibility LdbMemberVisible
        {
            get { return _ldbMemberVisible; }
            set
            {
                _ldbMemberVisible = value;
                RaisePropertyChangedEvent("LdbMemberVisible");
            }
        }

        public Visibility OrderInfoBtnVisible
        {
            get { return _orderInfoBtnVisible; }
            set
            {
                _orderInfoBtnVisible = value;
                RaisePropertyChangedEvent("OrderInfoBtnVisible");
            }
        }

        /// <summary>
        /// Keeps the dim overlay in step with this view: Collapsed hides the overlay, while Visible
        /// or Hidden shows it.
        /// </summary>
        public Visibility DishesViewVisible
        {
            get { return _dishesViewVisible; }
            set
            {
                _dishesViewVisible = value;
                RaisePropertyChangedEvent("DishesViewVisible");
                if (_dishesViewVisible == Visibility.Collapsed)
                {
                    BlackOpacityVisible = Visibility.Collapsed;
                }
                else
                {
                    BlackOpacityVisible = Visibility.Visible;
                }
            }
        }

        #region 时间

        public string CurrentTime
        {
            get { return _currentTime; }
            set { _currentTime = value; RaisePropertyChangedEvent("CurrentTime"); }
        }

        public string CurrentTime2
        {
            get { return _currentTime2; }
            set { _currentTime2 = value; RaisePropertyChangedEvent("CurrentTime2"); }
        }

        public Visibility BlackOpacityVisible
        {
            get { return _blackOpacityVisible; }
            set
            {
                _blackOpacityVisible = value;
                RaisePropertyChangedEvent("BlackOpacityVisible");
            }
        }

        public Visibility AddAddressVisible
        {
            get { return _addAddressVisible; }
            set { _addAddressVisible = value; RaisePropertyChangedEvent("AddAddressVisible"); }
        }

        public MemberInfoModel MemberInfoModel
        {
            get { return _memberInfoModel; }
            set { _memberInfoModel = value; RaisePropertyChangedEvent("MemberInfoModel"); }
        }

        public bool EnableAddAddress
        {
            get { return _enableAddAddress; }
            set { _enableAddAddress = value; RaisePropertyChangedEvent("EnableAddAddress"); }
        }

        #endregion


        /// <summary>
        /// Unparsable text leaves newv at 0 and a negative value is clamped, so both give "0.00".
        /// Otherwise N2 gives two decimals with group separators, for example "1234.5" becoming
        /// "1,234.50" under a culture that uses commas. The formatted text is then passed to
        /// CustomerShow.
        /// </summary>
        public string TakeAwayTotalPrice
        {
            get { return _totalprice; }
            set
            {
                double newv;
                double.TryParse(value, out newv);
                if (newv < 0.0) _totalprice = "0.00"; else _totalprice = newv.ToString("N2");
                RaisePropertyChangedEvent("TakeAwayTotalPrice");
                CustomerShow(_totalprice, 2);
            }
        }

        public ICommand SearchFoodsCommand { get; set; }

        public ICommand ShowMainSeatsCommand { get; set; }

        /// <summary>
        /// Does nothing while _orderId is "0". Otherwise it requests the order's saved lines and
        /// fills in set-menu details and JoinStore for each one. It then renumbers the lines and
        /// replaces CurrentGoods; when isLuoDan is true, lines not yet saved are dropped.
        /// </summary>
        private void RefreshHistory(bool isLuoDan)
        {
            if (_orderId == "0") return;
            var res = new RespondGetHistoryGoodDTO();
            var req = new RequestGetTakeAwayHistoryGoodDTO() { OrderId = _orderId };

            bool success;
            string message;
            // The response view model is assigned before success is checked, so on failure this
            // property already holds whatever Excute returned when the message is shown.
            RespondGetHistoryGoodDTOViewModel = ExcuteExtenssion.Excute<RequestGetTakeAwayHistoryGoodDTO, RespondGetHistoryGoodDTO, RespondGetHistoryGoodDTOViewModel>(req, req, res, UrlPathInfo.Instance.ScreenTakeawayGetHistoryGood, out success, out message);

            if (!success)
            {
                HttpBaseHelper.Instance.ShowMessage(message, "提示");
                return;
            }
            // A line with choices fetches its set definition by goods_id. foodSet is read right
            // after the call, and if the callback has not set it, the plain branch further down
            // lists the choices without set data.
            RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(x =>
            {
                if (x.Chooses != null && x.Chooses.Count > 0)
                {
                    var param = string.Format("goods_id={0}", x.GoodId);
                    ChooseableFoodSet foodSet = null;
                    HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, param, t =>
                                                                                                                    {
                                                                                                                        foodSet = t.ToFoodSet();
                                                                                                                    });

                    // The detail collection is created only when missing; the entries built below
                    // are appended to whatever it already holds.
                    if (x.ChooseGoodsDetail == null)
                    {
                        x.ChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                    }

                    if (foodSet != null)
                    {
                        ////套菜的forEach....

                        SetChooserService.FillRemarks(foodSet, x.Mark);
                        // Only choices in groups that are not fixed can be matched, so the groups'
                        // children are flattened into one list.
                        var children = foodSet.Children.Where(p => !p.IsFixed).SelectMany(p => p.Children).ToList();
                        foreach (var choose in x.Chooses)
                        {
                            // Count must be an integer string or int.Parse throws. A matched child
                            // multiplies it by its SetCount, so a count of 2 with a SetCount of 3
                            // shows 6 while InitCount keeps 2. With no match, or a SetCount of 0
                            // or less, the count is shown unchanged.
                            var count = int.Parse(choose.CountInfo.Count);
                            var child = children.Find(b => b.Id == choose.DetailInfo.Id);
                            int num = 1;
                            if (child != null)
                            {
                                num = child.SetCount;
                                child.Count = count;
                                // In a group that allows only one choice, the matched child is
                                // also marked checked.
                                if (child.Parent.AvaliableCount == 1)
                                {
                                    child.IsChecked = true;
                                }
                            }
                            x.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel()
                            {
                                Name = choose.DetailInfo.Name,
                                Count = (num > 0 ? count * num : count),
                                Unit = choose.DetailInfo.Unit,
                                InitCount = count
                            });
                        }

                        x.ViewTag.FoodSet = foodSet;
                        // The set keeps the chooser state, and SetCount is parsed from the line's
                        // Number, which also has to be an integer string.
                        x.ViewTag.SetCount = int.Parse(x.Number);
                    }
                    else
                    {
                        foreach (var choose in x.Chooses)
                        {
                            var count = int.Parse(choose.CountInfo.Count);
                            x.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel()
                            {
                                Name = choose.DetailInfo.Name,
                                Count = count,
                                Unit = choose.DetailInfo.Unit,
                                InitCount = count
                            });
                        }
                    }
                }
                // JoinStore is copied from the full menu by numeric id; a GoodId that does not
                // parse becomes 0 and normally matches nothing.
                if (_totalFoodList != null)
                {
                    int gId = 0;
                    int.TryParse(x.GoodId, out gId);
                    GoodsModel orDefault = _totalFoodList.FirstOrDefault(p => p.Id == gId);
                    if (orDefault != null)
                    {
                        x.JoinStore = orDefault.JoinStore;
                    }
                }
            });
            // Saved lines are numbered from 0 and unsaved lines continue after them; with 3 saved
            // and 2 unsaved the indexes are 0, 1, 2, then 3, 4.
            SortIndex = 0;
            if (CurrentGoods != null)
            {
                // Unsaved lines have to be captured before CurrentGoods is replaced below, because
                // the new collection holds only the server's lines.
                var notHistoryList = CurrentGoods.ToList().FindAll(x => x.IsNotHistory);

                RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(x =>
                {
                    x.ViewTag.Index = SortIndex++;
                    // The server marks given and repriced lines through Icon, and those values
                    // become the IsGive and AlterPrice flags.
                    x.IsGive = x.Icon == "give";
                    x.AlterPrice = x.Icon == "change";
                });
                // This assignment runs the CurrentGoods setter, so the total and the second
                // display are first updated with the saved lines only.
                CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(RespondGetHistoryGoodDTOViewModel.Goods);
                // Appended lines do not go through the setter, which is why CalOrderAmount runs
                // again at the end.
                if (!isLuoDan)
                {
                    notHistoryList.ToList().ForEach(x =>
                    {
                        x.ViewTag.Index = SortIndex++;
                        CurrentGoods.Add(x);
                    });
                }
            }

            // The final recalculation counts the appended unsaved lines, and it also runs when
            // CurrentGoods was null and no rebuild took place.
            CalOrderAmount();
        }

        /// <summary>
        /// Only a non-null good whose Goods_type is "is_weight" is passed to
        /// ShowFoodAddOprationCommand; any other good is ignored.
        /// </summary>
        private void OpenWeightDialog(HistoryGoodDTOViewModel good)
        {
            if (good != null && good.Goods_type == "is_weight")
            {
                ShowFoodAddOprationCommand.Execute(good);
            }
        }

    }
}
