/*
 * Rebuilds the order cart from a saved order and resets cart display state. LoadSnackHistoryGoods
 * matches each order line against _totalFoodList, builds its display name and gift or price-change
 * icon, restores any set-meal choices fetched over HTTP, and adds a HistoryGoodDTOViewModel to
 * CurrentGoods. It then sorts the cart, queues a goods-count refresh on the dispatcher and
 * recalculates the total. It shares _hangOrderId, _orderId, _isChangeFee and _sortIndex with the
 * rest of the class. InitData empties the totals, search keyword and cart by replacing
 * CurrentGoods with a new collection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Interop;

using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.GoodsModel;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Threading;
using Binding = System.Windows.Data.Binding;
using LorveZo.DataTransportObject.Hall;
using LorveZo.WpfClient.Business;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;
using WpfClient.Modules.HallModule.DataService;
using Microsoft.Practices.Prism.Regions;
using WpfClient.Modules.HallModule.ViewModel.SetChooser;
using UrlPath = LorveZo.DataTransportObject.UrlPath;
namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        #region ---快餐厅模式相关--------

        /// <summary>
        /// isGuaDan selects hung-order handling; when it is false the order id is also kept in
        /// _orderId and _isChangeFee is cleared.
        /// </summary>
        private void LoadSnackHistoryGoods(RespondGdInfoDTOViewModel model, bool isGuaDan)
        {
            if (model == null) return;
            DishesViewVisible = Visibility.Collapsed;
            _hangOrderId = model.Id.ToString();
            _isChangeFee = !isGuaDan;
            if (!isGuaDan)
            {
                _orderId = model.Id.ToString();
            }

            model.Order.ToList().ForEach(x =>
            {
                // Order lines whose GoodsId is not in _totalFoodList are skipped without being
                // added; Convert.ToInt32 throws if GoodsId is not numeric.
                var find = _totalFoodList.FirstOrDefault(y => y.Id == Convert.ToInt32(x.GoodsId));
                if (find != null)
                {
                    var unit = find.Unit;
                    var name = find.Name;
                    var kinds = GetKindsByGoodsId(find.Id);
                    // Goods with kinds show the matched kind's AttrName in brackets, e.g. a name
                    // of "Tea" with AttrName "Large" becomes "Tea(Large)"; an unmatched KindsId
                    // leaves the plain name.
                    if (kinds.Any())
                    {
                        var kindsModel = kinds.FirstOrDefault(z => z.Id == x.KindsId);
                        if (kindsModel != null)
                        {
                            name = name + "(" + kindsModel.AttrName + ")";
                        }
                    }
                    var isGiveFood = "none";
                    if (isGuaDan)
                    {
                        // Hung orders check the gift flag first, so a line flagged as both given
                        // and price-altered shows "give".
                        if (x.IsGive != null && x.IsGive != "0")
                        {
                            isGiveFood = "give";
                        }
                        else if (x.AlertPrice != null && x.AlertPrice.Equals("1"))
                        {
                            isGiveFood = "change";
                        }
                    }

                    else
                    {
                        // Outside hung orders any IsGive other than "0", including null, is
                        // treated as a gift.
                        isGiveFood = x.IsGive != "0" ? "give" : "none";
                    }
                    var chooses = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                    if (x.Chooses != null && x.Chooses.Any())
                    {
                        var request = string.Format("goods_id={0}", x.GoodsId);
                        ChooseableFoodSet foodSet = null;
                        // foodSet is used only if the callback has set it by the time Respond
                        // returns; otherwise the line falls through with an empty choice list.
                        HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPath.UrlPathInfo.Instance.GetComponentDetail, request, t =>
                        {
                            foodSet = FoodSetConveter.ToFoodSet(t);
                        });
                        if (foodSet != null)
                        {
                            SetChooserService.FillRemarks(foodSet, x.Mark);
                            // Only children of non-fixed groups are searched, so saved choices
                            // that match nothing here keep no count.
                            var flatFoods = foodSet.Children.Where(p => !p.IsFixed).SelectMany(p => p.Children).ToList();
                            foreach (var choose in x.Chooses)
                            {
                                var b = flatFoods.Find(pp => pp.Id == choose.Id);
                                if (b != null)
                                {
                                    var count = choose.Count;
                                    b.Count = count;
                                    // In a group that allows a single choice the restored item is
                                    // also checked.
                                    if (b.Parent.AvaliableCount == 1)
                                    {
                                        b.IsChecked = true;
                                    }
                                }
                            }
                            x.ViewTag.FoodSet = foodSet;
                            // int.Parse throws if Number is not an integer string.
                            x.ViewTag.SetCount = int.Parse(x.Number);
                            if (find.HasComponent)
                            {
                                chooses = SetChooserService.GetComponentGoods(find.Id, foodSet.Children);
                            }

                        }
                    }
                    else
                    {
                        if (find.HasComponent)
                        {
                            chooses = SetChooserService.GetComponentGoods(find.Id);
                        }
                    }
                    // Each added line takes the next _sortIndex, so later order lines get larger
                    // indices.
                    x.ViewTag.Index = _sortIndex++;

                    var good = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        AlterPrice = false,
                        CategoryId = x.CategoryId,
                        CategoryName = x.CategoryName,
                        ChooseGoodsDetail = chooses,
                        CurrentNumber = x.Number,
                        GoodId = x.GoodsId,
                        Goods_type = find.Goods_type,
                        GoodSn = find.GoodSn,
                        Icon = isGiveFood,
                        Id = x.Id,
                        IsGive = isGiveFood == "give",
                        IsNotHistory = isGuaDan,
                        KindId = x.KindsId,
                        Mark = x.Mark,
                        Name = name,
                        Number = x.Number,
                        Price = x.Price,
                        Reminder_Status = x.Reminder_Status,
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = unit,
                        ViewTag = x.ViewTag,
                        Weight = x.Weight,
                       
                    };
                    // JoinStore is copied from the catalogue entry with the same parsed id; a
                    // GoodId that fails to parse looks up id 0.
                    if (_totalFoodList != null)
                    {
                        int gId = 0;
                        int.TryParse(good.GoodId, out gId);
                        var currentGood = _totalFoodList.FirstOrDefault(p => p.Id == gId);
                        if (currentGood != null)
                        {
                            good.JoinStore = currentGood.JoinStore;
                        }
                    }
                    CurrentGoods.Add(good);
                }
            });

            // Sorting descending by the index puts the last loaded line first, e.g. indices 5, 6,
            // 7 display as 7, 6, 5.
            CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
            // UpdateGoodsNum is queued and runs after CalOrderAmount has already finished below.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateGoodsNum(0);
            }));
            CalOrderAmount();
        }



        #endregion

        /// <summary>
        /// Replacing CurrentGoods, rather than clearing it, means anything bound to the old
        /// collection no longer sees cart changes.
        /// </summary>
        private void InitData()
        {
            TotalOrderCount = "0";
            OrderTotalPrice = "0";            
            CurrentKeyWord = "";
            CurrentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            IsShowSn = Visibility.Collapsed;
            DishesViewVisible = Visibility.Collapsed;
            IsShowMoreCheckOutButtons = false;
        }
    }
}
