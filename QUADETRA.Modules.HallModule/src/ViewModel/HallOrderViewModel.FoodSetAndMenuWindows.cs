/*
 * Part of the hall order view model that opens the ordering sub-windows and adds dishes and set
 * meals to the current order. Each window is opened through PublishShowWindowMessage with a window
 * name and a payload, usually a filtered or rebuilt collection taken from CurrentGoods.
 * FoodClickAction routes a dish click to one of four paths: the temporary dish window, the
 * set-meal path, the kind and remark window, or an immediate add through NormalFoodClickAction.
 * SelectFoodSetFinishCallBack adds a chosen set meal as a new line. After an add, the code
 * recalculates the order amount and refreshes the second screen.
 */
#pragma warning disable 114
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using DtoMapDtoModel;
using UrlPathInfo = LorveZo.DataTransportObject.UrlPath.UrlPathInfo;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;
using WpfClient.Modules.HallModule.DataService;

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class HallOrderViewModel : ScViewModelBase
    {
        /// <summary>
        /// Does nothing for a null set, so neither the hint nor the window appears.
        /// </summary>
        private void ShowSelectFoodSetUI(ChooseableFoodSet foodSet)
        {
            if (foodSet != null)
            {
                // The header shows the set name followed by a hint that a long press cancels the
                // dish selection.
                EatingName = string.Format("{0}(长按可取消菜品选择)", foodSet.Name);
                PublishShowWindowMessage("SelectFoodSetUI", foodSet);
            }
        }

        /// <summary>
        /// Turns the set-meal choice carried by the message into a new order line, then re-sorts
        /// CurrentGoods and hides the dishes view.
        /// </summary>
        private void SelectFoodSetFinishCallBack(WpfClientMessageEventArg messageEvent)
        {
            var foodSet = messageEvent.MessageData.FoodSet;
            // Defaults to one set when the message has no SetCount entry.
            int addNumber = 1;

            // MessageData is only read as SetCount after checking it is a dictionary holding that
            // key, because reading a missing member would fail.
            var messageDictionary = messageEvent.MessageData as IDictionary<string, object>;
            if (messageDictionary != null && messageDictionary.ContainsKey("SetCount"))
            {
                addNumber = messageEvent.MessageData.SetCount;
            }
            // Matches by comparing the catalogue Id as a string with the set's string Id; an
            // unknown set returns before the amount or second screen is touched.
            var food = _totalFoodList.FirstOrDefault(f => f.Id.ToString() == foodSet.Id);
            if (food == null)
            {
                return;
            }
            // With a count of zero or less, no line is added, but the second screen, amount and
            // sort below still run.
            if (addNumber > 0)
            {
                ObservableCollection<OrderGoodDetailInfoDTOViewModel> chooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                // The explicit cast only accepts a ChooseableFoodSet or null, so the null check
                // after it covers the null case.
                ChooseableFoodSet chooseableFoodSet = (ChooseableFoodSet)foodSet;
                if (chooseableFoodSet != null && chooseableFoodSet.Children != null)
                {
                    // Component lines are built only when the set has children; otherwise the line
                    // carries an empty detail collection.
                    chooseGoodsDetail = SetChooserService.GetComponentGoods(food.Id, chooseableFoodSet.Children);
                }
                // _sortIndex is incremented twice here: if it is 10, the line's Index is 10,
                // ViewTag.Index is 11, and the next line starts at 12.
                var good = new HistoryGoodDTOViewModel
                {
                    Action = "ADD",
                    ChooseGoodsDetail = chooseGoodsDetail,
                    CurrentNumber = "1",
                    GoodId = food.Id.ToString(),
                    Goods_type = food.Goods_type,
                    GoodSn = food.GoodSn,
                    Icon = "none",
                    Id = _defaultOrderId,
                    Index = _sortIndex++,
                    IsGive = false,
                    IsHuaCai = false,
                    IsNotHistory = true,
                    Mark = SetChooserService.GetRemarks(chooseableFoodSet),
                    Name = food.Name,
                    Number = addNumber.ToString(),
                    Price = food.SellPrice,
                    Status = "",
                    Unit = food.Unit
                };
                //视图附加属性
                good.ViewTag.Index = _sortIndex++;
                good.ViewTag.HasComponent = true;
                good.ViewTag.FoodSet = foodSet;
                // Number and ViewTag.SetCount both hold the chosen set count, while CurrentNumber
                // stays "1".
                good.ViewTag.SetCount = addNumber;
                good.Has_Component = food.HasComponent ? 1 : 0;
                CurrentGoods.Add(good);
            }

            UpdateSecondScreenOrder(food.Id);

            CalOrderAmount();
            //菜品排序
            CurrentGoods.Sort(g => g.Index, ListSortDirection.Descending);
            DishesViewVisible = Visibility.Collapsed;
        }

        #region 换菜窗口

        /// <summary>
        /// 换菜
        /// </summary>
        private void ShowChangeOrderGoodsAgainWindow()
        {
            //清空点菜界面的菜品数量
            var currentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            // A null CurrentNumber is set to "0" on the live items before filtering, and only
            // lines already on the order (IsNotHistory false) are copied.
            CurrentGoods.ToList().ForEach(x =>
            {
                x.CurrentNumber = x.CurrentNumber ?? "0";
                if (!x.IsNotHistory)
                {
                    // The copy has no Unit, Goods_type or Weight, and ViewTag is assigned rather
                    // than cloned.
                    currentGoods.Add(new HistoryGoodDTOViewModel
                    {
                        Action = x.Action,
                        AlterPrice = x.AlterPrice,
                        CurrentCancelNumber = x.CurrentCancelNumber,
                        CurrentNumber = x.CurrentNumber,
                        GoodId = x.GoodId,
                        GoodSn = x.GoodSn,
                        Icon = x.Icon,
                        Id = x.Id,
                        IsCancelGive = x.IsCancelGive,
                        IsGive = x.IsGive,
                        IsHuaCai = x.IsHuaCai,
                        IsModify = x.IsModify,
                        IsNotHistory = x.IsNotHistory,
                        KindId = x.KindId,
                        Mark = x.Mark,
                        Name = x.Name,
                        Number = x.Number,
                        Price = x.Price,
                        RetailNumber = x.RetailNumber,
                        Status = x.Status,
                        ViewTag = x.ViewTag
                    });
                }
            });



            PublishShowWindowMessage("ChangeOrderGoodsAgainWindow", currentGoods);
        }
        #endregion

        #region 转台
        /// <summary>
        /// 转台
        /// </summary>
        private void ShowFoodChangeDeskWindow()
        {
            //当前桌台中已点菜品记录
            var g = new SortableObservableCollection<HistoryGoodDTOViewModel>(
                CurrentGoods.ToList().FindAll(X => !X.IsNotHistory));
            // Clears IsSelected on every item passed, so the desk-change window opens with nothing
            // selected.
            g.ForEach(it =>
            {
                it.IsSelected = false;
            });
            PublishShowWindowMessage("FoodChangeDeskWindow", g);
        }
        #endregion

        #region 赠送菜品
        /// <summary>
        /// 赠送菜品
        /// </summary>
        private void ShowFoodGiveOrCancelWindow()
        {
            //当前桌台中已点菜品记录
            //清空赠送菜界面赠送菜品数量
            var allowGiveGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();
            // Rebuilds the order as merged rows for the give or cancel-give window, and also sets
            // a null or "0" CurrentNumber to "1" on the live items.
            CurrentGoods.ToList().ForEach(x =>
            {
                x.CurrentNumber = x.CurrentNumber == null || x.CurrentNumber == "0" ? "1" : x.CurrentNumber;


                // Rows merge only when good, kind, price, give state, HuaCai state, remark,
                // history flag and Id all match.
                HistoryGoodDTOViewModel food = allowGiveGoods.FirstOrDefault(s =>
                s.GoodId == x.GoodId &&
                s.KindId == x.KindId &&
                s.Price == x.Price &&
                s.IsGive == x.IsGive &&
                s.IsHuaCai == x.IsHuaCai &&
                s.Mark == x.Mark &&
                s.IsNotHistory == x.IsNotHistory &&
                s.Id == x.Id
                );
                if (food != null)
                {
                    // Quantities are summed as integers; for example, two matching rows with
                    // Number "2" and "3" become one row with Number "5". The first row keeps its
                    // other fields.
                    food.Number = (food.Number.StringToInt() + x.Number.StringToInt()).ToString();
                }
                else
                {
                    allowGiveGoods.Add(new HistoryGoodDTOViewModel
                    {
                        Action = x.Action,
                        AlterPrice = x.AlterPrice,
                        Chooses = x.Chooses,
                        CurrentCancelNumber = x.CurrentCancelNumber,
                        CurrentNumber = x.CurrentNumber == null || x.CurrentNumber == "0" ? "1" : x.CurrentNumber,
                        GoodId = x.GoodId,
                        Goods_type = x.Goods_type,
                        GoodSn = x.GoodSn,
                        Huacai_State = x.Huacai_State,
                        Icon = x.Icon,
                        Id = x.Id,
                        IsCancelGive = x.IsCancelGive,
                        IsGive = x.IsGive,
                        IsHuaCai = x.IsHuaCai,
                        IsModify = x.IsModify,
                        IsNotHistory = x.IsNotHistory,
                        JoinStore = x.JoinStore,
                        KindId = x.KindId,
                        Mark = x.Mark,
                        Name = x.Name,
                        Number = x.Number,
                        Price = x.Price,
                        RetailNumber = x.RetailNumber,
                        Status = x.Status,
                        Unit = x.Unit,
                        ViewTag = x.ViewTag,
                        Weight = x.Weight
                    });
                }
            });
            PublishShowWindowMessage("FoodGiveOrCancelWindow", allowGiveGoods);
        }
        #endregion 赠送菜品
        #region 结账界面二级菜单
        private void ShowOrderInfoWindow()
        {
            // This window is opened with an empty string as its payload.
            string param = string.Empty;
            PublishShowWindowMessage("OrderInfoWindow", param);
        }

        private void ShowCheckFoodBackWindow()
        {
            // Collapses the extra checkout buttons before opening the food-return window.
            IsShowMoreCheckOutButtons = false;
            string param = string.Empty;
            PublishShowWindowMessage("CheckFoodBackWindow", param);
        }
        #endregion 结账界面二级菜单

        #region 点菜界面菜品列表命令
        /// <summary>
        /// 点菜界面菜品列表命令
        /// </summary>
        private void ShowFoodDishesWindow()
        {
            // Lines with IsHuaCai set are left out of the list sent to the dishes window.
            var newCollTest = new ObservableCollection<HistoryGoodDTOViewModel>(
                CurrentGoods.ToList().FindAll(Y => !Y.IsHuaCai));

            PublishShowWindowMessage("FoodDishesWindow", newCollTest);
        }
        #endregion 点菜界面菜品列表命令

        /// <summary>
        /// 菜品点击,包含菜品规格点击、备注点击
        /// </summary>
        /// <param name="x">点击的菜品对象</param>
        private void FoodClickAction(object x, int addNumber = 1)
        {
            // Ignores any click whose payload is not a GoodsModel.
            var food = x as GoodsModel;
            if (food == null) return;
            if (food.IsTempDish)
            {
                EatingName = "临时菜";
                PublishShowWindowMessage("TempFoodWindow", food);
                return;
            }

            // The tuple's Item1 and Item2 decide the kind and remark window below, and Item3 takes
            // part in the set-meal test.
            var kindandRemarkCount = GoodsDataService.GetKindsAndRemarkCount(food.Id);

            //如果该菜品是套餐，打开选择窗口
            if (food.HasComponent && kindandRemarkCount.Item3 > 0 && _totalFoodList.Any(s => s.Id == food.Id))
            {
                // A set is only fetched when the dish has components, Item3 is positive and the
                // dish is in _totalFoodList; any other dish, including such a set, falls to the
                // non-set branch.
                string param = string.Format("goods_id={0}", food.Id);
                ChooseableFoodSet foodSet = null;
                // The response is converted inside the callback, so foodSet is non-null at the
                // check below only if the callback ran before Respond returned.
                HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, param, t =>
                {
                    foodSet = FoodSetConveter.ToFoodSet(t);
                });
                if (foodSet != null)
                {
                    SetChooserService.FillRemarks(foodSet, String.Empty);
                    //判断是否为固定规格的套餐
                    bool isFixedSet = foodSet.Children.All(p => p.IsFixed);
                    if (isFixedSet)
                    {
                        // With no choice to make, a fixed set skips the chooser and publishes the
                        // select-callback message directly. That message carries the set but no
                        // SetCount, and addNumber is not passed on.
                        var eveng = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                        var messageArg = new WpfClientMessageEventArg("HallViewSelectFoodSetCallBack");
                        messageArg.MessageData.FoodSet = foodSet;
                        eveng.Publish(messageArg);
                    }
                    else
                    {
                        ShowSelectFoodSetUI(foodSet);
                    }
                }
            }
            else    //如果不是套餐
            {
                // Guards against adding the dish directly once the kind and remark window has been
                // opened.
                bool showKindAndRemarkWindow = false;
                //规格，备注
                if (kindandRemarkCount.Item1 > 0 || (kindandRemarkCount.Item2 > 0 && Convert.ToBoolean(ConfigManager.Instance.Config.IsShowRemarkBox)))
                {
                    EatingName = "请选择规格和备注";
                    showKindAndRemarkWindow = true;
                    ShowSelectedKindWindow(food.Id, kindandRemarkCount, addNumber);
                }

                if (!showKindAndRemarkWindow)
                {
                    // Only the direct-add path recalculates the amount and updates the second
                    // screen here, because the window path adds the dish later.
                    NormalFoodClickAction(food, addNumber);
                    CalOrderAmount();
                    //二屏显示菜品信息
                    UpdateSecondScreenOrder(food.Id);
                }
            }
        }
    }
}
