/*
 * Drives the order screen's pop-up flows for hurrying dishes, picking dish kinds, choosing set
 * meals and re-cooking dishes. Most methods either copy rows from CurrentGoods into a new
 * collection or publish a message through the event aggregator so that another view opens with
 * that data. Choosing a set meal takes two steps. ShowSelectFoodSetUI sends the food set to the
 * selection window, and when that window reports back, SelectFoodSetFinishCallBack turns the
 * choice into a new order row. The methods share CurrentGoods, _sortIndex and DishesViewVisible
 * with the rest of the view model.
 */
#region REFERENCE

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using WpfClient.Modules.HallModule.DataService;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using DtoMapDtoModel;
using System.Collections.Generic;
using System;
using System.Linq;
#endregion

namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    {
        #region PRIVATE METHODS
        /// <summary>
        /// 催菜
        /// </summary>
        private void ShowWindFoodViewWindow()
        {
            // An empty order has nothing to hurry, so the method shows no message and opens no
            // window.
            if (!CurrentGoods.Any()) return;
            SortableObservableCollection<HistoryGoodDTOViewModel> CurrentGoodsT = new SortableObservableCollection<HistoryGoodDTOViewModel>();

            CurrentGoods.ToList().ForEach(x =>
          {
              // Null quantities are set to "0" on the live order rows themselves, not only on the
              // copies, and this happens before the filter runs.
              x.CurrentNumber = x.CurrentNumber == null ? "0" : x.CurrentNumber;
              // Only rows already sent to the kitchen (IsNotHistory false) that are not marked
              // IsHuaCai qualify, so new unsent rows are skipped.
              if (!x.IsNotHistory && !x.IsHuaCai)
              {
                  // The window gets new row objects with the listed fields assigned, so
                  // reassigning a field on a copy does not change the matching row in
                  // CurrentGoods.
                  CurrentGoodsT.Add(new HistoryGoodDTOViewModel
                  {
                      Action = x.Action,
                      AlterPrice = x.AlterPrice,
                      CategoryId = x.CategoryId,
                      CategoryName = x.CategoryName,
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
                      Unit = x.Unit,
                      ViewTag = x.ViewTag
                  });
              }
          });

            // The order had rows but none qualified, so a prompt is shown instead of an empty
            // window.
            if (!CurrentGoodsT.Any())
            {
                HttpBaseHelper.Instance.ShowMessage("无菜品", "催菜提示");
            }
            else
                PublishShowWindowMessage("WindFoodViewWindow", CurrentGoodsT);
        }

        /// <summary>
        /// 发送消息打开菜品分类窗口
        /// </summary>
        /// <param name="goodsId">菜品Id，放回的时候用来得到位置</param>
        private void ShowSelectedKindWindow(int goodsId, Tuple<int, int, int> counts, int addNumber)
        {
            // The extra checkout buttons are hidden before the kinds view is loaded into
            // TakeoutWinRegion.
            IsShowMoreCheckOutButtons = false;
            //加载菜品分类等信息的区域
            RegionManage.LoadRegionView("GoodsKindView", "TakeoutWinRegion");
            this.Settruefalseflag(false);
            //设置区域显示的信息源的信息
            var eventAggregator = _eventAggregator.GetEvent<WpfClientMessageEvent>();
            var eventArgs = new WpfClientMessageEventArg("SendGoodsKindViewSource");
            // MessageData is filled dynamically. counts.Item1 and counts.Item2 are sent as
            // KindsCount and RemarkCount, and FuncSelectedkind is passed as the Source delegate
            // along with the goods id and the ordered quantity.
            dynamic dynamicData = eventArgs.MessageData;
            dynamicData.KindsCount = counts.Item1;
            dynamicData.RemarkCount = counts.Item2;
            dynamicData.GoodsId = goodsId;
            dynamicData.AddNumber = addNumber;//点菜的个数
            dynamicData.Source = FuncSelectedkind;
            eventAggregator.Publish(eventArgs);

            // The dish list is shown only after the event is published.
            // SelectFoodSetFinishCallBack collapses it again.
            DishesViewVisible = System.Windows.Visibility.Visible; //显示菜品信息列表
        }

        /// <summary>
        /// 打开选择套餐窗体
        /// </summary>
        /// <param name="foodSet"></param>
        private void ShowSelectFoodSetUI(ChooseableFoodSet foodSet)
        {
            // A null food set leaves EatingName unchanged and opens nothing.
            if (foodSet != null)
            {
                EatingName = String.Format("{0}(长按可取消菜品选择)", foodSet.Name);
                this.PublishShowWindowMessage("SelectFoodSetUI", foodSet);
            }
        }

        /// <summary>
        /// 完成选择套餐的回调执行方法,当其他窗口发送了通知事件
        /// </summary>
        /// <param name="messageEvent">事件数据</param>
        private void SelectFoodSetFinishCallBack(WpfClientMessageEventArg messageEvent)
        {
            var foodSet = messageEvent.MessageData.FoodSet;
            int setCount = 1;
            // SetCount is optional in the message, so its key is checked through the dictionary
            // view before the dynamic member is read. If the key is absent, one portion is
            // assumed.
            IDictionary<string, dynamic> dics = messageEvent.MessageData as IDictionary<string, dynamic>;
            if (dics != null && dics.ContainsKey("SetCount"))
            {
                setCount = (int)messageEvent.MessageData.SetCount;//套餐份数
            }

            ///当前菜品详情
            var food = _totalFoodList.FirstOrDefault(f => f.Id.ToString() == foodSet.Id);

            // The food set's Id is a string, so menu ids are compared as text. If no menu item
            // matches, the callback changes nothing.
            if (food == null)
            {
            }
            else
            {
                // A zero or negative count adds no row, but the second-screen update, totals, sort
                // and hiding of the list below still run.
                if (setCount > 0)
                {
                    var currentGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>(); //套餐中的所有菜品详情
                    var currentGoodsChooses = new ObservableCollection<HistoryGoodDetailDTOViewModel>(); //菜品做法
                    //构建套餐的组合
                    var foodSetTemp = (ChooseableFoodSet)foodSet;
                    if (foodSetTemp != null && foodSetTemp.Children != null)
                    {
                        // The component dishes are built only when the set has children. Otherwise
                        // ChooseGoodsDetail stays an empty collection.
                        currentGoodsDetail = SetChooserService.GetComponentGoods(food.Id, foodSetTemp.Children);
                    }
                    //一次选择一份， NewHistoryGoodDTO加入当前订单Grid
                    var newHisGood = new HistoryGoodDTOViewModel
                    {
                        Action = "ADD",
                        CategoryId = food.CategoryId,
                        CategoryName = food.CategoryName,
                        ChooseGoodsDetail = currentGoodsDetail,
                        Chooses = currentGoodsChooses,
                        CurrentNumber = "1",
                        GoodId = food.Id.ToString(),
                        Goods_type = food.Goods_type,
                        GoodSn = food.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsHuaCai = false,
                        IsNotHistory = true,
                        IsPrintKitchen = 0,
                        Mark = SetChooserService.GetRemarks((ChooseableFoodSet)foodSet),
                        Name = food.Name,
                        Number = setCount.ToString(),
                        Price = food.SellPrice,
                        Status = "",
                        Unit = food.Unit
                    };
                    // A single row stands for the whole choice, so SetCount 3 gives Number "3" and
                    // CurrentNumber "1". The post-increment gives each new row a larger Index:
                    // with _sortIndex at 5 this row gets 5 and the next gets 6.
                    newHisGood.ViewTag.Index = _sortIndex++;
                    newHisGood.ViewTag.HasComponent = true;
                    newHisGood.ViewTag.FoodSet = foodSet;
                    newHisGood.ViewTag.SetCount = setCount;
                    CurrentGoods.Add(newHisGood);
                }
                UpdateSecondScreenOrder(food.Id);//更新副屏幕的订单
                // Totals are recalculated after the row is added. The rows are then sorted by
                // Index in descending order, so the row with 6 appears above the row with 5 and
                // the newest entry is at the top.
                CalOrderAmount();
                //最新输入的菜品排序
                CurrentGoods.Sort(g => g.ViewTag.Index, ListSortDirection.Descending);
                DishesViewVisible = System.Windows.Visibility.Collapsed; //隐蔽菜品信息列表
            }
        }

        /// <summary>
        /// 换锅菜
        /// </summary>
        private void ShowChangeOrderGoodsAgainWindow()
        {
            SortableObservableCollection<HistoryGoodDTOViewModel> currentGoods = new SortableObservableCollection<HistoryGoodDTOViewModel>();

            // Null quantities are again set to "0" on the live rows before the copy is made.
            CurrentGoods.ToList().ForEach(x =>
            {
                x.CurrentNumber = x.CurrentNumber == null ? "0" : x.CurrentNumber;
                // Unlike the hurry-dish list, rows marked IsHuaCai are included here, and only
                // unsent rows are left out.
                if (!x.IsNotHistory)
                {
                    currentGoods.Add(new HistoryGoodDTOViewModel
                    {
                        Action = x.Action,
                        AlterPrice = x.AlterPrice,
                        CategoryId = x.CategoryId,
                        CategoryName = x.CategoryName,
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
                        Unit = x.Unit,
                        ViewTag = x.ViewTag
                    });
                }
            });
           // There is no empty check here, so the window opens even when no row qualifies.
           this.PublishShowWindowMessage("ChangeOrderGoodsAgainWindow", currentGoods  );
        }
        #endregion
    }
}
