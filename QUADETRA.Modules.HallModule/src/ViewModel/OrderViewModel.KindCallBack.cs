/*
 * Adds a picked dish, with its chosen kinds and remarks, to the current order lines. The dish is
 * found in _totalFoodList and its component goods are fetched if it has any. Each kind, or the
 * plain dish when no kinds are chosen, either adds to a matching open line or becomes a new
 * HistoryGoodDTOViewModel. The list is then re-sorted newest first, the dish picker is hidden,
 * totals and the second screen are refreshed, and the last new line is passed to OpenWeightDialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DtoMapDtoModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.HallModule.DataService;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        void KindCallBackNormalFoodClickAction(WpfClientMessageEventArg a)
        {
            HistoryGoodDTOViewModel currentGood = null;
            var kindList = (List<GoodsKindModel>)a.MessageData.KindList;
            var remarkList = (List<GoodsRemarkModel>)a.MessageData.RemarkList;
            // A dish flagged as having kinds but sent with no kind selected changes nothing.
            if ((bool)a.MessageData.HasKind && !kindList.Any())
            {
                return;
            }
            var goodsId = a.MessageData.GoodsId;
            // Remark names are joined with a trailing separator, e.g. "Spicy" and "No ice" give
            // "Spicy;No ice;", and no remarks give "". This string is both the line's Mark and
            // part of the match key, so only lines with identical remarks merge.
            var remarks = string.Join(";", remarkList.Select(s => s.Name));
            if (!string.IsNullOrEmpty(remarks))
            {
                remarks += ";";
            }
            // First throws if the id is not in _totalFoodList.
            var model = _totalFoodList.First(y => y.Id == Convert.ToInt32(goodsId));
            var orderGoods = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            if (model.HasComponent)
            {
                // The same component collection is assigned to every line this call creates.
                orderGoods = SetChooserService.GetComponentGoods(model.Id);
            }
            if (kindList.Any())
            {
                kindList.ForEach(x =>
                {
                    // An open line matches only with the same good, the same kind, IsNotHistory
                    // set, an identical Mark and a non-weighed type, so weighed goods always get a
                    // new line.
                    var viewGood = CurrentGoods.FirstOrDefault(p => Convert.ToInt32(p.GoodId) == model.Id && p.KindId == x.Id && p.IsNotHistory && p.Goods_type != "is_weight" && p.Mark == remarks);
                    if (viewGood != null)
                        viewGood.Number = (double.Parse(viewGood.Number) +
                                           double.Parse(x.CurrentNumber)).ToString(CultureInfo.InvariantCulture);
                    else
                    {
                        // Each new line is named after the dish plus the kind's AttrName and uses
                        // the kind's Price; a weighed dish starts at "1" whatever count was
                        // chosen.
                        currentGood = new HistoryGoodDTOViewModel()
                        {
                            Action = "ADD",
                            CategoryName = model.CategoryName,
                            CategoryId = model.CategoryId,
                            ChooseGoodsDetail = orderGoods,
                            CurrentNumber = "1",
                            GoodId = model.Id.ToString(),
                            Goods_type = model.Goods_type,
                            GoodSn = model.GoodSn,
                            Icon = "none",
                            Id = _defaultOrderId,
                            IsGive = false,
                            IsHuaCai = false,
                            IsNotHistory = true,
                            KindId = x.Id,
                            Mark = remarks,
                            Name = $"{model.Name}({x.AttrName})",
                            Number = model.Goods_type == "is_weight" ? "1" : x.CurrentNumber,
                            Price = x.Price,
                            Status = "",
                            Unit = model.Unit,
                            Weight = "0"
                        };
                        // _sortIndex grows with each new line, so the descending sort below puts
                        // the newest line first.
                        currentGood.ViewTag.Index = _sortIndex++;
                        currentGood.JoinStore = model.JoinStore;
                        currentGood.IsPrintKitchen = 0;
                        CurrentGoods.Add(currentGood);
                    }
                });
            }
            else
            {
                var viewGood = CurrentGoods.FirstOrDefault(p => Convert.ToInt32(p.GoodId) == goodsId && p.IsNotHistory && p.Goods_type != "is_weight" && p.Mark == remarks);
                if (viewGood != null)
                {
                    // Here the stored count is parsed as an integer, e.g. "3" plus AddNumber 2
                    // gives "5".
                    viewGood.Number = (int.Parse(viewGood.Number) + a.MessageData.AddNumber).ToString();
                }
                else
                {
                    currentGood = new HistoryGoodDTOViewModel()
                    {
                        Action = "ADD",
                        ChooseGoodsDetail = orderGoods,
                        CurrentNumber = "1",
                        CategoryId = model.CategoryId,
                        CategoryName = model.CategoryName,
                        GoodId = model.Id.ToString(),
                        Goods_type = model.Goods_type,
                        GoodSn = model.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        IsPrintKitchen = 0,
                        Mark = remarks,
                        Name = model.Name,
                        Number = model.Goods_type == "is_weight" ? "1" : (a.MessageData.AddNumber)
                        .ToString()
                    };
                    // Without a kind the price comes from the dish's SellPrice.
                    currentGood.Price = model.SellPrice;
                    currentGood.Status = "";
                    currentGood.Unit = model.Unit;
                    currentGood.Weight = "0";
                    currentGood.ViewTag.Index = _sortIndex++;
                    currentGood.JoinStore = model.JoinStore;
                    CurrentGoods.Add(currentGood);
                }
            }

            CurrentGoods.Sort((c => c.ViewTag.Index),
                ListSortDirection.Descending);
            DishesViewVisible = Visibility.Collapsed;
            /*1,计算用户当前消费总金额*/
            CalOrderAmount();
            //第二屏整单金额
            UpdateSecondScreenOrder(model.Id);
            // currentGood is set only when a line was created, so a call that only merged counts
            // opens no dialog; with several kinds only the last new line is passed.
            if (currentGood != null)
            {
                OpenWeightDialog(currentGood);
            }
        }
    }
}
