/*
 * Prepares the hall order view when a table is opened. A message carries a seat model plus
 * optional reservation, queue, audit and pre-order values. These are unpacked, the shared waiter
 * relation is seeded if needed, categories start loading in the background, and the order list is
 * filled from one source. InitOrderData picks the first usable source in a fixed priority:
 * reservation goods, then queue goods, then the seat's existing order. Goods from the first two
 * become new ADD lines and the total is recalculated. GetFoodCategory polls on a background task
 * until categories arrive, then selects the first one and loads its goods, while InitData resets
 * the view's fields and search state.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using MyModel = DtoMapDtoModel;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Handles the open-table message: the seat model is required, and every other value is
        /// optional and read only when the message data can be viewed as a string-keyed dictionary.
        /// </summary>
        void AsyncGetOrderInitData(WpfClientMessageEventArg arg)
        {
            SeatDTOViewModel = arg.MessageData.Args.MessageData.SeatModel as SeatModel;
            if (SeatDTOViewModel == null)
            {
                // Without a seat model nothing is initialised, neither the waiter relation nor the
                // categories nor the order.
                return;
            }
            // The relation is created only when none exists, so one already held in SystemValue is
            // kept unchanged even if it names another seat.
            if (SystemValue.CurOrderWaiterRelation == null)
            {
                LorveZo.DataTransportObject.GoodsModel.OrderWaiterRelation owr = new LorveZo.DataTransportObject.GoodsModel.OrderWaiterRelation();
                owr.OperType = 2;
                owr.Mark = "";
                owr.OrderId = SeatDTOViewModel.OrderId;
                owr.SeatName = SeatDTOViewModel.No;
                owr.DishOperTypes = new List<LorveZo.DataTransportObject.GoodsModel.DishOperRelation>();
                owr.OperTime = DateTime.Now;
                SystemValue.CurOrderWaiterRelation = owr;
            }
            DeskName = arg.MessageData.Args.MessageData.Name;
            var argsDict = arg.MessageData.Args.MessageData as IDictionary<string, object>;
            // A missing IsAudit key resets the flag to false rather than leaving the previous
            // table's value in place.
            if (argsDict != null && argsDict.ContainsKey("IsAudit"))
            {
                _isAudit = arg.MessageData.Args.MessageData.IsAudit;
            }
            else
            {
                _isAudit = false;
            }
            // Category loading starts on a background task and returns at once, so the order data
            // below loads concurrently with it.
            GetFoodCategory();
            string queueId = "";
            if (argsDict != null)
            {
                // Unlike queueId and the audit flag, _reservationId is not reset when the key is
                // absent, so a value left by an earlier call or kept by InitData flows into
                // InitOrderData.
                if (argsDict.ContainsKey("ReservationId"))
                {
                    _reservationId = argsDict["ReservationId"] == null ? "" : argsDict["ReservationId"].ToString();
                }
                if (argsDict.ContainsKey("QueueId"))
                {
                    queueId = argsDict["QueueId"] == null ? "" : argsDict["QueueId"].ToString();
                }
                if (argsDict.ContainsKey("PreOrderFood"))
                {
                    // Convert.ToBoolean accepts a bool or the strings "True"/"False"; other values
                    // throw.
                    IsPreOrderFood = Convert.ToBoolean(argsDict["PreOrderFood"]);
                }
            } 
            InitOrderData(SeatDTOViewModel, _reservationId, queueId);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            this.PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize;
            IsShowMoreCheckOutButtons = false;
            BlackOpacityVisible = Visibility.Collapsed;
            _orderid = "";
            // In temporary set-creation mode the reservation id is kept; otherwise it is cleared.
            _reservationId = _tmpGoodSetCreatingMode ? _reservationId : "";
            _isCommandCompleted = true;
            IsPreOrderFood = false;
            DishesViewVisible = Visibility.Collapsed;
            //刚开始的时候消息为0
            TotalOrderCount = "0";
            OrderTitleVisible = OrderInfoTitleVisible = Visibility.Visible;
            ShowTmpSetCreate = Visibility.Visible;
            ShowTmpSetOkCancel = Visibility.Collapsed;

            //搜索关键字清空
            CurrentKeyWord = "";
            //搜索出的结果初始化
            CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            // Publishes the SetfocusText message to subscribers of WpfClientMessageEvent.
            _eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg("SetfocusText"));
            // Guarantees a non-null list before CacheAllFoods runs; an existing non-empty list is
            // kept as is.
            if (_totalFoodList == null || !_totalFoodList.Any())
            {
                _totalFoodList = new List<GoodsModel>();
            }

            CacheAllFoods(false);
        }

        /// <summary>
        /// Picks one source, checked in order: a reservation id that is neither empty nor "-1",
        /// else such a queue id, else a seat order id that is neither empty nor "0". With
        /// reservation "-1" and queue "Q7", the queue branch runs whatever the order id is. With
        /// all three empty, only PersonNum is set.
        /// </summary>
        private void InitOrderData(SeatModel seatmodel, string reservationId, string queueId)
        {
            PersonNum = seatmodel.CurrentNumber;
            if (!string.IsNullOrEmpty(reservationId) && reservationId != "-1")
            {
                //预订的除了开台的菜，并且如果这个位置没有菜，就普通开台的估计
                HallService hallService = new HallService();
                // The queue id is passed along with the reservation id to the same service call.
                var list = hallService.GetReservationOrQueueGoods(reservationId,queueId);
                // A null list here is tolerated and the order stays empty, as in the queue
                // branch.
                if (list != null)
                {
                    list.ForEach(item =>
                    {
                        // Each line is a new ADD with a fresh Guid as Sn and an Index from the
                        // shared _sortIndex counter, which keeps rising across calls; an empty
                        // weight becomes "0".
                        HistoryGoodDTOViewModel goods = new HistoryGoodDTOViewModel()
                        {
                            Id = _defaultOrderId,
                            Number = item.Number,
                            Action = "ADD",
                            AlterPrice = false,
                            CurrentNumber = "1",
                            GoodId = item.GoodsId,
                            Index = _sortIndex++,
                            Name = item.GoodsName,
                            Price = item.Price,
                            Sn = Guid.NewGuid().ToString(),
                            Status = "",
                            IsNotHistory = true,
                            Unit = item.Unit,
                            Goods_type = item.GoodsType,
                            GoodSn = item.GoodsSn,
                            Mark = item.Mark,
                            IsGive = item.IsGive,
                            KindId = item.KindsId,
                            Icon = "none",
                            Weight = string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight,
                            Has_Component = item.HasComponent,
                        };

                        // Set-meal items also need their chosen components attached.
                        if (item.HasComponent == 1)
                        {
                            string condition = $"goods_id={goods.GoodId}";
                            ChooseableFoodSet foodSet = null;

                            // Requests the set definition for this goods id; foodSet is assigned
                            // only inside the success callback, so the check below sees it only if
                            // that callback ran before Respond returned.
                            HttpApiHelper.Respond<LorveZo.DataTransportObject.GoodsModel.ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, condition,
                                t =>
                                {
                                    foodSet = WpfClient.Modules.HallModule.ViewModel.SetChooser.Model.FoodSetConveter.ToFoodSet(t);
                                    goods.ViewTag.FoodSet = foodSet;
                                    goods.ViewTag.HasComponent = true;
                                }, () =>
                                {
                                });

                            if (foodSet != null)
                            {
                                // With a set definition, components come from what was reserved
                                // for this reservation line, using the line's Number; int.Parse
                                // throws if Number or GoodId is not an integer.
                                goods.ChooseGoodsDetail = ReservationService.GetReserveComponent(_reservationId, item.ReservationProductId,
                                        goods.GoodId, foodSet.Children, int.Parse(goods.Number));
                            }
                            else
                            {
                                // Without a set definition, the set's component goods are fetched
                                // by goods id with no further filter.
                                goods.ChooseGoodsDetail = SetChooserService.GetComponentGoods(
                                   int.Parse(goods.GoodId), null);
                            }
                        }

                        this.CurrentGoods.Add(goods);

                    });
                }
                // The goods count refresh is queued on the UI dispatcher, while the amount is
                // recalculated immediately on the calling thread.
                Dispatcher.BeginInvoke(new Action(() => { UpdateGoodsNum(0); }));
                CalOrderAmount();
            }
            else if (!string.IsNullOrEmpty(queueId) && queueId != "-1")
            {
                HallService hallService = new HallService();
                var list = hallService.GetReservationOrQueueGoods(reservationId, queueId);
                // A null list from the service leaves the order empty.
                list?.ForEach(item =>
                {
                    // Same mapping as the reservation branch but without Has_Component or a
                    // component lookup, so queued set meals carry no component detail.
                    HistoryGoodDTOViewModel goods = new HistoryGoodDTOViewModel()
                    {
                        Id = _defaultOrderId,
                        Number = item.Number,
                        Action = "ADD",
                        AlterPrice = false,
                        CurrentNumber = "1",
                        GoodId = item.GoodsId,
                        Index = _sortIndex++,
                        Name = item.GoodsName,
                        Price = item.Price,
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        IsNotHistory = true,
                        Unit = item.Unit,
                        Goods_type = item.GoodsType,
                        GoodSn = item.GoodsSn,
                        Mark = item.Mark,
                        IsGive = item.IsGive,
                        KindId = item.KindsId,
                        Icon = "none",
                        Weight = string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight,
                    };

                    this.CurrentGoods.Add(goods);
                });
                Dispatcher.BeginInvoke(new Action(() => { UpdateGoodsNum(0); }));
                CalOrderAmount();
            }
            else if (!string.IsNullOrEmpty(seatmodel.OrderId) && seatmodel.OrderId != "0")
            {
                // Stores the seat's existing order id in _orderid before LoadHistoryOrderInfo is
                // called for the seat.
                this._orderid = seatmodel.OrderId;
                LoadHistoryOrderInfo(seatmodel, false);
            }
        }

        /// <summary>
        /// 获取菜系类型
        /// </summary>
        private void GetFoodCategory()
        {
            //菜系类型重新从网络获取
            IsShowWaiting = true;
            // Observable.Start runs the body on a scheduler thread and returns immediately; the
            // waiting indicator stays on until the body finishes.
            Observable.Start(() =>
            {
                // Retries every 2 seconds with no limit, so while the service returns no
                // categories the indicator stays on and this thread stays occupied.
                while (true)
                {
                    //一直获取直到添加成功
                    GoodsCategories = GoodsDataService.GetGoodsCategory();
                    if (GoodsCategories.Any())
                    {
                        break;
                    }
                    Thread.Sleep(2000);
                }
                // More than four categories, for example six, shows the more button; four or fewer
                // hides it.
                IsMoreButton = GoodsCategories.Count>4?Visibility.Visible:Visibility.Collapsed;
                // The loop exits only once at least one category exists, so index 0 is present.
                GoodsCategories[0].IsChecked = true;
                _currentCategoryId = GoodsCategories[0].Id;
                // Requests the first page of the first category with an empty keyword.
                var requestGetFoodListDto = new RequestGetFoodListDTO
                {
                    CategoryId = this._currentCategoryId.ToString(),
                    Keyword = "",
                    Page = "1"
                };

                //更改菜系
                ChangeCategory(requestGetFoodListDto);
                // Cleared only after ChangeCategory has returned.
                IsShowWaiting = false;
            });
        }
    }
}
