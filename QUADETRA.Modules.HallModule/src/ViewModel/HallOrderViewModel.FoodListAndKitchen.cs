/*
 * Drives the hall order screen's food list and its order submission. Category clicks and keyword
 * searches fill a paged CurrentPageGoods from the cached _totalFoodList or from the goods service,
 * and temporary-set mode filters out goods that cannot go into a set. Finishing a temporary set
 * restores the goods saved in _tmpSaveCurrentGoods and appends the new set as one line.
 * OrderKitchen submits only the lines not yet in history, records waiter and operation logs for
 * each item, and then prints or navigates. MultiSeatsAddGoods repeats that submission for each
 * seat in turn.
 */
using System;
using System.Collections.Generic;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using Loop = LorveZo.Tool.Extension.Loop;
using System.ComponentModel.Composition;

namespace WpfClient.Modules.HallModule.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows;
    using LorveZo.DataTransportObject.GoodsModel;
    using LorveZo.Tool.DataTool;

    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Ends temporary-set creation: reloads the current category outside set mode, puts back
        /// the lines saved before creation, and appends the set as one new unsubmitted line with
        /// its components.
        /// </summary>
        private void GoodSetFoodClickAction(WpfClientMessageEventArg e)
        {
            TempGoodSetModel good = e.MessageData.GoodSet;
            IsSaving = true;
            WaitMessage = "临时套餐保存中";
            InitData();
            // Cleared before the reload below so that ChangeCategory does not strip temporary
            // dishes, sets, component goods and weighed goods from the list.
            _tmpGoodSetCreatingMode = false;
            var goodInfo = GoodsDataService.GetGoodSetModel(good.Goods.goods_id);
            // Nothing is added when the service has no set model for this goods id.
            if (goodInfo == null) return;
            if (_currentCategoryId > 0)
            {
                var requestGetFoodListDto = new RequestGetFoodListDTO
                {
                    CategoryId = _currentCategoryId.ToString(),
                    Keyword = "",
                    Page = "1"
                };
                ChangeCategory(requestGetFoodListDto);
            }

            // The order lines are replaced with the saved lines, so anything shown while the set
            // was being built is dropped.
            CurrentGoods.Clear();
            _tmpSaveCurrentGoods.ForEach(it => CurrentGoods.Add(it));
            var components = GoodsDataService.GetCGoodsComponentsInfo(good.Goods.goods_id);
            // IsNotHistory marks the line as unsubmitted, so OrderKitchen sends it. Quantity is
            // fixed at one, at the set's sell price.
            var historyGood = new HistoryGoodDTOViewModel
            {
                Action = "ADD",
                IsGive = false,
                Number = "1",
                Price = goodInfo.SellPrice,
                AlterPrice = false,
                IsHuaCai = false,
                RetailNumber = "0",
                IsCancelGive = false,
                KindId = "0",
                Id = "0",
                GoodId = goodInfo.Id.ToString(),
                Name = goodInfo.Name,
                Status = "",
                Icon = "",
                IsNotHistory = true,
                CurrentNumber = "0",
                IsModify = false,
                Is_temp_goods = true,
                OperateFrom = "window",
                OperateStaffId = SystemValue.LoginAdminerId + "",
                OperateUserId = SystemValue.LoginStaffId + "",
                OperateRemark = "",
                Goods_type = goodInfo.Goods_type,
                Weight = "",
                Chooses = null,
                Unit = ""
            };
            // Created here because the component copy below adds to this collection.
            if (historyGood.ChooseGoodsDetail == null) historyGood.ChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();

            // Each component of the set becomes one detail entry, field by field.
            components.ForEach(it => historyGood.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel
            {
                CategoryID = it.CategoryID,
                CategoryName = it.CategoryName,
                Count = it.Count,
                Id = it.Id,
                InitCount = it.InitCount,
                IsSelect = it.IsSelect,
                KindsId = it.KindsId,
                Name = it.Name,
                RetailTotal = it.RetailTotal,
                Unit = it.Unit,
                UnitID = it.UnitID
            }));
            CurrentGoods.Add(historyGood);
            // Emptied so that a later completion cannot restore the same lines a second time.
            _tmpSaveCurrentGoods.Clear();
            ShowTmpSetOkCancel = Visibility.Collapsed;
            showTmpSetCreate = Visibility.Visible;
            _tmpGoodSetCreatingMode = false;
            IsPreOrderFood = _tmpIsPreOrderFood;
            // The create-set button stays hidden while the order is a pre-order.
            ShowTmpSetCreate = IsPreOrderFood ? Visibility.Collapsed : Visibility.Visible;
            IsSaving = false;
            WaitMessage = "";
        }

        /// <summary>
        /// 菜分类点击
        /// </summary>
        /// <param name="x"></param>
        private void TaskKindChanged(object x)
        {
            var category = x as GoodsCategoryModel;
            // Ignores arguments that are not categories and clicks on the category already shown,
            // so there is no reload.
            if (category == null || category.Id == _currentCategoryId) return;
            foreach (var goodsCategoryModel in GoodsCategories)
            {
                // Exactly one category ends up checked.
                goodsCategoryModel.IsChecked = goodsCategoryModel.Id == category.Id;
            }
            var requestGetFoodListDto = new RequestGetFoodListDTO
            {
                CategoryId = category.Id + "",
                Keyword = "",
                Page = "1"
            };

            // Remembered so that RefreshGoodListStatus and set completion can reload this same
            // category.
            _currentCategoryId = category.Id;
            ChangeCategory(requestGetFoodListDto);
        }

        /// <summary>
        /// 改变类别
        /// </summary>
        /// <param name="requestGetFoodListDto"></param>
        private void ChangeCategory(RequestGetFoodListDTO requestGetFoodListDto)
        {
            try
            {
                // Runs on the UI thread because bound collections are replaced;
                // RefreshGoodListStatus calls this from a background thread.
                Dispatcher.Invoke(new Action(() =>
                    {
                        var categoryIds = GoodsCategories.Select(p => p.Id);
                        List<GoodsModel> temp;
                        // A non-empty CategoryId means browsing a category; an empty one means a
                        // keyword search over the cached list.
                        if (!string.IsNullOrEmpty(requestGetFoodListDto.CategoryId))
                        {
                            CacheAllFoods();
                            CurrentKeyWord = string.Empty;

                            // Category "0" shows every cached good whose category is listed in
                            // GoodsCategories; any other id asks the goods service.
                            temp = requestGetFoodListDto.CategoryId == "0"
                                ? _totalFoodList.Where(s => categoryIds.Contains(s.CategoryId)).ToList()
                                : GoodsDataService.GetGoodsByCategoryId(requestGetFoodListDto.CategoryId);
                        }
                        else
                        {
                            // A good matches on an exact GoodSn, a case-insensitive Pynumber
                            // substring or a case-sensitive name substring, and must belong to a
                            // listed category.
                            temp =
                                _totalFoodList.Where(
                                    s =>
                                        (s.GoodSn == requestGetFoodListDto.Keyword ||
                                         s.Pynumber.ToUpper().Contains(requestGetFoodListDto.Keyword.ToUpper()) ||
                                         s.Name.Contains(requestGetFoodListDto.Keyword)) &&
                                        categoryIds.Contains(s.CategoryId)).ToList();
                        }
                        // Page is one-based; a non-numeric value throws and is swallowed by the
                        // empty catch, leaving the list unchanged.
                        var index = int.Parse(requestGetFoodListDto.Page);
                        // In set-creation mode, temporary dishes, goods with components,
                        // component-choice goods and weighed goods cannot be picked.
                        if (_tmpGoodSetCreatingMode)
                        {
                            // 排除临时菜，套菜，半成品
                            temp.RemoveAll(it => it.IsTempDish || it.HasComponent || it.IsComponentChoose || it.Goods_type == "is_weight"
                                )
                                ;
                        }
                        // The total is counted before paging, so the pager sees every match.
                        PageTotalCount = temp.Count;
                        PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize;
                        // Take then Skip slices one page: with 20 per page and page 2, the first
                        // 40 items are taken and the first 20 skipped, leaving items 21 to 40.
                        CurrentPageGoods =
                            new ObservableCollection<GoodsModel>(
                                temp.Take(index * _perPageCount)
                                    .Skip((index - 1) * _perPageCount));
                        // The no-result notice appears only for a keyword search with no match; an
                        // empty category clears it.
                        if (!string.IsNullOrEmpty(requestGetFoodListDto.Keyword) && !temp.Any())
                        {
                            IsShowWaiting = true;
                            Message = string.Format("您输入的“{0}”查询无结果,请重新输入查询条件。", requestGetFoodListDto.Keyword);
                        }
                        else
                        {
                            IsShowWaiting = false;
                            Message = "";
                        }
                        UpdateGoodsNum();
                    }));
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// 缓存所有菜
        /// </summary>
        private void CacheAllFoods(bool forceCache = false)
        {
            // Passed by ref so the service can replace the list; forceCache asks it to reload
            // rather than reuse the cache.
            GoodsDataService.CacheAllGoods(ref _totalFoodList, forceCache, false);
        }

        /// <summary>
        /// 重新获取后台商品状态
        /// </summary>
        private void RefreshGoodListStatus()
        {
            // Refreshes only when a specific category is selected; the all-goods view (id 0) is
            // not reloaded.
            if (_currentCategoryId > 0)
            {
                // The forced reload runs on a worker thread, and ChangeCategory marshals back to
                // the UI.
                Observable.Start(() =>
                {
                    CacheAllFoods(true);
                    var requestGetFoodListDto = new RequestGetFoodListDTO
                    {
                        CategoryId = _currentCategoryId.ToString(),
                        Keyword = "",
                        Page = "1"
                    };
                    ChangeCategory(requestGetFoodListDto);
                });
            }

        }

        private void CalOrderAmount()
        {
            // Weighed goods multiply price by Weight (empty counts as 0); others use Number. Price
            // 12.5 with weight "0.8" gives 10, plus price 8 times "3" gives 24, for "34.00".
            var total = CurrentGoods.Sum(item => double.Parse(item.Price) * double.Parse(item.Goods_type == "is_weight" ? (string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight) : item.Number));
            OrderTotalPrice = total.ToString("F2");
            // A weighed line counts as one piece whatever its weight.
            TotalOrderCount = CurrentGoods.Sum(item => item.Goods_type == "is_weight" ? 1 : item.Number.StringToInt()).ToString();
        }

        /// <summary>
        /// Adds a good directly from typed input when the search leaves exactly one enabled result;
        /// the keyword is cleared in every case.
        /// </summary>
        public void AddFoodBySearchResult(string keyWord)
        {
            if (GoodsCategories == null || !GoodsCategories.Any())
            {
                CurrentKeyWord = "";
                return;
            }
            SearchFoodsCommand.Execute(keyWord);
            if (CurrentPageGoods == null || CurrentPageGoods.Count != 1 ||
            CurrentPageGoods[0].HasDisabled)
            {
                CurrentKeyWord = "";
            }
            else
            {
                // Input of the form "code*n" sets the quantity: "A12*3" adds three. A non-numeric
                // n adds nothing, and a negative n becomes 1.
                if (keyWord.Split('*').Length == 2 && !string.IsNullOrEmpty(keyWord.Split('*')[1]))
                {
                    int result;
                    if (int.TryParse(keyWord.Split('*')[1], out result))
                    {
                        if (result < 0) result = 1;
                        FoodClickAction(CurrentPageGoods[0], result);
                    }
                }
                else
                {
                    // Without a quantity suffix, FoodClickAction is called with its default
                    // quantity.
                    FoodClickAction(CurrentPageGoods[0]);
                }
                CurrentKeyWord = "";
            }
        }

        public void SearchFood(string keyWord)
        {
            SearchFoodsCommand.Execute(keyWord);
        }

        private void PrintFood(string orderId, string seatId, string batchTime = "0")
        {
            // An empty batch time is sent as "0".
            if (string.IsNullOrEmpty(batchTime))
            {
                batchTime = "0";
            }
            var printerCallPrintInfo = new RequestCPrintersManagerCallPrintDTO
            {
                Action = "seat_order",
                OrderId = orderId,
                SeatId = seatId,
                BatchTime = batchTime
            };
            string callMessage;
            // Asks the print manager for the seat order's kitchen ticket; on success the print
            // event fires, otherwise the failure is logged and callMessage is shown.
            var finalResult = printerCallPrintInfo.Excute(printerCallPrintInfo, out callMessage,
                    UrlPathInfo.Instance.CPrintersManagerCallPrint);
            if (finalResult)
            {
                _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
            }
            else
            {
                SysLogsManager.Instance.AddLogs
                            ("调用打印失败：内核返回false");
                HttpBaseHelper.Instance.ShowMessage(callMessage, "提示");
            }
        }

        private void OrderKitchenAction(bool isKitchen)
        {
            // OrderKitchen runs off the UI thread, and the completion flag is set afterwards even
            // when it returned early.
            Observable.ToAsync(() =>
            {
                OrderKitchen(isKitchen);
                _isCommandCompleted = true;
            })();
        }

        /// <summary>
        /// 落单打厨，落单不打厨
        /// </summary>
        /// <param name="isKitchen"></param>
        private void OrderKitchen(bool isKitchen, bool isShowMainWindow = true, bool isCheckOut = false)
        {
            // Cleared here and set back only by OrderKitchenAction, so direct callers leave it
            // false.
            _isCommandCompleted = false;
            // Only lines added in this session are submitted; history lines are already on the
            // order.
            var dtos =
                CurrentGoods.Where(x => x.IsNotHistory)
                    .Select(ConvertHistoryToOrderGoodDto)
                    .ToList();
            // Submission stops when IsGoodsEnabled rejects the new lines, with no navigation.
            if (dtos.Any() && !IsGoodsEnabled(dtos))
            {
                return;
            }
            // Existing lines with nothing new just move on to checkout or the main view. An empty
            // order returns to the main view. Otherwise the new lines are sent.
            if (CurrentGoods.Any() && !dtos.Any())
            {
                if (isCheckOut)
                {
                    CheckOutView();
                }
                else
                    _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
            }
            else if (!CurrentGoods.Any())
            {
                _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
            }
            else
            {
                var finalResult = ChangeOrderGoods(dtos);
                // A failed submission returns without logging, navigating or printing.
                if (!finalResult.Success)
                {
                    return;
                }
                if (SystemValue.CurOrderWaiterRelation != null)
                {
                    var waiterDto = SystemValue.CurOrderWaiterRelation as OrderWaiterRelation;
                    // The relation is logged only when it is an OrderWaiterRelation; any other
                    // type returns before navigation and printing.
                    if (waiterDto == null) return;
                    if (SeatDTOViewModel != null &&
                        !string.IsNullOrEmpty(SeatDTOViewModel.OrderId))
                    {
                        waiterDto.OrderId = SeatDTOViewModel.OrderId;
                        waiterDto.SeatName = SeatDTOViewModel.No;

                        // Type 1 is kept as it is; any other type on a seat with an order becomes
                        // 2.
                        if (waiterDto.OperType != 1)
                        {
                            waiterDto.OperType = 2;
                        }
                    }
                    waiterDto.DishOperTypes.Clear();
                    // Type 5, or no order id, clears the stored relation instead of logging.
                    if (!string.IsNullOrEmpty(waiterDto.OrderId) && waiterDto.OperType != 5)
                    {
                        var stuffName = EmployeeService.GetStuffName(waiterDto.WorkerNum);
                        foreach (var item in dtos)
                        {
                            var dish = new DishOperRelation();
                            var duplicatedIndex = 0;
                            // When one good appears several times, its position among those lines
                            // picks the matching order-goods row: for lines A, B, A, the second A
                            // uses index 1.
                            if (dtos.Count(it => it.GoodsId.Equals(item.GoodsId)) > 1)
                            {
                                var tmpList = dtos.FindAll(it => it.GoodsId.Equals(item.GoodsId));
                                duplicatedIndex = tmpList.IndexOf(item);
                                duplicatedIndex = duplicatedIndex >= 0 ? duplicatedIndex : 0;
                            }
                            dish.COrderGoodsId = RelateWaiterService.GetCOrderGoodsId(waiterDto.OrderId,
                                    item.GoodsId, duplicatedIndex, !item.IsGive.Equals("0"));
                            dish.GoodsId = item.GoodsId;
                            dish.GoodsName = item.GoodsName;
                            dish.GoodsPrice = item.Price;
                            dish.TotalPrice = StringHelper.GetProduct(item.Number, item.Price);
                            dish.StuffName = stuffName;
                            // Gift lines are logged with type 6; others take the relation's type.
                            dish.OperType = item.IsGive.Equals("0") ? waiterDto.OperType : 6;
                            // A weighed line logs Number times Weight, so "2" times "0.5" is 1;
                            // otherwise it logs Number.
                            dish.OperNum = !string.IsNullOrEmpty(item.Weight) && !item.Weight.Equals("0")
                                ? StringHelper.GetProduct(item.Number, item.Weight)
                                : item.Number;
                            dish.Unit = item.Unit;
                            // Mark is one field on the shared relation, so each log uses the
                            // current item's remark and the saved relation keeps the last item's.
                            waiterDto.Mark = item.Mark.Any() ? item.Mark : item.OperateRemark;
                            waiterDto.DishOperTypes.Add(dish);
                            // One operation log entry per item; the operator comes from the worker
                            // number or, without one, from the logged-in staff. A non-numeric
                            // OrderId throws.
                            var model = new OperationlogModel
                            {
                                OperatorId = string.IsNullOrEmpty(waiterDto.WorkerNum)
                                    ? OperationLogService.GetLoginStuffId()
                                    : EmployeeService.GetEmployeeId(waiterDto.WorkerNum),
                                OrderId = int.Parse(waiterDto.OrderId),
                                Type = "dc",
                                Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                ComeFrom = "pc",
                                Content = $"{(isKitchen ? " 落单打厨 " : " 落单不打厨 ")}，" + $"{item.GoodsName}，" +
                                          $"点菜{(item.AlertPrice == "1" ? "&改价" : "")}{(item.IsGive == "1" ? "&赠菜" : "")} 数量：{dish.OperNum}" +
                                          $"{dish.Unit}，菜品备注：{waiterDto.Mark}，出品状态：{"即起"} ",
                                AuthorizerId = 0
                            };
                            OperationLogService.Add(model);
                        }

                        // The relation with all its dishes is saved once, after the loop.
                        waiterDto.OperTime = DateTime.Now;
                        RelateWaiterService.Add(waiterDto);
                        SystemValue.WorkerNum = waiterDto.WorkerNum;
                    }
                    else
                    {
                        SystemValue.CurOrderWaiterRelation = null;
                    }
                }
                if (isShowMainWindow)
                {
                    _eventAggregator.GetEvent<ReturnMainViewEvent>().Publish("");
                }
                // Without kitchen printing only the print event fires. With it, checkout may open,
                // then the kitchen ticket for this batch prints in the background.
                if (!isKitchen)
                {
                    _eventAggregator.GetEvent<InvokePrintEvent>().Publish(true);
                }
                else
                {
                    if (isCheckOut)
                    {
                        CheckOutView();
                    }
                    //打厨单
                    Observable.Start(() =>
                    {
                        PrintFood(_orderid, SeatDTOViewModel.Id,finalResult.BatchTime);
                    });
                }
            }
        }

        /// <summary>
        /// Copies the selected lines to several seats; each seat gets its own submission, waiter
        /// relation and kitchen ticket.
        /// </summary>
        private void MultiSeatsAddGoods(List<DeskInfo> seats, string goodsJson)
        {
            Observable.Start(() =>
            {
                var tmpGood = new List<HistoryGoodDTOViewModel>();
                // Each entry names a current line by Id and the quantity SwitchNumber to copy to
                // each seat.
                var jsonResults = JsonConvert.DeserializeObject<List<SwitchDeskModel>>(goodsJson);
                foreach (var seat in seats)
                {
                    // The list is reused, so each seat's waiter relation holds only that seat's
                    // lines.
                    tmpGood?.Clear();
                    {
                        // 订单信息
                        var tmpOrderInfo = new List<OrderGoodDTO>();
                        foreach (var it in jsonResults)
                        {
                            var item = it;
                            // Entries with no matching current line are skipped.
                            var oriSelect = CurrentGoods.FirstOrDefault(x => x.Id == item.Id.ToString());
                            if (oriSelect == null)
                            {
                                // 如果没有，跳过该轮
                                continue;
                            }

                            var dto = ConvertHistoryToOrderGoodDto(oriSelect);
                            // The copy takes the entry's quantity and the target seat, keeping the
                            // rest of the original line.
                            dto.Number = item.SwitchNumber.ToString();
                            dto.SeatId = seat.SeatId;
                            dto.JoinStore = oriSelect.JoinStore;
                            tmpOrderInfo.Add(dto);

                            tmpGood.Add(new HistoryGoodDTOViewModel
                            {
                                GoodId = oriSelect.GoodId,
                                Number = dto.Number,
                                Name = oriSelect.Name,
                                Unit = oriSelect.Unit,
                                Price = oriSelect.Price,
                                OperateRemark = dto.OperateRemark
                            });
                        }

                        // A seat whose submission fails is skipped silently: no waiter relation
                        // and no print.
                        var finalResult = ChangeOrderGoods(tmpOrderInfo);
                        if (finalResult.Success)
                        {
                            RelateWaiterService.CreateWaiterRelation(tmpGood, seat.OrderId,
                                isAdd: true, _modifyHistoryFrom: (int)_modifyHistoryFrom);

                            PrintFood(seat.OrderId, seat.SeatId, finalResult.BatchTime);
                        }
                    }
                }
                // Published once after all seats are processed.
                _eventAggregator.GetEvent<AllowRefreshSeatEvent>().Publish(false);
            });
        }
    }
}
