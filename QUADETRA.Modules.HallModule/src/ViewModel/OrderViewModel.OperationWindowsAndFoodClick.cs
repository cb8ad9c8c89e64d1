/*
 * Handles dish taps on the ordering screen, paging of the cached goods list, and the opening of
 * dish-operation windows, which is done by publishing window messages through
 * PublishShowWindowMessage. FoodClickAction routes a tapped GoodsModel. A temporary dish opens its
 * own window. A component dish with chooser data is fetched over HTTP and is either published at
 * once or shown in a selection UI. A dish with kinds or remarks opens a property window. Any other
 * dish goes to NormalFoodClickAction, which merges it into or appends it to CurrentGoods, followed
 * by an amount recalculation and a second-screen update. ChangeKind filters _totalFoodList by
 * category or keyword and slices one page of it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Transport.ClientService;
using System.Data;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using DtoMapDtoModel;
using Newtonsoft.Json;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using WpfClient.Modules.HallModule.DataService;
using Newtonsoft.Json.Linq;
namespace WpfClient.Modules.HallModule.ViewModel
{
    public partial class OrderViewModel : ScViewModelBase
    { 
        private void ShowFoodGiveOrCancelWindow()
        {
            // New HistoryGoodDTOViewModel objects are built so the window receives its own line
            // objects. Only the properties listed below are assigned, so fields such as Sn,
            // KitchenSort and ChooseGoodsDetail are left at their defaults.
            var currentGoodsT=new SortableObservableCollection<HistoryGoodDTOViewModel>();
            CurrentGoods.ToList().ForEach(x =>
                {
                    // This assignment changes the CurrentGoods item itself, not only the copy. An
                    // order line with CurrentNumber null or "0" keeps "1" after the window is
                    // opened.
                    x.CurrentNumber = x.CurrentNumber == null || x.CurrentNumber == "0"?"1":x.CurrentNumber;
                currentGoodsT.Add(new HistoryGoodDTOViewModel()
                {
                    Action = x.Action,
                    AlterPrice = x.AlterPrice,
                    CategoryId = x.CategoryId,
                    CategoryName = x.CategoryName,
                    Chooses = x.Chooses,
                    CurrentCancelNumber = x.CurrentCancelNumber,
                    CurrentNumber = x.CurrentNumber,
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
                    Weight = x.Weight,
                });
            });
            this.PublishShowWindowMessage("FoodGiveOrCancelWindow", currentGoodsT);
        }
        /// <summary>
        /// 显示属性选择窗口
        /// </summary>
        /// <param name="model"></param>
        private void ShowOprationAddFoodWindow(HistoryGoodDTOViewModel model)
        {
            this.PublishShowWindowMessage("OprationAddFoodWindow", model);
        }
        /// <summary>
        /// 显示商品属性的修改
        /// </summary>
        private void ShowOprationHistoryFoodWindow(HistoryGoodDTOViewModel model)
        {
            this.PublishShowWindowMessage("OprationHistoryFoodWindow", model);
        }

        /// <summary>
        /// 检菜
        /// </summary>
        private void ShowCheckFoodBackWindow()
        {
            // The check window needs no data, so an empty string is sent as the payload.
            this.PublishShowWindowMessage("CheckFoodBackWindow", string.Empty);
        }
        /// <summary>
        /// 菜品的点击
        /// </summary>
        /// <param name="x"></param>
        private void FoodClickAction(object x,int addNumber=1)
        {
            // Clears the tip and the deferral flag. _isClickFoodCancel decides further down
            // whether the dish is added directly or left to a popup window.
            OperTipText = "";
            _isClickFoodCancel = false;
            var foodCGoodDTOViewModel = x as GoodsModel;
            // A click argument that is not a GoodsModel is ignored without any message.
            if (foodCGoodDTOViewModel == null) return;
            // Temporary dishes only open TempFoodWindow, and no amount recalculation happens on
            // this path.
            if (foodCGoodDTOViewModel.IsTempDish)
            {
                EatingName = "临时菜";
                this.PublishShowWindowMessage("TempFoodWindow", foodCGoodDTOViewModel);
            }
            else
            {
                //1.判断菜品是否有规格、加料、备注
                var kinds = GoodsDataService.GetKindsAndRemarkCount(foodCGoodDTOViewModel.Id);

                //套菜,先点击则弹出套菜
                if (foodCGoodDTOViewModel.HasComponent && kinds.Item3 > 0 && _totalFoodList.Any(s => s.Id == foodCGoodDTOViewModel.Id))
                {
                    // Reached only when the dish has components, Item3 of the kinds tuple is above
                    // zero, and the dish id exists in the cached food list.
                    var requestUrl = string.Format("goods_id={0}", foodCGoodDTOViewModel.Id);
                    ChooseableFoodSet foodSet = null;

                    // foodSet is assigned only inside the callback. The null check below sees a
                    // set only if that callback has run by the time Respond returns.
                    HttpApiHelper.Respond<ChooseableFoodSetDto>(UrlPathInfo.Instance.GetComponentDetail, requestUrl,
                                  t => { 
                                      foodSet = SetChooser.Model.FoodSetConveter.ToFoodSet(t); 
                                  });
                    if (foodSet != null)
                    {
                        SetChooserService.FillRemarks(foodSet, string.Empty);
                        // All returns true on an empty Children list, so a set without children is
                        // treated as fixed and published directly.
                        var isFixedSet = foodSet.Children.All(p => p.IsFixed);
                        if (isFixedSet)
                        {
                            // With every child fixed, no choice is needed, so the set is sent as a
                            // FastFoodSelectFoodSetCallBack message instead of opening the
                            // chooser.
                            var wpfevent =  _eventAggregator.GetEvent<WpfClientMessageEvent>();
                            var arg = new WpfClientMessageEventArg("FastFoodSelectFoodSetCallBack");
                            arg.MessageData.FoodSet = foodSet;    
                            wpfevent.Publish(arg);
                        }
                        else
                        {
                            _isClickFoodCancel = true;

                            ShowSelectFoodSetUI(foodSet);
                        }
                    }
                }
                else
                {
                    //有配料或备注图标则弹出属性窗
                    if (kinds.Item1 > 0 || kinds.Item2 > 0 && Convert.ToBoolean(ConfigManager.Instance.Config.IsShowRemarkBox))
                    {
                        // && binds tighter than ||, so kinds.Item1 > 0 alone opens the window,
                        // while remarks (Item2) open it only when IsShowRemarkBox is true.
                        // Example: Item1 = 0, Item2 = 3 with the config false skips the window and
                        // adds the dish normally.
                        EatingName = "请选择规格和备注";
                        _isClickFoodCancel = true;
                        //展现属性窗口
                        ShowSelectedKindWindow(foodCGoodDTOViewModel.Id, kinds, addNumber);
                    }
                    //普通菜品添加
                    if (!_isClickFoodCancel)
                    {
                        // The add, the amount recalculation and the second-screen update run only
                        // when no popup took over the click.
                        NormalFoodClickAction(foodCGoodDTOViewModel, addNumber);
                        CalOrderAmount();
                        UpdateSecondScreenOrder(foodCGoodDTOViewModel.Id);
                    }
                }
            }
        }
        /// <summary>
        /// 菜品点击
        /// </summary>
        /// <param name="goodsModel"></param>
        private void NormalFoodClickAction(GoodsModel goodsModel, int addNumber)
        {
            HistoryGoodDTOViewModel frmodel = null;
            // Matches the first order line whose string GoodId converts to this goods id.
            // Convert.ToInt32 throws on a non-numeric GoodId and returns 0 for null.
            var tempmodel = CurrentGoods.FirstOrDefault(x => Convert.ToInt32(x.GoodId) == goodsModel.Id);
            var chooseGoodsDetail = new ObservableCollection<OrderGoodDetailInfoDTOViewModel>();
            //组合菜新加
            if (goodsModel.HasComponent)
            {
                //获取套菜详细列表
                chooseGoodsDetail = SetChooserService.GetComponentGoods(goodsModel.Id, null);
            }
            //称重点单等过程， 套菜
            if (tempmodel != null && goodsModel.Goods_type == "normal")   
            {
                // Quantities merge only into a line that is new, not given, and unmarked. Example:
                // Number "2" with addNumber 1 becomes "3". frmodel stays null, so no weight dialog
                // follows.
                if (tempmodel.IsNotHistory && !tempmodel.IsGive && string.IsNullOrEmpty(tempmodel.Mark))
                {
                    tempmodel.Number = (Convert.ToInt32(tempmodel.Number) + addNumber).ToString();    
                }
                //临时菜，新加一单
                else
                {
                    // Otherwise a separate line is added. Goods_type is "normal" on this path, so
                    // Number takes addNumber.
                    frmodel = new HistoryGoodDTOViewModel()
                    {
                        Action = "ADD",
                        AlterPrice = false,
                        CategoryId = goodsModel.CategoryId,
                        CategoryName = goodsModel.CategoryName,
                        KitchenSort = goodsModel.KitchenSort,
                        ChooseGoodsDetail = chooseGoodsDetail,      //组合菜新加
                        CurrentNumber = "1",
                        GoodId = goodsModel.Id.ToString(),
                        Goods_type = goodsModel.Goods_type,
                        GoodSn = goodsModel.GoodSn,
                        Icon = "none",
                        Id = _defaultOrderId,
                        IsGive = false,
                        IsNotHistory = true,
                        IsPrintKitchen = 0,
                        JoinStore = goodsModel.JoinStore,
                        KindId = _defaultKindId,
                        Mark = _defaultMark,
                        Name = goodsModel.Name,
                        Number = goodsModel.Goods_type == "is_weight" ? "1" : addNumber.ToString(),
                        Price = goodsModel.SellPrice,
                        Sn = Guid.NewGuid().ToString(),
                        Status = "",
                        Unit = goodsModel.Unit,
                        Weight = "0",
                        ViewTag = { Index = _sortIndex++ }
                    };

                    // _sortIndex++ gives each new line a higher index, and the descending sort
                    // puts the newest line first.
                    CurrentGoods.Add(frmodel);
                    CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending);

                }
            }
            //套菜
            else
            {
                // Taken when no line for this goods exists or the type is not "normal", for
                // example weighed goods. A new line is always added, with CurrentNumber and Number
                // both set to addNumber.
                frmodel = new HistoryGoodDTOViewModel()
                {
                    Action = "ADD",
                    AlterPrice = false,
                    CategoryId = goodsModel.CategoryId,
                    CategoryName = goodsModel.CategoryName,
                    KitchenSort = goodsModel.KitchenSort,
                    ChooseGoodsDetail = chooseGoodsDetail,      //组合菜新加
                    CurrentNumber = addNumber.ToString(),
                    GoodId = goodsModel.Id.ToString(),
                    Goods_type = goodsModel.Goods_type,
                    GoodSn = goodsModel.GoodSn,
                    Icon = "none",
                    Id = _defaultOrderId,
                    IsGive = false,
                    IsNotHistory = true,
                    IsPrintKitchen = 0,
                    JoinStore = goodsModel.JoinStore,
                    KindId = _defaultKindId,
                    Mark = _defaultMark,
                    Name = goodsModel.Name,
                    Number = addNumber.ToString(),
                    Price = goodsModel.SellPrice,
                    Sn = Guid.NewGuid().ToString(),
                    Status = "",
                    Unit = goodsModel.Unit,
                    Weight = "0",
                    ViewTag = { Index = _sortIndex++ }
                };

                CurrentGoods.Add(frmodel);
            }
            // Re-sorts after either path so the list stays newest-first.
            CurrentGoods.Sort(c => c.ViewTag.Index, ListSortDirection.Descending); 
            //添加 称重菜品弹出称重框
            if (frmodel != null)
            {
                // Only a freshly created line reaches OpenWeightDialog. Merged quantity increments
                // skip it.
                OpenWeightDialog(frmodel);
            }
        }
        /// <summary>
        /// 切换分类
        /// </summary>
        /// <param name="requestGetFoodListDTO"></param>
        private void ChangeKind(RequestGetFoodListDTO requestGetFoodListDTO)
        {
            try
            {
                // The goods cache is rebuilt when it is empty or when _updateCacheGoods marks it
                // as stale.
                if (!_totalFoodList.Any() || _updateCacheGoods)
                {
                    CacheAllFoods();
                }
                // Both the category path and the keyword path keep only goods whose category is
                // currently listed in GoodsCategories.
                var categoryIds = GoodsCategories.Select(p => p.Id);
                List<GoodsModel> currentPageGoodsT;
                if (!string.IsNullOrEmpty(requestGetFoodListDTO.CategoryId))     //分类查商品
                {
                    // Category id "0" selects every listed category. Any other id must convert to
                    // an integer.
                    currentPageGoodsT = requestGetFoodListDTO.CategoryId == "0"
                        ? _totalFoodList.Where(s => categoryIds.Contains(s.CategoryId)).ToList()
                        : _totalFoodList.Where(s => s.CategoryId == Convert.ToInt32(requestGetFoodListDTO.CategoryId) && categoryIds.Contains(s.CategoryId)).ToList();
                }
                else   //关键字查商品
                {
                    // A keyword matches an exact GoodSn, a case-insensitive Pynumber substring, or
                    // a case-sensitive Name substring. A null Pynumber or Keyword throws and is
                    // swallowed by the catch below.
                    currentPageGoodsT = _totalFoodList.Where(s => (s.GoodSn == requestGetFoodListDTO.Keyword ||
                        s.Pynumber.ToUpper().Contains(requestGetFoodListDTO.Keyword.ToUpper()) ||
                        s.Name.Contains(requestGetFoodListDTO.Keyword)) && categoryIds.Contains(s.CategoryId)).ToList();
                }
                // int.Parse throws on a non-numeric page. The empty catch then discards the error,
                // and PageTotalCount and CurrentPageGoods keep their previous values.
                var page = int.Parse(requestGetFoodListDTO.Page);            //页码
                PageTotalCount = currentPageGoodsT.Count;
                PageSize = ConfigManager.Instance.Config.GoodsSize.PageSize;
                // Page numbers start at 1. Example: page 2 with _perPageCount 12 takes the first
                // 24 goods and skips 12, giving items 13 to 24. The slice uses _perPageCount, not
                // the configured PageSize.
                CurrentPageGoods = new ObservableCollection<GoodsModel>(currentPageGoodsT.Take(page * _perPageCount).Skip((page - 1) * _perPageCount));

                // UpdateGoodsNum(0) is queued on the dispatcher, so it runs after this method
                // returns.
                this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UpdateGoodsNum(0);
                    }));
            }
            catch
            {
            } 
        } 
        private void CacheAllFoods()
        {
            // The stale flag is passed to the service and then cleared, so later ChangeKind calls
            // reuse the cache until the flag is set again.
            GoodsDataService.CacheAllGoods(ref _totalFoodList, _updateCacheGoods, true);
            _updateCacheGoods = false;
        }
        /// <summary>
        /// 客户显示屏显示
        /// </summary>
        /// <param name="finaPprice"></param>
        /// <param name="intType"></param>
        private void CustomerShow(string finaPprice, int intType = 2)
        {
            // Observable.Start runs the work on a background scheduler, so the display message is
            // published off the calling thread.
            Observable.Start(() =>
            {
                var portName = ConfigManager.Instance.Config.HardwarePort.CustomerShowPort;
                // Without a configured customer display port, nothing is sent.
                if (string.IsNullOrEmpty(portName)) return;
                var wpfevent = _eventAggregator.GetEvent<WpfClientMessageEvent>();
                var arg = new WpfClientMessageEventArg("CustomerShow");
                // The price string is parsed with the current culture and formatted with "N".
                // Example: 1234.5 becomes "1,234.50" under en-US.
                arg.MessageData.Money = double.Parse(finaPprice).ToString("N");
                arg.MessageData.PortName = portName;
                arg.MessageData.DisplayType = intType;
                wpfevent.Publish(arg);
            });
        }
    }
}
