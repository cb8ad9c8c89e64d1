/*
 * Supports the fast-food order screen in four ways: it converts a raw weight into the good's
 * priced unit, adds a single search hit to the order, turns existing order lines into given-away
 * lines, and reloads a saved order into the editable list. Most of this works on CurrentGoods, the
 * visible order lines, and on _sortIndex, a running counter stored as each line's ViewTag index so
 * the list can be ordered by when lines were added. _orderId decides whether LoadHistoryOrderInfo
 * fetches a saved order, and ClearWinformData sets it back to "0". The methods that change lines
 * end with CalOrderAmount so totals follow the lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DtoMapDtoModel;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Service.Core.Dto;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.DataTool;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// 按重量称重显示单价为单位时价格转换
        /// </summary>
        public decimal GetWeightByUnit(string goodNo, decimal originalWeight)
        {
            // Returns -1 both when the food list is empty and when no good matches, so callers
            // cannot tell these cases apart.
            if (_totalFoodList.Any())
            {
                // Matches on GoodSn, the good's code, not on its numeric Id.
                var currGood = _totalFoodList.FirstOrDefault(it => it.GoodSn == goodNo);
                if (currGood != null)
                {
                    // The divisor depends on the unit the price is quoted in: 1000, 500 or 50. For
                    // example, 1250 becomes 1.25, 2.5 or 25. Any other unit keeps the value as it
                    // is.
                    switch (currGood.Unit)
                    {
                        case ("公斤"):
                            // Math.Round uses banker's rounding by default, so an exact midpoint
                            // such as 1.245 becomes 1.24.
                            return Math.Round((originalWeight / 1000), 2);

                        case ("斤"):
                            return Math.Round((originalWeight / 500), 2);

                        case ("两"):
                            return Math.Round((originalWeight / 50), 2);
                    }

                    return Math.Round((originalWeight), 2);
                }

                return -1;
            }
            return -1;
        }

        public void AddFoodBySearchResult(string keyWord)
        {
            // Without loaded categories there is nothing to search, so the keyword box is simply
            // cleared.
            if (GoodsCategories == null || !GoodsCategories.Any())
            {
                CurrentKeyWord = "";
                return;
            }

            // The search fills CurrentPageGoods, and a food is added only when exactly one result
            // is found and it is not disabled.
            SearchFoodsCommand.Execute(keyWord);
            if (CurrentPageGoods == null || CurrentPageGoods.Count != 1 || CurrentPageGoods[0].HasDisabled)
            {
                CurrentKeyWord = "";
                return;
            }

            // The input may be "code*amount". "abc*2.5" splits into two parts and adds the good
            // with amount 2.5. Input with no '*', with an empty part after it, or with more than
            // one '*' falls to the else branch and adds 1.
            var inputArr = keyWord.Split('*');
            var weightKw = 0.0m;
            if (inputArr != null && inputArr.Length == 2 && !string.IsNullOrEmpty(inputArr[1]))
            {
                // If the amount does not parse, nothing is added, but the keyword is still cleared
                // below.
                if (decimal.TryParse(inputArr[1], out weightKw))
                {
                    if (weightKw < 0)
                    {
                        // A negative amount becomes 1. Zero is passed through as it is.
                        weightKw = 1;
                    }
                    // The final true marks the amount as a weight. The else branch passes false
                    // with a count of 1.
                    FoodClickAction(CurrentPageGoods[0], weightKw, true);
                }
            }
            else
            {
                FoodClickAction(CurrentPageGoods[0], 1, false);
            }
            // Every path out of this method clears the keyword box.
            CurrentKeyWord = "";
        }

        void HistoryGiveSubmit(SortableObservableCollection<HistoryGoodDTOViewModel> models)
        {
            // The history lines are handed to ModifyHistory unchanged. Its meaning comes from the
            // flag and the two string arguments.
            ModifyHistory(models.ToList(), false, "0", "");
        }

        void AddGiveSubmit(SortableObservableCollection<HistoryGoodDTOViewModel> models)
        {
            models.ToList().ForEach(model =>
            {
                // Each field is copied into a new line with a fresh GUID as Sn, so the given line
                // gets its own identity apart from the line it came from.
                var addModel = new HistoryGoodDTOViewModel()
                {
                    Action = model.Action,
                    AlterPrice = model.AlterPrice,
                    CategoryId = model.CategoryId,
                    CategoryName = model.CategoryName,
                    CurrentCancelNumber = model.CurrentCancelNumber,
                    CurrentNumber = model.CurrentNumber,
                    GoodId = model.GoodId,
                    Goods_type = model.Goods_type,
                    GoodSn = model.GoodSn,
                    Icon = model.Icon,
                    Id = model.Id,
                    IsCancelGive = model.IsCancelGive,
                    IsGive = model.IsGive,
                    IsHuaCai = model.IsHuaCai,
                    IsModify = model.IsModify,
                    IsNotHistory = model.IsNotHistory,
                    KindId = model.KindId,
                    Mark = model.Mark,
                    Name = model.Name,
                    Number = model.Number,
                    Price = model.Price,
                    RetailNumber = model.RetailNumber,
                    Sn = Guid.NewGuid().ToString(),
                    Status = model.Status,
                    Unit = model.Unit,
                    ViewTag = model.ViewTag,
                    Weight = model.Weight
                };

                // A line with a changed price goes back to the stored SellPrice, on both the
                // source and the copy, before it is given away.
                if (model.AlterPrice)
                {
                    var goodInfo = GoodsDataService.GetGoodById(model.GoodId, false);
                    if (goodInfo != null)
                    {
                        model.Price = goodInfo.SellPrice;
                        model.AlterPrice = false;
                        addModel.Price = goodInfo.SellPrice;
                        addModel.AlterPrice = false;
                    }
                }

                var dynamicView = addModel.ViewTag as DynamicViewModel;
                // Each new line gets the next _sortIndex value. The counter increases on every
                // call and is reset only when a saved order is loaded.
                if (dynamicView.propertyDictionary.ContainsKey("Index"))
                {
                    dynamicView.propertyDictionary["Index"] = _sortIndex++;
                }
                else
                {
                    dynamicView.propertyDictionary.Add("Index", _sortIndex++);
                }

                // This takes the given quantity out of the matching unsaved, non-given line of the
                // same good and kind. For example, Number "3" with "1" given becomes "2".
                if (CurrentGoods.Any(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory && !x.IsGive))
                {
                    var currentGood = CurrentGoods.First(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory && !x.IsGive);
                    currentGood.Number = (int.Parse(currentGood.Number) - int.Parse(addModel.Number)).ToString();
                    addModel.ChooseGoodsDetail = currentGood.ChooseGoodsDetail;
                    addModel.Reminder_Status = currentGood.Reminder_Status;
                    // The line is removed only when its count is exactly "0". A larger gift leaves
                    // a negative count in the list.
                    if (currentGood.Number.Equals("0"))
                    {
                        CurrentGoods.Remove(currentGood);
                        UpdateSecondScreenOrder(int.Parse(currentGood.GoodId));
                    }
                }
                // If a given line for the same good, kind and saved state already exists, the
                // quantity is added to it. Otherwise the copy is added as a new line.
                if (CurrentGoods.ToList().Any(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == addModel.IsNotHistory && x.IsGive))
                {
                    var currentGood = CurrentGoods.ToList().First(x => x.GoodId == addModel.GoodId && x.KindId == addModel.KindId && x.IsNotHistory == addModel.IsNotHistory && x.IsGive);
                    currentGood.Number = (int.Parse(currentGood.Number) + int.Parse(addModel.Number)).ToString();
                }
                else
                {
                    CurrentGoods.Add(addModel);
                    // Sorting by Index descending puts the line with the highest index, the
                    // newest, at the top.
                    CurrentGoods.Sort(c => c.ViewTag.Index, System.ComponentModel.ListSortDirection.Descending);
                }
            });
            CalOrderAmount();
            DishesViewVisible = Visibility.Collapsed;
        }

        void ClearWinformData()
        {
            // When _canClearUI is false, the screen keeps its data and order id.
            if (_canClearUI)
            {
                ClearUIData();
                // "0" means no saved order, which LoadHistoryOrderInfo checks before fetching
                // anything.
                _orderId = "0";
                IsShowSn = Visibility.Collapsed;
                CheckoutTipText = "";
            }
        }

        void LoadHistoryOrderInfo()
        {
            // InitData runs before anything else. For order "0" that is the only work done.
            InitData();
            if (_orderId == "0")
            {

            }
            else
            {
                // _orderId must be numeric here, or int.Parse throws.
                var historyOrderResultInfo = OrderLogic.Instance.GetKCOrderInfo(int.Parse(_orderId));
                if (historyOrderResultInfo == null)
                {
                    HttpBaseHelper.Instance.ShowMessage("获取历史订单数据错误", "提示");
                }
                else
                {
                    RespondGetHistoryGoodDTOViewModel = ExcuteExtenssion.Map(RespondGetHistoryGoodDTOViewModel, historyOrderResultInfo.RespondGetHistoryGoodInfo);
                    SnackInfo = historyOrderResultInfo.SnacksInfo;
                    OrderInfo = historyOrderResultInfo.OrderInfo;
                    // Indexes restart at 0 for each loaded order, so the first ordered good gets
                    // the lowest index.
                    _sortIndex = 0;
                    RespondGetHistoryGoodDTOViewModel.Goods.ToList().ForEach(x =>
                    {
                        //套餐情况
                        if (x.Chooses != null && x.Chooses.Count > 0)
                        {
                            // A set meal that has chosen parts is rebuilt from the good's
                            // component detail so the chooser shows the saved choices.
                            if (x.ChooseGoodsDetail == null)
                            {
                                x.ChooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                            }
                            var set = FoodSetConveter.ToFoodSet(GoodsLogic.Instance.GetComponentDetail(int.Parse(x.GoodId)));
                            if (set != null)
                            {
                                SetChooserService.FillRemarks(set, x.Mark);
                                
                                // Only parts from non-fixed groups can be chosen, so the saved
                                // choices are matched against those alone, by detail Id.
                                var children = set.Children.Where(p => !p.IsFixed).SelectMany(p => p.Children).ToList();
                                
                                foreach (var choose in x.Chooses)
                                {
                                    var number = int.Parse(choose.CountInfo.Count);
                                    var child = children.Find(b => b.Id == choose.DetailInfo.Id);
                                    if (child != null)
                                    {
                                        child.Count = number;
                                        // In a group that allows one choice, the matched part is
                                        // also marked as checked.
                                        if (child.Parent.AvaliableCount == 1)
                                        {
                                            child.IsChecked = true;
                                        }
                                    }
                                }
                                
                                x.ViewTag.FoodSet = set;
                                // The set count comes from the line's Number, which must be an
                                // integer string.
                                x.ViewTag.SetCount = int.Parse(x.Number);
                            }
                            else
                            {
                                // When no set definition is found, the choices are turned into
                                // plain detail rows. This happens only when the detail list is
                                // still empty, so reloading does not add them twice.
                                if (x.Chooses != null && !x.ChooseGoodsDetail.Any())
                                {
                                    foreach (var choose in x.Chooses)
                                    {
                                        var number = int.Parse(choose.CountInfo.Count);
                                        x.ChooseGoodsDetail.Add(new OrderGoodDetailInfoDTOViewModel()
                                        {
                                            Id = choose.DetailInfo.Id,
                                            KindsId = choose.DetailInfo.KindsId,
                                            Name = choose.DetailInfo.Name,
                                            Count = number,
                                            Unit = choose.DetailInfo.Unit,
                                            InitCount = number,
                                            CategoryID = choose.DetailInfo.CategoryID,
                                            CategoryName = choose.DetailInfo.CategoryName
                                        });
                                    }
                                }
                            }
                        }

                        //商品是否可以出杯
                        if (_totalFoodList != null)
                        {
                            // A GoodId that does not parse leaves gId at 0, and normally no good
                            // matches.
                            int gId = 0;
                            int.TryParse(x.GoodId, out gId);
                            // Lookup here is by numeric Id, unlike GetWeightByUnit, which matches
                            // on GoodSn.
                            var goodInfo = _totalFoodList.FirstOrDefault(p => p.Id == gId);
                            if (goodInfo != null)
                            {
                                x.JoinStore = goodInfo.JoinStore;
                            }
                        }

                        //先点先出
                        x.ViewTag.Index = _sortIndex++;
                        // The given and changed-price flags are rebuilt from the saved Icon values
                        // "give" and "change".
                        x.IsGive = (x.Icon == "give");
                        x.AlterPrice = (x.Icon == "change");
                    });

                    if (CurrentGoods != null)
                    {
                        // The whole list is replaced, not merged, and only when CurrentGoods
                        // already exists.
                        CurrentGoods=new SortableObservableCollection<HistoryGoodDTOViewModel>(RespondGetHistoryGoodDTOViewModel.Goods);
                        // BeginInvoke queues UpdateGoodsNum(0) on the dispatcher to run after the
                        // current work, so it sees the new collection.
                        Dispatcher.BeginInvoke(new Action(() => { UpdateGoodsNum(0); }));
                    }

                    CalOrderAmount();
                    UpdateBtnsVisibility();
                }
            }
        }
    }
}
