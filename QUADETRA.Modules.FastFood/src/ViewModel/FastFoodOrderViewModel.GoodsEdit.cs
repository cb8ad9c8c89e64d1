/*
 * Partial of the fast-food order view model that edits dish lines in the observable CurrentGoods
 * list: it undoes a pending gift, applies an edit dialog's values, and deletes a line. Lines with
 * IsNotHistory set are pending and not yet submitted; the others come from the order's history. An
 * edited history dish never changes in place; its extra quantity goes onto a matching pending line
 * or a new one. Each edit ends by recalculating the order amount with CalOrderAmount and
 * collapsing DishesViewVisible; gift and delete changes also refresh the second screen for that
 * good.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using DtoMapDtoModel;
using LorveZo.Tool.DataTool;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Service.Core.Entity;
using LorveZo.Tool;
using System.Windows.Controls;
using MiviDor;
using Newtonsoft.Json;
using WpfClient.Modules.HallModule.ViewModel;
using Microsoft.Practices.Prism.Events;

namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// 快餐点菜viewmodel
    /// </summary>
    public partial class FastFoodOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Only a pending line with the same good and kind that is marked as a gift is reverted;
        /// history lines stay as they are.
        /// </summary>
        private void CancelAddGive(HistoryGoodDTOViewModel model)
        {
            if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory && x.IsGive))
            {
                HistoryGoodDTOViewModel pendingGive = CurrentGoods.FirstOrDefault(X => X.GoodId == model.GoodId && X.KindId == model.KindId && X.IsNotHistory && X.IsGive);
                if (pendingGive != null)
                {
                    // The icon comes from the passed model, so the line shows whatever marker the
                    // caller chose, while IsGive is cleared.
                    pendingGive.Icon = model.Icon;
                    pendingGive.IsGive = false;
                    // GoodId is parsed with int.Parse, so a non-numeric id throws FormatException
                    // here.
                    UpdateSecondScreenOrder(int.Parse(model.GoodId));
                }
            }
        }

        /// <summary>
        /// 修改菜单项
        /// </summary>
        /// <param name="model"></param>
        private void ModifyGoods(HistoryGoodDTOViewModel model)
        {
            HistoryGoodDTOViewModel newGoods = new HistoryGoodDTOViewModel();

            // A mark that is null or only spaces is stored as null; otherwise spaces are trimmed
            // from both ends, so "  hot " becomes "hot".
            currentFoodModel.Mark = model.Mark == null || model.Mark.Trim(' ') == "" ? null : model.Mark.Trim(' ');

            // An empty or null option list keeps the line's current option details.
            if (model.ChooseGoodsDetail!=null&&model.ChooseGoodsDetail.Any())
            {
                currentFoodModel.ChooseGoodsDetail = model.ChooseGoodsDetail;
            }
            // CurrentNumber is the quantity added in the dialog; int.Parse throws if it is not
            // numeric.
            int cNumber = int.Parse(model.CurrentNumber);
            //快餐菜单修改（点菜或进账）
            if (currentFoodModel.IsNotHistory)
            {
                // The new quantity is the model's Number plus the added count, e.g. Number "2" and
                // CurrentNumber "1" give "3".
                currentFoodModel.Number = (int.Parse(model.Number) + int.Parse(cNumber.ToString())).ToString();
                currentFoodModel.Price = model.Price;
                currentFoodModel.Icon = model.Icon;
                currentFoodModel.AlterPrice = model.AlterPrice;
                currentFoodModel.Weight = model.Weight;

                // The catalogue entry is used only to decide whether the edited price is a
                // standard one.
                GoodsModel goodInfo = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(model.GoodId));

                //修改进账的赠菜操作
                if (goodInfo != null)
                {
                    List<GoodsKindModel> neKindList = GetKindsByGoodsId(goodInfo.Id);

                    // With no kinds, the base SellPrice is the standard price; with kinds, any
                    // kind's price counts. A matching price clears the altered-price marker.
                    if (!neKindList.Any())
                    {
                        if (goodInfo.SellPrice == model.Price && !model.IsGive)
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {
                        if (neKindList.Any(x => x.Price == model.Price))
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                }
            }
            else
            {
                //修改历史订单的菜，分2种情况，1.菜单中中已有修改的菜，2，进账只能修改为新菜，赠与改价都支持
                if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory))
                {
                    // First is safe here because the Any check above just found a match.
                    HistoryGoodDTOViewModel tempFood = CurrentGoods.First(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory);
                    // The added count goes onto the existing pending line, e.g. "2" plus 1 becomes
                    // "3"; when the model itself is pending, the next step overwrites this with
                    // the model's Number plus the count.
                    tempFood.Number = (int.Parse(tempFood.Number) + int.Parse(cNumber.ToString())).ToString();

                    if (model.IsNotHistory)
                    {
                        tempFood.Number = (int.Parse(model.Number) + int.Parse(cNumber.ToString())).ToString();

                    }
                }
                else
                {
                    // The new pending line gets a fresh GUID Sn, so DeleteGood can tell it apart
                    // from other lines for the same dish, and takes the current _sortIndex before
                    // it is incremented.
                    newGoods = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        ChooseGoodsDetail = model.ChooseGoodsDetail,
                        CurrentNumber = "1",
                        GoodId = model.GoodId,
                        Goods_type = model.Goods_type,
                        GoodSn = model.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        KindId = model.KindId,
                        Name = model.Name,
                        Number = "1",
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = model.Unit,
                        ViewTag = { Index = _sortIndex++ },
                        Weight = "0"
                    };
                }
                // The edited price is stored on the selected line, while the new pending line's
                // price comes from the catalogue below.
                currentFoodModel.Price = model.Price;
                GoodsModel goodInfo = _totalFoodList.FirstOrDefault(x => x.Id == Convert.ToInt32(model.GoodId));

                if (goodInfo != null)
                {
                    List<GoodsKindModel> neKindList = GetKindsByGoodsId(goodInfo.Id);

                    if (!neKindList.Any())
                    {
                        // A dish with no kinds takes its catalogue SellPrice for the added line.
                        newGoods.Price = goodInfo.SellPrice;
                        if (goodInfo.SellPrice == model.Price&&!model.IsGive)
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }
                    }
                    else
                    {                        
                        if (neKindList.Any(x => x.Price == model.Price && !model.IsGive))
                        {
                            currentFoodModel.Icon = "none";
                            currentFoodModel.AlterPrice = false;
                        }

                        // A kind price is used only when the selected line's KindId is one of this
                        // good's kinds; a gift line is priced "0".
                        if (neKindList.Any(x => x.Id == currentFoodModel.KindId))
                        {
                            if (newGoods.IsGive)
                            {
                                newGoods.Price = "0";
                            }
                            else
                            {
                                newGoods.Price = neKindList.First(x => x.Id == currentFoodModel.KindId).Price;
                            }
                        }
                    }
                }
                //如果有同样的菜存在就不新增
                if (!CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory))
                {
                    // The line's Number is set to the added count, and a count of zero adds
                    // nothing.
                    newGoods.Number = (int.Parse(cNumber.ToString())).ToString();
                    if (newGoods.Number != "0")
                    {
                        CurrentGoods.Add(newGoods);
                        // Sorting by ViewTag.Index descending puts the most recently added lines
                        // first.
                        this.CurrentGoods.Sort<object>(c => c.ViewTag.Index, ListSortDirection.Descending);
                    }
                }
            }
            // The order total is recalculated after every edit path, whether or not a line was
            // added.
            CalOrderAmount();

            DishesViewVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// 删除菜品
        /// </summary>
        /// <param name="model"></param>
        private void DeleteGood(HistoryGoodDTOViewModel model)
        {
            // Matching also on Sn and on IsNotHistory equal to the model's removes only that exact
            // line, not every line of the same dish.
            if (CurrentGoods.Any(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn))
            {
                // Find runs on a copy of the list but returns the same object held in
                // CurrentGoods, so the Remove that follows works on it.
                HistoryGoodDTOViewModel g = CurrentGoods.ToList().Find(x => x.GoodId == model.GoodId && x.KindId == model.KindId && x.IsNotHistory == model.IsNotHistory && x.Sn == model.Sn);

                CurrentGoods.Remove(g);

                CalOrderAmount();

                DishesViewVisible = Visibility.Collapsed;

                // The second screen is refreshed only after removal and recalculation, so it shows
                // the updated order.
                UpdateSecondScreenOrder(int.Parse(model.GoodId));
            }
        }
    }
}
