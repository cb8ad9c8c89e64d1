/*
 * Adds a tapped dish to the current fast-food order from a message that carries the good's id, its
 * chosen kinds, its remarks and a quantity. The good's catalogue entry is looked up in
 * _totalFoodList, and any set-meal components are fetched once and shared by every new line. A
 * line that is not a weighed good and matches an existing unsent line with the same good and
 * remarks is merged into that line. Otherwise a new line is appended. The list is then re-sorted,
 * the order total and second-screen display are refreshed, and a weight dialog is opened for the
 * last new line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using System.Collections.ObjectModel;
using System.Windows;
using LorveZo.SqlServiceHelper.Model;
using DtoMapDtoModel;
using System.Globalization;

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// 快餐点单
    /// </summary>
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Handles a dish-click message; a line added during this call is kept in currentGood so
        /// the weight dialog can be opened for it at the end.
        /// </summary>
        private void KindCallBackNormalFoodClickAction(WpfClientMessageEventArg a)
        {
            HistoryGoodDTOViewModel currentGood = null;
            List<GoodsKindModel> kindlist = a.MessageData.KindList;
            List<GoodsRemarkModel> remarkList = a.MessageData.RemarkList;
            // A dish that needs a kind but arrives with none selected is ignored, so nothing is
            // added.
            if (a.MessageData.HasKind && !kindlist.Any())
                return;

            var goodsId = a.MessageData.GoodsId;
            // Remark names become one string with a trailing separator, for example "Spicy" and
            // "NoOnion" give "Spicy;NoOnion;", while no remarks give "". Merging compares this
            // string exactly, so the same remarks in another order make a separate line.
            string remarks = string.Join(";", remarkList.Select(s => s.Name));
            if (!string.IsNullOrEmpty(remarks))
            {
                remarks += ";";
            }

            // First throws if the id is not in the catalogue.
            var model = _totalFoodList.First(y => y.Id == Convert.ToInt32(goodsId));

            //对套餐组成商品和原料
            ObservableCollection<OrderGoodDetailInfoDTOViewModel> orderGoods = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            if (model.HasComponent)
            {
                // Every new line created below gets this same collection as its component detail.
                orderGoods = SetChooserService.GetComponentGoods(model.Id, null);
            }
            if (kindlist.Any())
            {
                // Each selected kind is merged into an existing line or becomes its own line.
                kindlist.ForEach(x =>
                {
                    //菜品已存在
                    var goodExist = CurrentGoods.FirstOrDefault(p => Convert.ToInt32(p.GoodId) == model.Id && p.KindId == x.Id && p.IsNotHistory && p.Goods_type != "is_weight" && p.Mark == remarks);
                    if (goodExist != null)
                    {
                        // Quantities are summed as doubles and written back with invariant
                        // formatting, so "1.5" plus "1" gives "2.5" whatever the UI culture.
                        goodExist.Number = (double.Parse(goodExist.Number) + double.Parse(x.CurrentNumber)).ToString(NumberFormatInfo.InvariantInfo);
                    }
                    else
                    {
                        // Weighed goods never match above, so they always land here with Number
                        // "1". _sortIndex grows with every new line, giving later lines a higher
                        // index.
                        currentGood = new HistoryGoodDTOViewModel
                        {
                            Action = "ADD",
                            CategoryId = model.CategoryId,
                            CategoryName = model.CategoryName,
                            ChooseGoodsDetail = orderGoods,
                            CurrentNumber = "1",
                            GoodId = "" + model.Id,
                            Goods_type = model.Goods_type,
                            GoodSn = model.GoodSn,
                            Icon = "none",
                            Id = _defaultOrderId,
                            IsGive = false,
                            IsHuaCai = false,
                            IsNotHistory = true,
                            KindId = x.Id,
                            Mark = remarks,
                            Name = string.Format("{0}({1})", model.Name, x.AttrName),
                            Number = model.Goods_type == "is_weight" ? "1" : x.CurrentNumber,
                            Price = x.Price,
                            Sn = Guid.NewGuid().ToString(),
                            Status = "",
                            Unit = model.Unit,
                            ViewTag = { Index = _sortIndex++ },
                            Weight = "0",
                            JoinStore = model.JoinStore
                        };
                        CurrentGoods.Add(currentGood);
                    }
                });
            }
            else
            {
                // With no kinds, the match is on good id, unsent status, not weighed and remarks
                // only.
                var fitem = CurrentGoods.FirstOrDefault(p =>
                            (Convert.ToInt32(p.GoodId) == goodsId)
                        && p.IsNotHistory
                        && p.Goods_type != "is_weight"
                        && p.Mark == remarks);
                if (fitem != null)
                {
                    // Here the quantity is parsed as an integer and AddNumber is added to it.
                    fitem.Number = (int.Parse(fitem.Number) + a.MessageData.AddNumber).ToString();
                }
                else
                {
                    currentGood = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        ChooseGoodsDetail = orderGoods,
                        CurrentNumber = "1",
                        GoodId = "" + model.Id,
                        Goods_type = model.Goods_type,
                        GoodSn = model.GoodSn,
                        Icon = "none",
                        IsHuaCai = false,
                        IsGive = false,
                        Id = _defaultOrderId,
                        IsNotHistory = true,
                        Mark = remarks,
                        Name = model.Name,
                        Number = model.Goods_type == "is_weight" ? "1" : a.MessageData.AddNumber.ToString(),
                        Price = model.SellPrice,
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = model.Unit,
                        ViewTag = { Index = _sortIndex++ },
                        Weight = "0",
                        JoinStore = model.JoinStore
                    };
                    CurrentGoods.Add(currentGood);
                }
            }

            //排序点菜
            CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);
            // By this point the descending sort on ViewTag.Index has put the newest line first.
            // The dish picker is then collapsed before the totals and the second screen are
            // refreshed.
            DishesViewVisible = Visibility.Collapsed;
            //统计总价
            CalOrderAmount();
            //二屏信息
            UpdateSecondScreenOrder(model.Id);
            //计重菜出重
            if (currentGood != null)
            {
                // Only the last line created is passed on. A merged quantity leaves currentGood
                // null, so no dialog opens.
                OpenWeightDialog(currentGood);
            }
        }
    }
}
