/*
 * Handles the end of a food set (combo) selection. It finds the matching food in the full food
 * list, builds an order line from it with the chosen component goods and remarks, and adds that
 * line to the current order. It then refreshes the second screen, recalculates the order amount,
 * sorts lines newest first and hides the dishes view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;

using Microsoft.Practices.ServiceLocation;
using DtoMapDtoModel;
using LorveZo.Tool.DataTool;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.HallModule.DataService;
using System.Runtime.Serialization.Json;
using LorveZo.SqlServiceHelper;

namespace WpfClient.Modules.FastFood.ViewModel
{
    public partial class FastFoodOrderViewModel : ScViewModelBase 
    {
        private void SelectFoodSetFinishCallBack(WpfClientMessageEventArg messageEvent)
        {
            var foodSet = messageEvent.MessageData.FoodSet;
            int number = 1;
            // SetCount is read only when the message data can be treated as a dictionary holding
            // that key; otherwise the count stays 1.
            var messageDictionary = messageEvent.MessageData as IDictionary<string, object>;
            if (messageDictionary != null && messageDictionary.ContainsKey("SetCount"))
            {
                number = messageEvent.MessageData.SetCount;
            }
            //所选套餐商品
            var food = _totalFoodList.FirstOrDefault(f => f.Id.ToString() == foodSet.Id);
            if (food != null)
            {
                // A count of zero or less adds no line, but the refresh steps below still run for
                // the found food.
                if (number > 0)
                {
                    ObservableCollection<OrderGoodDetailInfoDTOViewModel> details = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
                    // A direct cast, so details stay empty only when the set is null or has no
                    // Children.
                    ChooseableFoodSet chooseFoodSet = (ChooseableFoodSet)foodSet;
                    if (chooseFoodSet != null && chooseFoodSet.Children != null)//处理组成套餐
                    {
                        details = SetChooserService.GetComponentGoods(food.Id, chooseFoodSet.Children);
                    }
                    // Sn gets a fresh GUID, so adding the same set twice gives two separate lines;
                    // Number carries the set count while CurrentNumber stays "1".
                    var good = new HistoryGoodDTOViewModel()
                    {
                        Action = "ADD",
                        CategoryId = food.CategoryId,
                        CategoryName = food.CategoryName,
                        ChooseGoodsDetail = details,
                        CurrentNumber = "1",
                        GoodId = food.Id.ToString(),
                        Goods_type = food.Goods_type,
                        GoodSn = food.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        Mark = SetChooserService.GetRemarks((ChooseableFoodSet)foodSet),
                        Name = food.Name,
                        Number = number.ToString(),
                        Price = food.SellPrice,
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = food.Unit
                    };
                    // Post-increment gives each new line a higher index; with the descending sort
                    // below, lines indexed 0, 1, 2 show as 2, 1, 0.
                    good.ViewTag.Index = _sortIndex++;
                    good.ViewTag.HasComponent = true;
                    good.ViewTag.FoodSet = foodSet;
                    good.ViewTag.SetCount = number;
                    good.JoinStore = food.JoinStore;
                    CurrentGoods.Add(good);

                }
                UpdateSecondScreenOrder(food.Id);
                CalOrderAmount();
                CurrentGoods.Sort(g => g.ViewTag.Index, ListSortDirection.Descending);
                DishesViewVisible = Visibility.Collapsed;
            }
        }

    }

}
