/*
 * Turns a dish-click message into lines on the order ticket. It finds the goods in _totalFoodList,
 * builds a remark string and, for each chosen spec (or once for a dish without specs), either
 * raises the quantity of a matching unsubmitted line in CurrentGoods or adds a new one. New lines
 * take _sortIndex in turn and share _defaultOrderId. The ticket is then re-sorted, the dish view
 * hidden, totals recalculated, the second screen refreshed and the weight dialog opened.
 */
using AutoMapper;
using DtoMapDtoModel;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool.EventDefine;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using LorveZo.Service.Business;
using System.ComponentModel;
using AForge.Video.DirectShow;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Drawing;
using System.Windows.Threading;
using System.Reactive.Concurrency;
using System.Windows.Interop;
using System.ComponentModel.DataAnnotations;
namespace WpfClient.Modules.HallModule.ViewModel
{
    /// <summary>
    /// 此处为桌台点菜页，显示为菜单桌面
    /// </summary>
    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// 种类点击时召唤的委托 将种类添加至小票栏中
        /// </summary>
        /// <param name="a"></param>
        private void KindCallBackNormalFoodClickAction(WpfClientMessageEventArg a)
        {
            List<GoodsKindModel> kindList = a.MessageData.KindList;
            // A message that says the dish has specs but carries none adds nothing to the ticket.
            if (a.MessageData.HasKind && !kindList.Any())
            {
                return;
            }

            List<GoodsRemarkModel> remarkList = a.MessageData.RemarkList;
            // Remark names are joined with ";" and given a trailing ";", e.g. "Less salt" and "No
            // ice" become "Less salt;No ice;". With no remarks there is no trailing separator. The
            // result is compared exactly against each line's Mark below.
            string remarks = string.Join(";", remarkList.Select(s => s.Name));
            if (!string.IsNullOrEmpty(remarks))
            {
                remarks += ";";
            }

            var goodsId = a.MessageData.GoodsId;
            // First throws if no goods has this id, so the id must be in the loaded food list.
            GoodsModel model = _totalFoodList.First(y => y.Id == Convert.ToInt32(goodsId));

            var orderGoods = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            if (model.HasComponent)
            {
                // This one component collection is assigned to every line created in this call.
                orderGoods = SetChooserService.GetComponentGoods(model.Id, null);
            }

            HistoryGoodDTOViewModel currentGood = null;
            // Every line created in the loop overwrites currentGood, so only the last new line
            // reaches OpenWeightDialog. If every spec merges into an existing line, currentGood
            // stays null.
            if (kindList.Any())
            {
                //规格选择
                kindList.ForEach(x =>
                {
                    // A line merges only with an unsubmitted line of the same goods, spec and
                    // remark string. Weighed goods never merge, so each click on them adds its own
                    // line.
                    var existGood = CurrentGoods.FirstOrDefault(p => Convert.ToInt32(p.GoodId) == model.Id
                                                                      && p.KindId == x.Id
                                                                      && p.IsNotHistory
                                                                      && p.Goods_type != "is_weight"
                                                                      && p.Mark == remarks);
                    if (existGood != null)
                    {
                        // Quantities are summed as doubles, e.g. "2" plus "1.5" gives "3.5".
                        existGood.Number = (double.Parse(existGood.Number) + double.Parse(x.CurrentNumber)).ToString();
                    }
                    else
                    {
                        // The spec's name goes in brackets after the dish name, and its price is
                        // used instead of SellPrice. Weighed goods start at a quantity of 1.
                        currentGood = new HistoryGoodDTOViewModel
                        {
                            Action = "ADD",
                            ChooseGoodsDetail = orderGoods,
                            CurrentNumber = "1",
                            GoodId = model.Id.ToString(),
                            Goods_type = model.Goods_type,
                            GoodSn = model.GoodSn,
                            Icon = "none",
                            Id = _defaultOrderId,
                            Index = _sortIndex++,
                            IsGive = false,
                            IsHuaCai = false,
                            IsNotHistory = true,
                            KindId = x.Id,
                            Mark = remarks,
                            Name = string.Format("{0}({1})", model.Name, x.AttrName),
                            Number = model.Goods_type == "is_weight" ? "1" : x.CurrentNumber,
                            Price = x.Price,
                            Status = "",
                            Unit = model.Unit,
                            Weight = "0",
                            JoinStore = model.JoinStore,
                            Has_Component = model.HasComponent ? 1 : 0
                        };
                        CurrentGoods.Add(currentGood);
                    }
                });
            }
            else
            {
                // Without specs the kind is not compared, and the goods id from the message is
                // matched directly.
                var existGood = CurrentGoods.FirstOrDefault(p => Convert.ToInt32(p.GoodId) == goodsId
                                                                  && p.IsNotHistory
                                                                  && p.Goods_type != "is_weight"
                                                                  && p.Mark == remarks);
                if (existGood != null)
                {
                    // Integer parsing is used here, so the Number of a merged line must hold
                    // whole-number text.
                    existGood.Number = (int.Parse(existGood.Number) + a.MessageData.AddNumber).ToString();
                }
                else
                {
                    // The price is SellPrice, and the quantity is the message's AddNumber unless
                    // the goods is weighed.
                    currentGood = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        ChooseGoodsDetail = orderGoods,
                        CurrentNumber = "1",
                        GoodId = model.Id.ToString(),
                        Goods_type = model.Goods_type,
                        GoodSn = model.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        Index = _sortIndex++,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        Mark = remarks,
                        Name = model.Name,
                        Number = model.Goods_type == "is_weight" ? "1" : a.MessageData.AddNumber.ToString(),
                        Price = model.SellPrice,
                        Status = "",
                        Unit = model.Unit,
                        Weight = "0",
                        JoinStore = model.JoinStore,
                        Has_Component = model.HasComponent ? 1 : 0
                    };
                    CurrentGoods.Add(currentGood);
                }
            }

            // Index rises with each new line, so a descending sort puts the newest line at the top
            // of the ticket.
            CurrentGoods.Sort(c => c.Index, ListSortDirection.Descending);
            DishesViewVisible = Visibility.Collapsed;
            CalOrderAmount();
            UpdateSecondScreenOrder(model.Id);
            // currentGood may be null here, when the click only added to existing lines.
            OpenWeightDialog(currentGood);
        }
    }
}
