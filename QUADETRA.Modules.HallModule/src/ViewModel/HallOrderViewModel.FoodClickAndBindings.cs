/*
 * Handles food clicks in the hall ordering view and keeps the displayed order list, its amount and
 * the page counts in step. A click either raises the quantity of an existing unsent line or
 * appends a new line with a fresh Sn and the next Index, then sorts the list by Index, newest
 * first. LoadHistoryOrderInfo fetches the saved goods of the seat's order and rebuilds each set
 * menu's chosen items. If CurrentGoods exists, it renumbers the lines from zero and replaces
 * CurrentGoods, re-adding unsent local lines unless isLuoDan is set. _sortIndex is the ordering
 * counter shared by every method that adds lines, and assigning CurrentGoods recalculates the
 * amount and refreshes the second screen.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.OrderManagementModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.CommonWindow.ViewModel;
using DtoMapDtoModel;
using SetChooserService = WpfClient.Modules.HallModule.DataService.SetChooserService;
using FoodSetConveter = WpfClient.Modules.HallModule.ViewModel.SetChooser.Model.FoodSetConveter;
using ChooseableFoodSetDto = LorveZo.DataTransportObject.GoodsModel.ChooseableFoodSetDto;
using System.Windows.Forms;
using Microsoft.Practices.ServiceLocation;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Hall.Order;

namespace WpfClient.Modules.HallModule.ViewModel {
    /// <summary>
    /// 点菜查询界面
    /// </summary>
    public partial class HallOrderViewModel : ScViewModelBase {
        #region 点击菜品的逻辑
        /// <summary>
        /// 普通点击事件
        /// </summary>
        private void NormalFoodClickAction(GoodsModel goodsModel, int addNumber) {
            // Only the first line with this good id is considered, even when several lines of the
            // same good exist in the order.
            HistoryGoodDTOViewModel goodInOrder = CurrentGoods.FirstOrDefault(x => Convert.ToInt32(x.GoodId) == goodsModel.Id);
            HistoryGoodDTOViewModel resultGood = null;
            // Defaults to an empty collection so a new line never carries a null
            // ChooseGoodsDetail; it is filled only for goods that have components.
            var chooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            if (goodsModel.HasComponent) {
                chooseGoodsDetail = SetChooserService.GetComponentGoods(goodsModel.Id);
            }
            // 已存在且数量叠加
            if (goodInOrder != null && goodsModel.Goods_type == "normal") {
                // Quantities are merged only into a line that is unsent, not given away and has no
                // remark. Example: Number "2" and addNumber 1 gives "3". Sent, gifted or annotated
                // lines keep their quantity, and a separate line is added instead. On a merge
                // resultGood stays null, so no weight dialog opens.
                if (goodInOrder.IsNotHistory && !goodInOrder.IsGive && string.IsNullOrEmpty(goodInOrder.Mark)) {
                    goodInOrder.Number = (Convert.ToInt32(goodInOrder.Number) + addNumber).ToString();
                } else {
                    // A separate line for the same good, with both Number and CurrentNumber set to
                    // addNumber.
                    resultGood = new HistoryGoodDTOViewModel() {
                        Action = "ADD",
                        AlterPrice = false,
                        ChooseGoodsDetail = chooseGoodsDetail,
                        CurrentNumber = addNumber.ToString(),
                        GoodId = goodsModel.Id.ToString(),
                        Goods_type = goodsModel.Goods_type,
                        GoodSn = goodsModel.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        Index = _sortIndex++,
                        IsGive = false,
                        IsNotHistory = true,
                        JoinStore = goodsModel.JoinStore,
                        KindId = _defaultKindId,
                        Mark = _defaultMark,
                        Name = goodsModel.Name,
                        Number = addNumber.ToString(),
                        Price = goodsModel.SellPrice,
                        Sn = System.Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = goodsModel.Unit,
                        Weight = "0",
                    };
                    CurrentGoods.Add(resultGood);
                    // Descending Index puts the newest line at the top of the list.
                    CurrentGoods.Sort(c => c.Index, ListSortDirection.Descending);
                }
            }
            // 不存在就添加
            else {
                // Reached when the good is not in the order yet, or when its type is not "normal",
                // so each click on such a good gets its own line. CurrentNumber is "1" whatever
                // addNumber is, and weighed goods start at Number "1" before the weight dialog
                // adjusts them.
                resultGood = new HistoryGoodDTOViewModel() {
                    Action = "ADD",
                    AlterPrice = false,
                    ChooseGoodsDetail = chooseGoodsDetail,
                    CurrentNumber = "1",
                    GoodId = goodsModel.Id.ToString(),
                    Goods_type = goodsModel.Goods_type,
                    GoodSn = goodsModel.GoodSn,
                    Icon = "none",
                    Id = _defaultOrderId,
                    Index = _sortIndex++,
                    IsGive = false,
                    IsNotHistory = true,
                    JoinStore = goodsModel.JoinStore,
                    KindId = _defaultKindId,
                    Mark = _defaultMark,
                    Name = goodsModel.Name,
                    Number = goodsModel.Goods_type == "is_weight" ? "1" : addNumber.ToString(),
                    Price = goodsModel.SellPrice,
                    Sn = System.Guid.NewGuid().ToString(),
                    Status = "",
                    Unit = goodsModel.Unit,
                    Weight = "0",
                };
                CurrentGoods.Add(resultGood);
            }
            CurrentGoods.Sort(c => c.Index, ListSortDirection.Descending);
            // resultGood is only non-null when a new line was created, so the dialog never opens
            // for a merged quantity.
            OpenWeightDialog(resultGood);
        }


        #endregion 点击菜品的逻辑

        /// <summary>
        /// Rebuilds the order list from the server copy of the seat's order. When isLuoDan is true,
        /// unsent local lines are dropped instead of being carried over.
        /// </summary>
        private void LoadHistoryOrderInfo(SeatModel seatmodel, bool isLuoDan) {
            RespondGetHistoryGoodDTO reqhistorygooddto = new RespondGetHistoryGoodDTO();
            RequestGetHistoryGoodDTO rghistorygooddto = new RequestGetHistoryGoodDTO(){OrderId = seatmodel.OrderId};
            bool isSucc;
            string message;
            // The request returns its result through the out parameters.
            // RespondGetHistoryGoodDTOViewModel is assigned before isSucc is checked.
            RespondGetHistoryGoodDTOViewModel = rghistorygooddto.Excute<RequestGetHistoryGoodDTO, RespondGetHistoryGoodDTO, RespondGetHistoryGoodDTOViewModel>(rghistorygooddto, reqhistorygooddto, UrlPathInfo.Instance.ScreenOrdergetHistoryGood, out isSucc, out message);
            // On failure the message is shown and CurrentGoods is left as it was.
            if (!isSucc) {
                HttpBaseHelper.Instance.ShowMessage(message);
                return;
            }
            // The audit request is asynchronous. Its callback appends audit lines to CurrentGoods
            // when it returns, which is why the filter below drops local lines that already carry
            // an AuditId in audit mode.
            if (_isAudit) {
                var querystring = string.Format("id={0}", seatmodel.OrderId);
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenOrderOnAuditOrderViewClick, querystring, LoadInformationCallbackForAudit, null);
            } 
            RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(X => {
                // 填充套菜选菜内容
                if (X.Chooses != null && X.Chooses.Count > 0) {
                    // One detail request is made for each saved good that has set-menu choices.
                    var querystring = string.Format("goods_id={0}", X.GoodId); //goods_id
                    ChooseableFoodSet foodSet = null;
                    // foodSet is assigned inside the callback and read right after this call. If
                    // the callback has not run by then, the else branch below copies the choices
                    // without the set structure.
                    HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, querystring,
                         t => {
                             foodSet = FoodSetConveter.ToFoodSet(t);
                         });
                    // Server goods may arrive without a detail collection, so one is created
                    // before choices are appended.
                    if (X.ChooseGoodsDetail == null) {
                        X.ChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                    }

                    if (foodSet != null) {
                        // Saved remarks are applied to the set before its selected items are
                        // restored.
                        SetChooserService.FillRemarks(foodSet, X.Mark);

                        // Only items under non-fixed groups can be chosen; they are flattened into
                        // one list so saved choices can be matched by DetailInfo.Id.
                        var selectableParts = foodSet.Children.Where(p => !p.IsFixed).SelectMany(p => p.Children).ToList();
                        foreach (var choose in X.Chooses) {
                            // A saved choice with no matching selectable item keeps setcount 1, so
                            // its count is added unscaled.
                            var count = int.Parse(choose.CountInfo.Count);
                            FoodBriefInfo sf = selectableParts.Find(b => b.Id == choose.DetailInfo.Id);
                            var setcount = 1;
                            if (sf != null) {
                                setcount = sf.SetCount;
                                sf.Count = count;
                                // In a group that allows a single choice, the restored item is
                                // also marked checked.
                                if (sf.Parent.AvaliableCount == 1) {
                                    sf.IsChecked = true;
                                }
                            }
                            // The displayed count is scaled by the item's per-set count. Example:
                            // a saved count of 2 with SetCount 3 shows Count 6 and keeps InitCount
                            // 2.
                            X.ChooseGoodsDetail.Add(
                                new OrderGoodDetailInfoDTOViewModel() {
                                    Name = choose.DetailInfo.Name,
                                    Count = setcount > 0 ? count * setcount : count,
                                    Unit = choose.DetailInfo.Unit,
                                    InitCount = count
                                });
                        }
                        // The rebuilt set and the line's quantity are stored on the line for later
                        // editing of the set.
                        X.ViewTag.FoodSet = foodSet;
                        X.ViewTag.SetCount = int.Parse(X.Number);
                    } else {
                        // Without set data, each choice is copied with its saved count as both
                        // Count and InitCount.
                        foreach (HistoryGoodDetailDTOViewModel choose in X.Chooses) {
                            var count = int.Parse(choose.CountInfo.Count);

                            X.ChooseGoodsDetail.Add(
                                new OrderGoodDetailInfoDTOViewModel() {
                                    Name = choose.DetailInfo.Name,
                                    Count = count,
                                    Unit = choose.DetailInfo.Unit,
                                    InitCount = count
                                });
                        }
                    }
                }
                // JoinStore is taken from the loaded food list rather than the server record. A
                // non-numeric GoodId leaves gId at 0.
                if (_totalFoodList != null) {
                    int gId = 0;
                    int.TryParse(X.GoodId, out gId);
                    GoodsModel good =
                        _totalFoodList.FirstOrDefault(p => p.Id == gId);
                    if (good != null) {
                        X.JoinStore = good.JoinStore;
                    }
                }
            });
            // History lines are numbered 0..n-1 and local lines continue from n, so carried-over
            // local lines sort above history lines in descending order.
            _sortIndex = 0;
            if (CurrentGoods != null) {
                // Local lines are captured before CurrentGoods is replaced, since the replacement
                // discards them.
                List<HistoryGoodDTOViewModel> notHistoryGoods =
                    CurrentGoods.ToList().FindAll(X => X.IsNotHistory && (!_isAudit || X.AuditId == null));
                RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(X => {
                    X.Index = _sortIndex++;
                    // The gift and price-change flags are derived from the line's Icon.
                    X.IsGive = X.Icon == "give";
                    X.AlterPrice = X.Icon == "change";
                });
                // Assigning through the setter recalculates the amount and refreshes the second
                // screen, but lines added afterwards with Add do not run the setter.
                CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>(RespondGetHistoryGoodDTOViewModel.Goods);

                // Local lines are appended with Add, so the page counts are refreshed separately
                // below.
                if (!isLuoDan) {
                    notHistoryGoods.ForEach(X => {
                        X.Index = _sortIndex++;
                        CurrentGoods.Add(X);
                    });
                }
                // Queued on the dispatcher, so the page counts are refreshed after the lines added
                // above.
                this.Dispatcher.BeginInvoke(new System.Action(() => {
                    UpdateGoodsNum();
                }));
            }
            // Runs even when CurrentGoods was null and nothing was rebuilt.
            CalOrderAmount();
        }

        /// <summary>
        /// Callback for the audit request. It does nothing when the response check fails or carries
        /// no audit goods.
        /// </summary>
        private void LoadInformationCallbackForAudit(JObject resultJobj) {
            var respondOrderInformationByHallDTO = new RespondOrderInformationByHallDTO();
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(resultJobj, out respondOrderInformationByHallDTO)) {
                if (respondOrderInformationByHallDTO == null || respondOrderInformationByHallDTO.COrderGoodsAudit == null) return;
                foreach (var cOrderGood in respondOrderInformationByHallDTO.COrderGoodsAudit) {
                    // Each audit item becomes an unsent line that keeps its AuditId, with Number
                    // taken from GoodsNum and Index continuing from _sortIndex.
                    CurrentGoods.Add(new HistoryGoodDTOViewModel() {
                        Action = "ADD",
                        AlterPrice = false,
                        AuditId = cOrderGood.COrderGoodItems.ID,
                        CurrentNumber = "1",
                        GoodId = cOrderGood.COrderGoodItems.GoodsID,
                        Goods_type = cOrderGood.COrderGoodItems.GoodsType,
                        Icon = "none",
                        Id = _defaultOrderId,
                        Index = _sortIndex++,
                        IsGive = false,
                        IsNotHistory = true,
                        KindId = cOrderGood.COrderGoodItems.KindsID,
                        Mark = _defaultMark,
                        Name = cOrderGood.CGood.Name,
                        Number = cOrderGood.COrderGoodItems.GoodsNum,
                        Price = cOrderGood.COrderGoodItems.Price,
                        Sn = System.Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = cOrderGood.CGood.Unit,
                        Weight = "0"
                    });
                }
                // Add does not run the CurrentGoods setter, so the list is re-sorted and the
                // amount recomputed here.
                CurrentGoods.Sort(c => c.Index, ListSortDirection.Descending);
                CalOrderAmount();
            }
        }

        /// <summary>
        /// Opens the weight dialog only for a newly added weighed good; a null line, as after a
        /// quantity merge, is ignored.
        /// </summary>
        private void OpenWeightDialog(HistoryGoodDTOViewModel good) {
            if (good == null) return;
            if (good.Goods_type == "is_weight") {
                ShowFoodAddOprationCommand.Execute(good);
            }
        }
        #region 结账和付款按钮
        /// <summary>
        /// 打开钱箱
        /// </summary>
        public ICommand OpenMoneyBoxCommand { get; private set; }
        #endregion
        /// <summary>
        /// 进入座位界面
        /// </summary>
        public ICommand LinkToSiteCommand { get; private set; }
        /// <summary>
        /// 关闭座位
        /// </summary>
        public ICommand CloseSiteCommand { get; set; }

        public ICommand WindFoodCommand { get; set; }
        /// <summary>
        /// 后厨再出
        /// </summary>
        public ICommand OrderKitchenAgainCommand { get; set; }
        /// <summary>
        /// 不要后厨
        /// </summary>
        public ICommand OrderNoKitchenCommand { get; set; }
        //预打菜单功能
        public ICommand PreOrderFoodCommand { get; set; }
        /// <summary>
        /// 点菜后响应结果
        /// </summary>
        /// <param name="obj"></param>
        private void OnSuccess(RespondCommonDTO obj) {
            // Marks the pending order command as completed.
            this._isCommandCompleted = true;
        }
        #region 背景
        public bool IsSetFocusText {
            get {
                return isSetFocusText;
            }
            set {
                SetProperty(ref isSetFocusText, value);
            }
        }

        public UserLoginViewModel UserLoginViewModel {
            get { return userLoginViewModel; }
            set { SetProperty(ref userLoginViewModel, value); }
        }
        #endregion

        /// <summary>
        /// 查询或者刷新菜品
        /// </summary>
        public ICommand SearchFoodsCommand { get; set; }

        /// <summary>
        /// 结账
        /// </summary>
        public ICommand CheckOutCommand { get; set; }

        /// <summary>
        /// 再打印
        /// </summary>
        public ICommand OrderKitchenCommand { get; set; }

        public RequestSaveTakeAwayInfoDTOViewModel RequestSaveTakeAwayInfoDTOViewModel {
            get { return requestSaveTakeAwayInfoDTOViewModel; }
            set {
                requestSaveTakeAwayInfoDTOViewModel = value;
                RaisePropertyChangedEvent("RequestSaveTakeAwayInfoDTOViewModel");
            }
        }
        /// <summary>
        /// 绑定菜品
        /// </summary>
        public SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoods {
            // Replacing the collection triggers a recalculation; changing its items does not, so
            // callers that Add or edit lines recompute on their own.
            get => _currentGoods;
            set {
                _currentGoods = value;
                RaisePropertyChangedEvent("CurrentGoods");
                CalOrderAmount();          //计算存储的菜单总金额
                UpdateSecondScreenOrder(); //更新第二屏菜品数量
            }
        }

        /// <summary>
        /// 更新页面菜品点菜显示数量和副屏结账列表
        /// </summary>
        /// <param name="goodId"></param>
        private void UpdateGoodsNum(int goodId = 0) {
            // Nothing is updated when the current page shows no goods.
            if (CurrentPageGoods == null || !CurrentPageGoods.Any()) return;
            if (goodId > 0) {
                // Sums Number over every line of the given good, so split lines count together.
                // Example: lines of "2" and "3" give GoodsNum 5. Group keys are strings and are
                // compared with goodId.ToString().
                var goodGroup = CurrentGoods
                    .GroupBy(x => x.GoodId)
                    .Select(
                        group =>
                            new {
                                GoodId = group.Key,
                                Count = group.Sum(s => s.Number.StringToInt())
                            }).FirstOrDefault(p => p.GoodId == goodId.ToString());
                var curGood = CurrentPageGoods.FirstOrDefault(p => p.Id == goodId);
                if (curGood != null) {
                    // A good with no lines left in the order is reset to 0.
                    curGood.GoodsNum = goodGroup != null ? goodGroup.Count : 0;
                }
            } else {
                // With no good id, every good on the page gets its total, or 0 when it has no
                // lines.
                var goodGroup = CurrentGoods
                    .GroupBy(x => x.GoodId)
                    .Select(
                        group =>
                            new {
                                GoodId = group.Key,
                                Count = group.Sum(s => s.Number.StringToInt())
                            }).ToList();
                foreach (var item in CurrentPageGoods) {
                    var currentgoodid = item.Id;
                    // Group keys are the string GoodId values, converted to int to match the page
                    // good's Id.
                    var group = goodGroup.FirstOrDefault(s => Convert.ToInt32(s.GoodId) == currentgoodid);
                    item.GoodsNum = group != null ? group.Count : 0;
                }
            }
        }

        private void UpdateSecondScreenOrder(int goodId = 0) {
            // Focus returns to the search box after pending UI work has run.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() => {
                if (OrderView != null) {
                    OrderView.SetSearchBoxFocus();
                }
            }));

            UpdateGoodsNum(goodId);

            // The order list is published only when at least two monitors are attached.
            if (Screen.AllScreens.Length < 2) return;
            var messageEvent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var messageArg = new WpfClientMessageEventArg("FlushGoodsOrderList");
            // The live CurrentGoods collection itself is sent as the message data.
            messageArg.MessageData.data = CurrentGoods;
            messageEvent.Publish(messageArg);
        }
        /// <summary>
        /// 适应其他分辨率用PopWindow模式弹出菜品集
        /// </summary>
        public bool IsShowAllKindsPopUp {
            get { return isShowAllKindsPopUp; }
            set {
                isShowAllKindsPopUp = value;
                RaisePropertyChangedEvent("IsShowAllKindsPopUp");
            }
        }

        public RespondGetHistoryGoodDTOViewModel RespondGetHistoryGoodDTOViewModel {
            get { return respondGetHistoryGoodDTOViewModel; }
            set {
                respondGetHistoryGoodDTOViewModel = value;
                RaisePropertyChangedEvent("RespondGetHistoryGoodDTOViewModel");
            }
        }
        /// <summary>
        /// 减一
        /// </summary>
        public ICommand LessNumberCommand { get; set; }
        /// <summary>
        /// 加一
        /// </summary>
        public ICommand AddNumberCommand { get; set; }

        public string CurrentKeyWord {
            get { return currentKeyWord; }
            set {
                currentKeyWord = value;
                RaisePropertyChangedEvent("CurrentKeyWord");
            }
        }

        public SeatModel SeatDTOViewModel {
            get { return seatDTOViewModel; }
            set {
                seatDTOViewModel = value;
                RaisePropertyChangedEvent("SeatDTOViewModel");
            }
        }

        public object MainSeatsContent {
            get { return mainSeatsContent; }
            set {
                mainSeatsContent = value;
                RaisePropertyChangedEvent("MainSeatsContent");
            }
        }

        public ICommand ShowFoodGiveOrCancelCommand {
            get;
            set;
        }

        /// <summary>
        /// 点击分页的命令
        /// </summary>
        public ICommand PageChangedCommand { get; set; }

        /// <summary>
        /// 菜品点击
        /// </summary>
        public ICommand FoodClickCommand { get; set; }

        /// <summary>
        /// 种类切换
        /// </summary>
        public ICommand KindChangedCommand { get; set; }

        /// <summary>
        /// 返回大厅的命令
        /// </summary>
        public ICommand ReturnHallViewCommand { get; private set; }

        public string DeskName {
            get { return deskName; }
            set {
                deskName = value;
                RaisePropertyChangedEvent("DeskName");
            }
        }

        /// <summary>
        /// 人数
        /// </summary>
        public string PersonNum {
            get { return _personNum; }
            set {
                _personNum = value;
                RaisePropertyChangedEvent("PersonNum");
            }
        }

        public bool IsShowMoreCheckOutButtons {
            get { return isShowMoreButtons2; }
            set {
                isShowMoreButtons2 = value;
                RaisePropertyChangedEvent("IsShowMoreCheckOutButtons");
            }
        }

        public OrderViewShowWindowViewModel ShowWindowVM {
            get { return showWindowVM; }
            set {
                showWindowVM = value;
                RaisePropertyChangedEvent("ShowWindowVM");
            }
        }

        public ObservableCollection<FoodCGoodsKindDTOViewModel> CGoodsKindList {
            get { return cgoodskindlist; }
            set {
                cgoodskindlist = value;
                RaisePropertyChangedEvent("CGoodsKindList");
            }
        }

        public Visibility OrderInfoTitleVisible {
            get { return orderInfoTitleVisible; }
            set {
                orderInfoTitleVisible = value;
                RaisePropertyChangedEvent("OrderInfoTitleVisible");
            }
        }
    }
}
